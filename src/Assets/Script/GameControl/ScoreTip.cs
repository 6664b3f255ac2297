/*
 * Shows right-or-wrong feedback: it moves the score rect along Path, plays the matching sprite
 * animation and plays the matching sound.
 */
using System;
using UnityEngine;

public class ScoreTip : MonoBehaviour
{
    public string ErrSound;
    public string CorrectSound;
    public Vector3[] Path;
    public Sprite[] RightPic;
    public Sprite[] WrongPic;
    public Sprite ErrPic;
    public Sprite CorrectPic;
    public PlayAimation PlayAimator;
    public PlayAimation PlayTip;
    public MoveAuto MoveObj;
    public RectTransform ScoreRect;
    // Use this for initialization
    void Start()
    {

    }

    public void SetTipInfo(bool correct)
    {
        try
        {
            // Path[0] is the start point and the remaining points become move targets, so at least
            // two are needed; with fewer, only the animation and the sound play.
            if (Path != null && Path.Length >= 2)
            {
                ScoreRect.anchoredPosition3D = Path[0];
                MoveObj.TargetPoints = new Vector3[Path.Length - 1];
                // Copies Path[1..] into the targets: a Path of 3 points yields 2 targets.
                Array.Copy(Path, 1, MoveObj.TargetPoints, 0, Path.Length - 1);
                MoveObj.BeginMove();
            }
            PlayAimator.Sprites = correct ? RightPic : WrongPic;
            PlayAimator.Play();
            if (correct)
            {
                Global.instance.SoundControl.PlaySound(CorrectSound, false, 0f);
            }
            else
            {
                Global.instance.SoundControl.PlaySound(ErrSound, false, 0f);
            }
        }
        catch (Exception err)
        {
            Debug.LogError(err.Message);
        }
    }
}
