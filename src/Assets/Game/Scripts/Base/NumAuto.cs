/*
 * Counts a number up on screen with digit sprites. After DelayTime it shows StartValue, then adds
 * StepValue every ChangeTime seconds until the value passes EndValue. The object is then shown or
 * hidden per EndShow and the component disables itself; BegeinShowValue starts a run.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

/// <summary>
/// 自动显示数值
/// </summary>
public class NumAuto : MonoBehaviour {
    /// <summary>
    /// 数值开始显示
    /// </summary>
    public int StartValue;
    /// <summary>
    /// 数值结束显示
    /// </summary>
    public int EndValue;
    /// <summary>
    /// 数值跳动值
    /// </summary>
    public int StepValue;

    /// <summary>
    /// 数值切换时间
    /// </summary>
    public float ChangeTime;

    public Image[] NumImg;
    public RectTransform[] NumRect;
    public GameSprites NumW;
    public GameSprites NumB;
    public int NumType;

    public string NumSpriteSouce;
    /// <summary>
    /// 延时时间
    /// </summary>
    public float DelayTime;
    /// <summary>
    /// 结束后显示
    /// </summary>
    public bool EndShow;

    public bool IsOk;

    public bool _ShowValue;

    float _CurTime;

    int _CurValue;
    string[] nums;
       


    void LateUpdate()
    {
        if (!_ShowValue) return;
        DelayTime -= Time.deltaTime;
        if (DelayTime > 0) return;
        _CurTime += Time.deltaTime;
        if (_CurTime < ChangeTime) return;

        IsOk = showValue();
        _CurTime = 0;
    }


    bool showValue()
    {
        // EndValue is shown when reachable: Start 0, Step 5 and End 10 show 0, 5 and 10, then 15
        // ends the run. With a non-positive StepValue and StartValue not above EndValue the run
        // never ends.
        if (_CurValue > EndValue)
        {
            gameObject.SetActive(EndShow);
            _ShowValue = false;
            this.enabled = false;
            return true;
        }
        setvalue();
        _CurValue += StepValue;
        return false;
    }

    void setvalue()
    {
        for (int i = 0; i < NumImg.Length; i++)
        {
            NumImg[i].enabled = false;
        }

        // Each string from DataTool.NumToStr goes into the matching NumImg slot, so NumImg needs
        // one image per string.
        nums = DataTool.NumToStr(_CurValue);
        for (int i = 0; i < nums.Length; i++)
        {
            NumImg[i].enabled = true;

            NumImg[i].sprite = ImageTool.GetNumSprite(NumType, NumW.GetSprites(), NumB.GetSprites(), nums[i]);
        }
        // Digits are laid out by value size: one digit is centered, two sit at -60 and 60, three
        // at -100, 0 and 100; values of 1000 or more keep the previous layout.
        if (_CurValue < 10)
            NumRect[0].anchoredPosition3D = Vector3.zero;
        else if (_CurValue >= 10 && _CurValue < 100)
        {
            NumRect[0].anchoredPosition3D = new Vector3(-60f, 0f, 0f);
            NumRect[1].anchoredPosition3D = new Vector3(60f, 0f, 0f);
        }
        else if (_CurValue >= 100 && _CurValue < 1000)
        {
            NumRect[0].anchoredPosition3D = new Vector3(-100f, 0f, 0f);
            NumRect[1].anchoredPosition3D = Vector3.zero;
            NumRect[2].anchoredPosition3D = new Vector3(100f, 0f, 0f);
        }
    }

    public void BegeinShowValue()
    {
        try
        {
            _CurValue = StartValue;
            for (int i = 0; i < NumImg.Length; i++)
            {
                NumImg[i].enabled = false;
            }
            // Starting _CurTime at ChangeTime makes the first value appear on the first frame
            // after the delay rather than one interval later.
            _CurTime = ChangeTime;
            gameObject.SetActive(true);

            _ShowValue = true;

            this.enabled = true;
        }
        catch (Exception ex)
        {
            Debug.LogError(ex.Message);
        }

    }



}
