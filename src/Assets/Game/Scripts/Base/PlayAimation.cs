/*
 * Plays a sprite animation frame by frame on Img. Play arms it and LateUpdate waits out the delay,
 * then a new frame is shown every DeltaTime seconds, looping when Replay is set or else hiding the
 * image and disabling the component.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayAimation : MonoBehaviour {
    /// <summary>
    ///帧图片
    /// </summary>
    public Sprite[] Sprites;
    /// <summary>
    /// 帧图片播放框
    /// </summary>
    public Image Img;

    /// <summary>
    /// 动画物体
    /// </summary>
    public GameObject AnimationObj;

    /// <summary>
    /// 重复播放
    /// </summary>
    public bool Replay;
    /// <summary>
    /// 结束后显示
    /// </summary>
    public bool EndShow;
    /// <summary>
    /// 播放帧间隔
    /// </summary>
    public float DeltaTime;
    /// <summary>
    /// 延时时间
    /// </summary>
    public float DelayTime;
    /// <summary>
    /// 是否正在播放
    /// </summary>
    public bool IsPlay;


    float _CurTime; //当前时间
    int _Index; //当前帧序号
    float _delayTime;

    public void Play()
    {
        IsPlay = true;
        // The delay is copied so DelayTime stays intact and each Play waits again.
        _delayTime = DelayTime;
        _Index = 0;
        _CurTime = 0;
        this.enabled = true;
    }

    public void Stop()
    {
        IsPlay = false;
        Img.enabled = false;
    }

    void play()
    {
        _CurTime += Time.deltaTime;
        if (_CurTime >= DeltaTime)
        {
            // The end is detected one interval after the last frame appears, so that frame stays
            // up a full interval before the image hides or frame 0 returns.
            if (_Index >= Sprites.Length)
            {
                if (Replay)
                {
                    _Index = 0;
                }
                else
                {
                    Img.enabled = false;
                    IsPlay = false;
                    this.enabled = false;
                    return;
                }
            }
            Img.sprite = Sprites[_Index];
            _Index++;
            _CurTime = 0;
        }
    }

    void LateUpdate()
    {
        if (!IsPlay) return;
        if (_delayTime > 0)
        {
            _delayTime -= Time.deltaTime;
            return;
        }
        // Sprites[0] is set here and again on the first tick, so frame 0 stays up for about two
        // intervals.
        if (!Img.enabled)
        {
            Img.enabled = true;
            Img.sprite = Sprites[0];
        }
        play();
    }

}
