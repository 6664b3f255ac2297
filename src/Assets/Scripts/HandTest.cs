/*
 * Plays a hint animation of a hand moving across the UI. BeginShow arms a small state machine in
 * Update. Phase 0 waits DelayTime and then starts the move. Phase 1 waits for MoveHand to report
 * IsOk and then sets the touch image. Phase 2 waits one second and then hides the object. SetType
 * picks the style: 0 shows the touch image during the move and hides it on arrival, and 1 does the
 * reverse.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class HandTest : MonoBehaviour
{
    public MoveAuto MoveHand;
    public RectTransform RectT;
    public Vector3 SourcePoint;
    public Vector3[] TargetPoint;
    public Image HandImg, TouchImg;
    public int SetType;
    public float MoveSpeed;
    public bool EndShow, Uniform;
    public float DelayTime;

    /// <summary>
    /// Phase of the Update state machine: 0 waiting to start, 1 moving, 2 lingering, 3 finished.
    /// </summary>
    int _TaskId;
    float _CurTime;
    bool _Start;

    public void MoveMe()
    {
        try
        {
            // Resets the phase, but when called from Update the phase is incremented right after
            // this returns, so it ends at 1.
            _TaskId = 0;
            if (MoveHand == null)
                return;
            HandImg.enabled = true;
            TouchImg.enabled = true;
            RectT.anchoredPosition3D = SourcePoint;
            MoveHand.MoveDelta = MoveSpeed;
            MoveHand.EndShow = EndShow;
            MoveHand.Uniform = Uniform;
            MoveHand.TargetPoints = TargetPoint;
            MoveHand.BeginMove();
        }
        catch (Exception ex)
        {
            Debug.LogError(ex.Message);
        }
    }

    public void TouchMe()
    {
        try
        {
            _TaskId = 0;
            if (MoveHand == null)
                return;
            HandImg.enabled = true;
            // Differs from MoveMe only here: the touch image stays hidden until the hand arrives.
            TouchImg.enabled = false;
            RectT.anchoredPosition3D = SourcePoint;
            MoveHand.MoveDelta = MoveSpeed;
            MoveHand.EndShow = EndShow;
            MoveHand.Uniform = Uniform;
            MoveHand.TargetPoints = TargetPoint;
            MoveHand.BeginMove();
        }
        catch (Exception ex)
        {
            Debug.LogError(ex.Message);
        }
    }

    public void BeginShow()
    {
        try
        {
            _TaskId = 0;
            _CurTime = 0;
            _Start = true;
            // Activating the object is what lets Unity call Update; deactivating it in phase 2
            // stops the sequence.
            gameObject.SetActive(true);
        }
        catch (Exception ex)
        {
            Debug.LogError(ex.Message);
        }
    }



    void Update()
    {
        try
        {
            if (!_Start)
                return;


            _CurTime += Time.deltaTime;

            if (_TaskId == 0)
            {
                // A SetType other than 0 or 1 still advances to phase 1 without starting a move.
                if (_CurTime > DelayTime)
                {
                    if (SetType == 0)//手指动 不显示点击动画
                    {
                        MoveMe();
                    }
                    else if (SetType == 1)//手指动 显示点击动画
                    {
                        TouchMe();
                    }

                    // Restarts the timer so each phase measures its own wait.
                    _CurTime = 0;
                    _TaskId++;
                }
            }
            else if (_TaskId == 1)
            {
                if (MoveHand.IsOk)
                {
                    if (SetType == 0)
                    {
                        TouchImg.enabled = false;
                    }
                    else if (SetType == 1)
                    {
                        TouchImg.enabled = true;
                    }

                    _TaskId++;
                    _CurTime = 0;
                }
            }
            else if (_TaskId == 2)
            {
                // Keeps the final pose on screen for one second before hiding.
                if (_CurTime > 1)
                {
                    _TaskId++;
                    gameObject.SetActive(false);
                    _Start = false;
                }
            }
        }
        catch (Exception ex)
        {
            Debug.LogError(ex.Message);
        }
    }
}
