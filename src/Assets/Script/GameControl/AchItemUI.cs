/*
 * Shows one achievement row: SetAch stores the ID and fills the name and progress texts, and
 * ScaleItem briefly enlarges the row.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 成就框中的一个成就：名称与进度（0 到 2，-1 为已完成）
/// </summary>
public class AchItemUI : MonoBehaviour
{
    public RectTransform AchRect;
    public Text NameText;
    public Text ProgressText;
    public ScaleAuto ScaleControl;

    [NonSerialized]
    public string ID;

    public void SetAch(string id, string text, int success)
    {
        ID = id;
        NameText.text = text;
        // A negative count shows as 3/3; e.g. 2 shows 2/3.
        ProgressText.text = success < 0 ? "3/3" : success + "/3";
    }

    /// <summary>
    /// 高亮：放大再还原
    /// </summary>
    public void ScaleItem()
    {
        ItemTool.AutoScale(ScaleControl, AchRect.localScale, new Vector3[] { AchRect.localScale * 1.3f, AchRect.localScale }, true, 0.2f);
    }
}
