/*
 * Lays out a row of game slots and fills them with data. InitPlace must run first, because it
 * stores the rect and computes the slot points that SetData and GetItemPos read. SetData stores
 * the games and returns the current game's position. SelectItem opens a game's achievements in
 * ScoreBox when CanSelect is set.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 成绩界面上一个游戏项目的三个游戏：图标、等级，当前游戏的位置；不在游戏中时点击一个游戏查看它的成就
/// </summary>
public class GameItemBox : MonoBehaviour
{
    public RectTransform[] Items;
    public Image[] Icons;
    public Text[] Grades;
    /// <summary>
    /// 显示成就的框
    /// </summary>
    public GameScoreBox ScoreBox;

    [NonSerialized]
    public bool CanSelect;

    private RectTransform _Rect;
    private Vector3[] _ItemPoints;
    private GameItem[] _GameItems;

    /// <summary>
    /// 在 rect 中横向排列各游戏
    /// </summary>
    public void InitPlace(RectTransform rect)
    {
        try
        {
            _Rect = rect;
            _ItemPoints = CoordinateTool.GetPoints(Vector3.zero, rect.rect, 1, Items.Length, Vector2.one);
            for (int i = 0; i < Items.Length; i++)
            {
                Items[i].anchoredPosition3D = _ItemPoints[i];
                // Each slot is a square whose side is 80% of the row height.
                Items[i].sizeDelta = new Vector2(rect.sizeDelta.y * 0.8f, rect.sizeDelta.y * 0.8f);
            }
        }
        catch (Exception ex)
        {
            Debug.LogError(ex.Message);
        }
    }

    /// <summary>
    /// 显示各游戏的图标与等级，pos 为当前游戏的位置
    /// </summary>
    public void SetData(GameItem[] items, int curIndex, out Vector3 pos)
    {
        _GameItems = items;
        for (int i = 0; i < Items.Length; i++)
        {
            Icons[i].sprite = items[i].GIco;
            Grades[i].text = items[i].GradeInfo.CurGrade.ToString();
        }
        pos = GetItemPos(curIndex);
    }

    /// <summary>
    /// 第 i 个游戏的位置（界面坐标）；最后一个之后按同样间距延伸
    /// </summary>
    public Vector3 GetItemPos(int i)
    {
        int last = _ItemPoints.Length - 1;
        // Beyond the last slot, positions keep the spacing of the last two points; e.g. points at
        // x 0, 100, 200 and i 4 give x 400. With a single slot the step is zero, so every larger
        // index maps to that slot.
        Vector3 step = last > 0 ? _ItemPoints[last] - _ItemPoints[last - 1] : Vector3.zero;
        Vector3 local = i <= last ? _ItemPoints[i] : _ItemPoints[last] + step * (i - last);
        // Adding the rect's anchored position converts slot-local points into the rect's parent
        // coordinates.
        return _Rect.anchoredPosition3D + local;
    }

    /// <summary>
    /// 在成就框中显示该游戏的成就，highlights 中的成就高亮
    /// </summary>
    public void ShowAch(enum_GameItem game, Hashtable highlights)
    {
        try
        {
            ScoreBox.SetAchInfo(Global.instance.CurUser.GetGameInfo(game));
            ScoreBox.ShowAchInfo(highlights);
        }
        catch (Exception ex)
        {
            Debug.LogError(ex.Message);
        }
    }

    /// <summary>
    /// 点击第 i 个游戏
    /// </summary>
    public void SelectItem(int i)
    {
        if (CanSelect && _GameItems != null)
        {
            ShowAch(_GameItems[i].GradeInfo.GradeType, null);
        }
    }
}
