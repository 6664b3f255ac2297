/*
 * Scales a UI element from SourceScale toward each TargetScale in turn after an optional delay,
 * stepping through ImageTool.ScaleImage every frame. After the last target the object is shown or
 * hidden per EndShow and the component disables itself.
 */
using UnityEngine;
using System;

/// <summary>
/// 自动缩放效果
/// </summary>
public class ScaleAuto : MonoBehaviour
{
    /// <summary>
    /// 缩放开始比例
    /// </summary>
    public Vector3 SourceScale;

    /// <summary>
    /// 缩放目标比例
    /// 根据长度进行间歇放大或者缩小
    /// </summary>
    public Vector3[] TargetScale;

    /// <summary>
    /// 缩放速度
    /// </summary>
    public float ScaleSpeed;

    /// <summary>
    /// 延时时间
    /// </summary>
    public float DelayTime;

    /// <summary>
    /// 结束后显示
    /// </summary>
    public bool EndShow;

    /// <summary>
    /// 运行是否完毕
    /// </summary>
    public bool IsOk;

    RectTransform RectT;
    /// <summary>
    /// 是否开始缩放
    /// </summary>
    bool _Scale;

    int _Index;

    /// <summary>
    /// 暂时使用进行转换
    /// </summary>
    Vector3 tmpScale;

    void Start()
    {
        RectT = GetComponent<RectTransform>();
    }


    void LateUpdate()
    {
        if (!_Scale)
            return;
        // DelayTime is counted down in place and never restored, so only the first run after it is
        // set waits.
        DelayTime -= Time.deltaTime;
        if (DelayTime > 0)
            return;
        

        IsOk = scale();
    }

    bool scale()
    {
        // When the helper reports true the next target is loaded; IsOk becomes true only after the
        // last one.
        if (ImageTool.ScaleImage(RectT, tmpScale, ScaleSpeed))
        {
            _Index++;
            if (_Index >= TargetScale.Length)
            {
                gameObject.SetActive(EndShow);
                this.enabled = false;
                _Scale = false;
                return true;
            }
            tmpScale = TargetScale[_Index];
        }
        return false;
    }

    /// <summary>
    /// 开始缩放
    /// </summary>
    public void BegeinScale()
    {
        try
        {
            // Fetched here too in case BegeinScale runs before Start. TargetScale must be
            // non-empty, or the read at index 0 throws and is only logged.
            if (RectT == null)
                RectT = GetComponent<RectTransform>();

            RectT.localScale = SourceScale;
            _Index = 0;
            IsOk = false;
            tmpScale = TargetScale[0];
            _Scale = true;
            this.enabled = true;
        }
        catch (Exception ex)
        {
            Debug.LogError(ex.Message);

        }
    }
}
