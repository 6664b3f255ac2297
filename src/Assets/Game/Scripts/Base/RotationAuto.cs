/*
 * Rotates a UI element from SourceRotation through each TargetRotation in turn after an optional
 * delay, one leg at a time through ImageTool.RotationImage. When the last leg finishes, IsOk turns
 * true, the object is shown or hidden per EndShow, and the component disables itself.
 */
using UnityEngine;
using System;

/// <summary>
/// 自动旋转效果
/// </summary>
public class RotationAuto : MonoBehaviour
{
    /// <summary>
    /// 旋转开始角度
    /// </summary>
    public Vector3 SourceRotation;

    /// <summary>
    /// 旋转目标角度
    /// 根据长度进行间歇旋转
    /// </summary>
    public Vector3[] TargetRotation;

    /// <summary>
    /// 旋转速度
    /// </summary>
    public float RotationSpeed;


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
    /// 是否开始旋转
    /// </summary>
    bool _Rotation;

    int _Index;

    /// <summary>
    /// 暂时使用进行转换
    /// </summary>
    Vector3 tmpRotationsource;
    Vector3 tmpRotationtarget;


    void Start()
    {
        RectT = GetComponent<RectTransform>();
    }
     

    void LateUpdate()
    {
        if (!_Rotation)
            return;
        // DelayTime is counted down in place and never restored, so only the first run after it is
        // set waits.
        DelayTime -= Time.deltaTime;
        if (DelayTime > 0)
            return;
       

        IsOk = rotation();
    }

    bool rotation()
    {
        // A true result ends the current leg; the finished target becomes the next leg's source,
        // so the legs chain without a jump.
        if(ImageTool.RotationImage(RectT,ref tmpRotationsource,tmpRotationtarget,RotationSpeed))
        {
            _Index++;
            if (_Index >= TargetRotation.Length)
            {
                gameObject.SetActive(EndShow);
                _Rotation = false;
                this.enabled = false;
                return true;
            }
            tmpRotationsource = tmpRotationtarget;
            tmpRotationtarget = TargetRotation[_Index];

        }
        return false;
    } 

    /// <summary>
    /// 开始角度旋转
    /// </summary>
    public void BegeinRotation() {

        try
        {
            // Fetched here too because BegeinRotation can run before Start. An empty
            // TargetRotation throws at index 0, so the run never starts and the error is only
            // logged.
            if (RectT == null)
                RectT = GetComponent<RectTransform>();

            RectT.rotation = Quaternion.Euler(SourceRotation);
            _Index = 0;
            IsOk = false;
            tmpRotationsource = SourceRotation;
            tmpRotationtarget = TargetRotation[0];
            _Rotation = true;
            this.enabled = true;
        }
        catch (Exception ex)
        {
            Debug.LogError(ex.Message);

        }
    }

  
}
