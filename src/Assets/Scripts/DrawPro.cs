/*
 * Serializable layout settings for two groups of pictures, a result group and a target group, each
 * holding a count, a scale, grid rows and columns, grid points, a placement rectangle and a
 * silhouette flag.
 */
using System;
using UnityEngine;


[Serializable]
public class DrawPro
{
    public Int32 ResultCount = 1;
    public Vector3 ResultScale = Vector3.one;
    /// <summary>
    /// 结果图行数
    /// </summary>
    public Int32 ResultGridRow = 1;
    /// <summary>
    /// 结果图列数
    /// </summary>
    public Int32 ResultGridCol = 3;

    /// <summary>
    /// The source pictures and created boxes are NonSerialized, so they exist only at run time and
    /// are not saved with the other settings.
    /// </summary>
    [NonSerialized]
    public PicItem[] ResultSource;
    [NonSerialized]
    public ImgCBox[] ResultItem;
    public Vector3[] ResultgridPoints;
    public Rect ResultPlaceRect;
    public bool RSilhouette;//剪影模式
    public Int32 TargetCount = 3;
    public Vector3 TargetScale = Vector3.one;
    /// <summary>
    /// 目标图行数
    /// </summary>
    public Int32 TargetGridRow = 3;
    /// <summary>
    /// 目标图列数
    /// </summary>
    public Int32 TargetGridCol = 3;
    [NonSerialized]
    public PicItem[] TargetSource;
    [NonSerialized]
    public ImgCBox[] TargetItem;
    public Vector3[] TargetgridPoints;//目标图位置
    public Rect TargetPlaceRect;//目标图放置区域
    public bool TSilhouette;//剪影模式
    public bool UseScreenPos;
}
