/*
 * Builds and lays out the draggable UI items: PicItem sources become hidden ImgCBox objects, and
 * random subsets of them are shown on random grid points. SetItem or InitItem creates the items
 * into Props, and InitPlace fills the placement rects and grid points. DrawTarget and DrawResult
 * then pick items and points into the Tmp arrays and show them through DrawItem. Reset hides items
 * for reuse while Clear destroys them. Props is the shared state every step reads, the Tmp arrays
 * hold only the current draw, and two comparers order items by on-screen position.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 生成拖动相关物体
/// </summary>
[Serializable]
public class MakeObjInGrid
{
    /// <summary>
    /// Shared configuration and state: source PicItems, created item arrays, counts, scales,
    /// placement rects and grid points. Nearly every method reads or writes it, so it must be
    /// assigned before any call.
    /// </summary>
    public DrawPro Props;
    /// <summary>
    /// Parent transform that AddItem attaches every created item to.
    /// </summary>
    public Transform ItemParent;
    /// <summary>
    /// Sprites SetTargetSprite picks from; a null or empty array makes it return without touching
    /// the item.
    /// </summary>
    public Sprite[] TargetSprites;
    public GameSprites ResultSprites;

    public string[] TargetKinds;
    public string[] ResultKinds;
    [NonSerialized]
    public Grade TmpGrade;
    /// <summary>
    /// 当前抽出需要操作的结果元素
    /// </summary>
    [NonSerialized]
    public ImgCBox[] TmpResultItem;
    /// <summary>
    /// 当前抽出需要操作的目标物体
    /// </summary>
    [NonSerialized]
    public ImgCBox[] TmpTargetItem;
    /// <summary>
    /// 当前抽出结果的位置
    /// </summary>
    [NonSerialized]
    public Vector3[] TmpResultgridPoints;
    /// <summary>
    /// 当前抽出目标物体的位置
    /// </summary>
    [NonSerialized]
    public Vector3[] TmpTargetgridPoints;
    /// <summary>
    /// 矫正后的目标物体的位置
    /// </summary>
    [NonSerialized]
    public Vector3 CorrectTargetPos;
    /// <summary>
    /// 矫正后的物体的位置
    /// </summary>
    [NonSerialized]
    public Vector3 CorrectSourcePos;

    ImgCBox tmpItem;

    /// <summary>
    /// In the SHAIZI mode the item shows the sprite ResultSprites gives for value; otherwise it
    /// switches to number display with a positive integer type. Any exception is only logged, as in
    /// every guarded method here.
    /// </summary>
    public virtual void SetResultSprite(ImgCBox item, int value, enum_SHUZI e)
    {
        try
        {
            if (e == enum_SHUZI.SHAIZI)
            {
                item.ShowMode = enum_ImageMode.Normal;

                item.Item1.sprite = ResultSprites.GetSprite(value);
            }
            else
            {
                item.Num.NumType = NumberType.IntPositive;

                item.ShowMode = enum_ImageMode.Num;
            }
        }
        catch (Exception ex)
        {
            Debug.LogError(ex.Message);
        }
    }

    public virtual void SetTargetSprite(ImgCBox item, int num)
    {
        if (TargetSprites == null || TargetSprites.Length <= 0) return;
        // One random index is drawn and the same sprite is copied into each of the first ItemCount
        // image slots, and the rest are cleared; ItemCount 3 fills Item1 to Item3 and sets Item4
        // and Item5 to null.
        int value = DataTool.Random(0, num);
        item.Item1.sprite = TargetSprites[value];
        item.Item2.sprite = item.ItemCount >= 2 ? TargetSprites[value] : null;
        item.Item3.sprite = item.ItemCount >= 3 ? TargetSprites[value] : null;
        item.Item4.sprite = item.ItemCount >= 4 ? TargetSprites[value] : null;
        item.Item5.sprite = item.ItemCount >= 5 ? TargetSprites[value] : null;

    }

    /// <summary>
    /// 初始化放置位置 包括 结果位置和目标位置
    /// </summary>
    public virtual void InitPlace()
    {

        // Existing values are kept: rects are filled only when their width is zero and grid points
        // only when the point arrays are null or empty, so later changes to rects, rows or columns
        // take effect only after those arrays are emptied.
        try
        {
            // Each default area is a full-width band half the screen high; on a 1920x1080 screen
            // the target rect becomes (0, 540, 1920, 540). Screen.height / 2 is integer division.
            if (Props.TargetPlaceRect.width == 0)
                Props.TargetPlaceRect = new Rect(0, Screen.height / 2, Screen.width, Screen.height / 2);


            if (Props.ResultPlaceRect.width == 0)
                Props.ResultPlaceRect = new Rect(0, Screen.height, Screen.width, Screen.height / 2);

            //生成目标物体的位置
            if (Props.TargetgridPoints == null || Props.TargetgridPoints.Length <= 0)
                Props.TargetgridPoints = CoordinateTool.MakeGrid(Props.TargetPlaceRect, Props.TargetGridRow, Props.TargetGridCol);

            //生成拖动结果的物体的位置
            if (Props.ResultgridPoints == null || Props.ResultgridPoints.Length <= 0)
                Props.ResultgridPoints = CoordinateTool.MakeGrid(Props.ResultPlaceRect, Props.ResultGridRow, Props.ResultGridCol);
        }
        catch (Exception ex)
        {
            Debug.LogError(ex.Message);
        }
    }

    /// <summary>
    /// 抽取将要在目标处显示的目标元素
    /// </summary>
    /// <param name="percount">执行行数</param>
    public virtual void RandomTarget(int percount)
    {
        try
        {
            // Picks distinct items by retrying a random index whenever that item is already in
            // TmpTargetItem. The attempt budget is twenty per available item, so 5 items give 100
            // tries; once it runs out the loop stops and any unfilled slots stay null.
            int tmp = (Props.TargetItem.Length) * 20;
            TmpTargetItem = new ImgCBox[percount];
            for (int i = 0; i < percount;)
            {
                int random = DataTool.Random(0, Props.TargetItem.Length);
                if (!ItemTool.IsExistsItem(TmpTargetItem, Props.TargetItem[random]))
                {
                    TmpTargetItem[i] = Props.TargetItem[random];
                    i++;
                }
                if (tmp <= 0) break;
                tmp--;
            }
        }
        catch (Exception ex)
        {
            Debug.LogError(ex.Message);
        }
    }

    /// <summary>
    /// 抽取将要在结果处显示的元素
    /// </summary>
    /// <param name="percont">执行行数</param>
    public virtual void RandomResult(int percont)
    {
    }

    /// <summary>
    /// 抽取将要在目标处显示的元素的位置
    /// </summary>
    public virtual void RandomTargetPos()
    {
        try
        {
            // Picks Props.TargetCount indices into the whole target grid through
            // DataTool.RandomArrar and copies those points, so TmpTargetgridPoints[i] becomes the
            // position of the i-th drawn item.
            TmpTargetgridPoints = new Vector3[Props.TargetCount];
            int[] gird = DataTool.RandomArrar(Props.TargetCount, 0, Props.TargetgridPoints.Length);
            for (int i = 0, n = gird.Length; i < n; i++)
            {
                TmpTargetgridPoints[i] = Props.TargetgridPoints[gird[i]];
            }
        }
        catch (Exception ex)
        {
            Debug.LogError(ex.Message);
        }
    }

    /// <summary>
    /// 抽取将要在结果处显示的元素的位置
    /// </summary>
    public virtual void RandomResultPos()
    {
        try
        {
            // Same as RandomTargetPos, for the result grid and Props.ResultCount.
            TmpResultgridPoints = new Vector3[Props.ResultCount];
            int[] gird = DataTool.RandomArrar(Props.ResultCount, 0, Props.ResultgridPoints.Length);
            for (int i = 0, n = gird.Length; i < n; i++)
            {
                TmpResultgridPoints[i] = Props.ResultgridPoints[gird[i]];
            }
        }
        catch (Exception ex)
        {
            Debug.LogError(ex.Message);
        }
    }

    /// <summary>
    /// A non-positive drawcount means all TargetCount items. Items are picked before positions and
    /// paired by index, so drawcount must not exceed TargetCount, the size of the position array,
    /// or the indexing throws and the remaining items are not drawn.
    /// </summary>
    public virtual void DrawTarget(int drawcount)
    {
        try
        {
            if (drawcount <= 0)
                drawcount = Props.TargetCount;

            //抽取将要在目标处显示的目标元素
            RandomTarget(drawcount);

            //抽取将要在目标处显示的目标元素的位置
            RandomTargetPos();

            for (int i = 0; i < drawcount; i++)
            {
                DrawItem(TmpTargetItem[i], TmpTargetgridPoints[i], Props.TargetScale);
            }
        }
        catch (Exception ex)
        {
            Debug.LogError(ex.Message);
        }
    }

    /// <summary>
    /// Relies on an override of RandomResult to fill TmpResultItem with at least ResultCount
    /// entries; the base RandomResult leaves it as it is, so if nothing has set it the indexing
    /// throws and is only logged.
    /// </summary>
    public virtual void DrawResult()
    {
        try
        {
            //抽取将要在结果处显示的元素
            RandomResult(Props.ResultCount);

            //抽取将要在结果处显示的元素的位置
            RandomResultPos();
            
            for (int i = 0; i < Props.ResultCount; i++)
            {
                DrawItem(TmpResultItem[i], TmpResultgridPoints[i], Props.ResultScale);
            }
        }
        catch (Exception ex)
        {
            Debug.LogError(ex.Message);
        }

    }

    /// <summary>
    /// Shows the item, applies the scale and places it through ImageTool.SetUIPostion in the
    /// coordinate mode chosen by Props.UseScreenPos.
    /// </summary>
    public virtual void DrawItem(ImgCBox item, Vector3 pos, Vector3 scale)
    {
        try
        {
            item.gameObject.SetActive(true);
            //扩大目标小元素对象
            item.Trans.localScale = scale;

            //设置位置

            ImageTool.SetUIPostion(item.Trans, pos, Props.UseScreenPos);
        }
        catch (Exception ex)
        {
            Debug.LogError(ex.Message);
        }
    }

    /// <summary>
    /// Creates one ImgCBox from a PicItem at the origin, zeroes its ItemCount, hides it and parents
    /// it under ItemParent, so it stays invisible until DrawItem. Returns null on failure, so
    /// arrays built from it may hold nulls.
    /// </summary>
    public virtual ImgCBox AddItem(PicItem p, Vector3 scale, bool silhouette)
    {
        try
        {
            tmpItem = ImageTool.AddImgCBox(p.Name, p.Caption,p.Value, p.ImgMode, Vector3.zero, scale,  Props.UseScreenPos, true);
            tmpItem.ItemCount = 0;
            tmpItem.gameObject.SetActive(false);
            tmpItem.transform.SetParent(ItemParent);
            if (silhouette)
            {
                ImageTool.SetSilhouette(tmpItem.transform, silhouette);
            }
            return tmpItem;
        }
        catch (Exception ex)
        {
            Debug.LogError(ex.Message);
            return null;
        }
    }

    /// <summary>
    /// Returns the first target in array order that is in select mode and whose MoveControl reports
    /// IsOk; null when none matches or the array is unset.
    /// </summary>
    public virtual ImgCBox GetSelectedTarget()
    {
        try
        {
            if (Props.TargetItem != null && Props.TargetItem.Length > 0)
            {
                for (int i = 0; i < Props.TargetItem.Length; i++)
                {
                    if (Props.TargetItem[i].SelectMode == enum_SelectMode.Select && Props.TargetItem[i].MoveControl.IsOk)
                    {
                        return Props.TargetItem[i];
                    }
                }
            }
            return null;
        }
        catch (Exception ex)
        {
            Debug.LogError(ex.Message);
            return null;
        }
    }

    public virtual ImgCBox GetSelectedResult()
    {
        try
        {
            if (Props.ResultItem != null && Props.ResultItem.Length > 0)
            {
                for (int i = 0; i < Props.ResultItem.Length; i++)
                {
                    if (Props.ResultItem[i].SelectMode == enum_SelectMode.Select)
                    {
                        return Props.ResultItem[i];
                    }
                }
            }
            return null;
        }
        catch (Exception ex)
        {
            Debug.LogError(ex.Message);
            return null;
        }
    }

    /// <summary>
    /// Empty hooks for subclasses; the base returns null or does nothing.
    /// </summary>
    public virtual Grade GetCurGrade()
    {
        return null;
    }

    public virtual void BeginDraw()
    {

    }

    public virtual void ExitDraw()
    {

    }

    /// <summary>
    /// Replaces the sources and rebuilds everything: old items are destroyed, then InitItem creates
    /// ResultCount and TargetCount new ones.
    /// </summary>
    public void SetItem(PicItem[] target, PicItem[] result)
    {
        try
        {
            Clear();
            Props.TargetSource = target;
            Props.ResultSource = result;
            InitItem();
        }
        catch (Exception ex)
        {
            Debug.LogError(ex.Message);
        }
    }



    public void InitItem()
    {
        try
        {
            // Clearing here means InitItem alone never leaves old items behind; after SetItem the
            // arrays are already null and this does nothing.
            Clear();
            Props.ResultItem = new ImgCBox[Props.ResultCount];
            Props.TargetItem = new ImgCBox[Props.TargetCount];

            //添加结果物体
            for (int i = 0; i < Props.ResultCount; i++)
            {
                // Each source array needs at least ResultCount or TargetCount entries; a shorter
                // one throws mid-loop, keeping the items created so far and leaving the rest null.
                Props.ResultItem[i] = AddItem(Props.ResultSource[i], Props.ResultScale,Props.RSilhouette);
            }
            //添加目标物体
            for (int i = 0; i < Props.TargetCount; i++)
            {
                Props.TargetItem[i] = AddItem(Props.TargetSource[i], Props.TargetScale, Props.TSilhouette);
            }
        }
        catch (Exception ex)
        {
            Debug.LogError(ex.Message);
        }

    }





    /// <summary>
    /// Destroys every created item and sets both arrays to null; GameObject.Destroy takes effect at
    /// the end of the frame, so the objects linger until then.
    /// </summary>
    public void Clear()
    {
        try
        {
            //清除目标物体
            if (Props.TargetItem != null && Props.TargetItem.Length > 0)
            {
                for (int i = 0; i < Props.TargetItem.Length; i++)
                {
                    Clear(Props.TargetItem[i]);
                }
                Props.TargetItem = null;
            }
            //清除结果物体
            if (Props.ResultItem != null && Props.ResultItem.Length > 0)
            {
                for (int i = 0; i < Props.ResultItem.Length; i++)
                {
                    Clear(Props.ResultItem[i]);
                }
                Props.ResultItem = null;
            }
        }
        catch (Exception ex)
        {
            Debug.LogError(ex.Message);
        }
    }

    /// <summary>
    /// 清除对象
    /// </summary>
    /// <param name="t"></param>
    public void Clear(ImgCBox t)
    {
        try
        {
            if (t != null)
            {
                GameObject.Destroy(t.gameObject);
            }

        }
        catch (Exception ex)
        {
            Debug.LogError(ex.Message);
        }
    }

    /// <summary>
    /// Unlike Clear, keeps the items: each is reset and hidden so a later draw can show it again.
    /// </summary>
    public virtual void Reset()
    {
        try
        {
            //目标物体
            if (Props.TargetItem != null)
            {
                for (int i = 0; i < Props.TargetItem.Length; i++)
                {
                    Reset(Props.TargetItem[i]);
                }
            }
            //结果物体
            if (Props.ResultItem != null)
            {
                for (int i = 0; i < Props.ResultItem.Length; i++)
                {
                    Reset(Props.ResultItem[i]);
                }
            }
        }
        catch (Exception ex)
        {
            Debug.LogError(ex.Message);
        }
    }

    public void Reset(ImgCBox item)
    {
        try
        {
            if (item != null)
            {
                item.Reset();
                item.gameObject.SetActive(false);
            }
        }
        catch (Exception ex)
        {
            Debug.LogError(ex.Message);
        }

    }
}



/// <summary>
/// 排序规则：
/// 位置越小越优先
/// y值大的排在前面，y值相同，x值小的排在前面
/// </summary>
public class ImgCBoxSortAsc : IComparer<ImgCBox>
{
    /// <summary>
    /// Orders by descending y, then ascending x: (0,100) comes before (0,50), and at equal y
    /// (10,50) comes before (20,50). A null on either side counts as equal.
    /// </summary>
    public int Compare(ImgCBox v1, ImgCBox v2)
    {
        if (v1 == null || v2 == null)
            return 0;
        if (v1.Trans.anchoredPosition3D.y < v2.Trans.anchoredPosition3D.y)
            return 1;
        else if (v1.Trans.anchoredPosition3D.y > v2.Trans.anchoredPosition3D.y)
            return -1;
        else if (v1.Trans.anchoredPosition3D.y == v2.Trans.anchoredPosition3D.y)
        {
            if (v1.Trans.anchoredPosition3D.x > v2.Trans.anchoredPosition3D.x)
                return 1;
            else if (v1.Trans.anchoredPosition3D.x < v2.Trans.anchoredPosition3D.x)
                return -1;
            else if (v1.Trans.anchoredPosition3D.x == v2.Trans.anchoredPosition3D.x)
                return 0;
        }
        return 0;
    }
}


/// <summary>
/// 排序规则：
/// y值小的排在前面，y值相同，x值大的排在前面
/// </summary>
public class ImgCBoxSortDesc : IComparer<ImgCBox>
{

    /// <summary>
    /// Mirror of ImgCBoxSortAsc, ordering by ascending y, then descending x: (0,50) comes before
    /// (0,100), and at equal y (20,50) comes before (10,50).
    /// </summary>
    public int Compare(ImgCBox v1, ImgCBox v2)
    {
        if (v1 == null || v2 == null)
            return 0;
        if (v1.Trans.anchoredPosition3D.y > v2.Trans.anchoredPosition3D.y)
            return 1;
        else if (v1.Trans.anchoredPosition3D.y < v2.Trans.anchoredPosition3D.y)
            return -1;
        else if (v1.Trans.anchoredPosition3D.y == v2.Trans.anchoredPosition3D.y)
        {
            if (v1.Trans.anchoredPosition3D.x < v2.Trans.anchoredPosition3D.x)
                return 1;
            else if (v1.Trans.anchoredPosition3D.x > v2.Trans.anchoredPosition3D.x)
                return -1;
            else if (v1.Trans.anchoredPosition3D.x == v2.Trans.anchoredPosition3D.x)
                return 0;
        }
        return 0;
    }
}
