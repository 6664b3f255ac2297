/*
 * Builds a counting, addition or subtraction exercise from grade data. BeginDraw generates the
 * grade, lays out two item boxes and their baskets, splits CurGrade.ZDS items between the boxes,
 * and scales the items into random cells. DrawResult shows CurGrade.DA consecutive answer choices
 * around Result and records where the correct one sits. HideInBox then animates the items down
 * toward the baskets with staggered delays, ShowNumInfo runs the basket counters, and ExitDraw
 * moves everything off screen. _T1Count and _T2Count are set by makeNum, and Result,
 * RandomTargetPos, HideInBox and ShowNumInfo all read them, so makeNum must run before those.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[Serializable] public class MakeZMC : MakeObjInGrid
{
    public ZMCGrade CurGrade;
    public RectTransform Box;
    public RectTransform ResultBox;

    public RectTransform Box1;
    public ScaleAuto Box1Scale;
    public RectTransform Box2;
    public ScaleAuto Box2Scale;
    public RectTransform Basket1;
    public MoveAuto Basket1Move;
    public NumAuto Basket1Num;
    public RectTransform Basket2;
    public MoveAuto Basket2Move;
    public NumAuto Basket2Num;

    public GameObject Addobj;
    public ScaleAuto AddScale;
    public GameObject Subobj;
    public ScaleAuto SubScale;
    public float IntervalTime = 0.5f;

    /// <summary>
    /// Cell positions inside Box1 and Box2, filled by InitPlace and joined into
    /// Props.TargetgridPoints.
    /// </summary>
    private Vector3[] box1posItems;
    private Vector3[] box2posItems;
    /// <summary>
    /// makeNum keeps _T1Count as the larger part and _T2Count as the smaller, so a subtraction
    /// result is never negative.
    /// </summary>
    private int _T1Count = 0;
    private int _T2Count = 0;

    /// <summary>
    /// TmpTargetItem split by box in HideInBox: the first _T1Count items belong to Box1 and the
    /// rest to Box2.
    /// </summary>
    private ImgCBox[] box1Items;
    private ImgCBox[] box2Items;
    
    /// <summary>
    /// Scratch values reused by InitPlace for both the target scale and the result scale.
    /// </summary>
    private float scaley = 1;
    private float scalex = 1;
    private float scale = 1;

    /// <summary>
    /// Layout chosen in initBox from the operation and AcJS, then applied to the boxes and baskets.
    /// </summary>
    private Vector3 box1Pos;
    private Vector2 box1Size;
    private Vector3 box2Pos;
    private Vector2 box2Size;
    private Vector3 basket1Pos;
    private Vector2 basket1Size;
    private Vector3 basket2Pos;
    private Vector2 basket2Size;

    /// <summary>
    /// Candidate answers shown as result items; they are consecutive and always include Result.
    /// </summary>
    private int[] _ResultNum;
    private int _Result = 0;
    /// <summary>
    /// Recomputed on every read from the two counts: with counts 7 and 3, Count and Addition give
    /// 10 and Subtraction gives 4. Any other SF value returns the last stored _Result.
    /// </summary>
    public int Result
    {
        get
        {
            switch (CurGrade.SF)
            {
                case enum_Calculation.Count: 
                    _Result = _T1Count + _T2Count;
                    break;
                case enum_Calculation.Addition: 
                    _Result = _T1Count + _T2Count;
                    break;
                case enum_Calculation.Subtraction: 
                    _Result = _T1Count - _T2Count;
                    break;
            }
            return _Result;
        }
    }
    public override Grade GetCurGrade()
    {
        return this.CurGrade;
    }
    public override void InitPlace()
    {
         // initBox must run first because it sets TargetGridRow and TargetGridCol, which GetPoints
         // and the scale math read.
         try
        {
            initBox();
            box1posItems = CoordinateTool.GetPoints(this.Box1, Props.TargetGridRow, Props.TargetGridCol, Box.localScale);
            box2posItems =CoordinateTool.GetPoints(this.Box2, Props.TargetGridRow, Props.TargetGridCol, Box.localScale);
            // Box1 cells come first and Box2 cells follow, so indexes below Row*Col are Box1 and
            // the rest are Box2. RandomTargetPos relies on this order.
            Props.TargetgridPoints = new Vector3[2* Props.TargetGridRow * Props.TargetGridCol];
            box1posItems.CopyTo(Props.TargetgridPoints, 0);
            box2posItems.CopyTo(Props.TargetgridPoints, box1posItems.Length);

            // Picks the smaller of the height and width ratios so that one item fits a single grid
            // cell in both directions.
            scaley = Box1.rect.height / Props.TargetGridRow / BaseItem.ItemSize;
            scalex = Box1.rect.width / Props.TargetGridCol / BaseItem.ItemSize;
            scale = Mathf.Min(scalex, scaley);
            Props.TargetScale = new Vector3(scale, scale, 1);

            // The result row is a single line of DA items, so the width is divided by DA. For
            // example, a result box 800 wide with DA 4 gives each item 200 width before dividing
            // by ItemSize.
            scaley = ResultBox.rect.height / BaseItem.ItemSize;
            scalex = ResultBox.rect.width / CurGrade.DA / BaseItem.ItemSize;
            scale = Mathf.Min(scalex, scaley);
            Props.ResultScale = new Vector3(scale, scale, 1);
            Props.ResultCount = CurGrade.DA;
            Props.ResultgridPoints = CoordinateTool.GetPoints(ResultBox, 1, CurGrade.DA, Box.localScale);
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message);
        }
    }
    /// <summary>
    /// Takes the first percount entries of Props.TargetItem in order, moves them under ItemParent,
    /// turns off interaction and applies the CurGrade.WJ sprite.
    /// </summary>
    public override void RandomTarget(int percount)
    {
        try
        {
            TmpTargetItem = new ImgCBox[percount];
            for (int i = 0; i < percount; i++)
            {
                TmpTargetItem[i] = Props.TargetItem[i];

                TmpTargetItem[i].Trans.SetParent(ItemParent);
                TmpTargetItem[i].ItemCount = 1;
                TmpTargetItem[i].Enable = false;
                TmpTargetItem[i].ShowMode = enum_ImageMode.OnlyItem;
                TmpTargetItem[i].BoxMode = enum_ImgCBoxMode.Normal;

                SetTargetSprite(TmpTargetItem[i], this.CurGrade.WJ);
            }
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message);
        }
    }
    public override void RandomTargetPos()
    {
        int[] index = null ;
        try
        {
            // Sized to ZDS, which equals _T1Count + _T2Count, so the two loops below fill it
            // exactly.
            TmpTargetgridPoints = new Vector3[CurGrade.ZDS];

            // The first _T1Count slots take random indexes from the Box1 half of TargetgridPoints.
            index = DataTool.RandomArrar(_T1Count, 0, Props.TargetGridRow * Props.TargetGridCol, false);
            for (int i = 0, n = index.Length; i < n; i++)
            {
                TmpTargetgridPoints[i] = Props.TargetgridPoints[index[i]];
            }

            // The Box2 items take indexes from the second half and are stored after the Box1
            // items, matching the split HideInBox uses.
            index = DataTool.RandomArrar(_T2Count, Props.TargetGridRow * Props.TargetGridCol,2* Props.TargetGridRow * Props.TargetGridCol, false);
            for (int i = 0, n = index.Length; i < n; i++)
            {
                TmpTargetgridPoints[_T1Count+i] = Props.TargetgridPoints[index[i]];
            }
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message);
        }
    }
    public override void DrawTarget(int drawcount)
    {
         try
        {
            // initBox is called again here to undo earlier animations: HideInBox shrinks the boxes
            // and ExitDraw moves the baskets away.
            initBox();
            for (int i = 0; i < drawcount; i++)
            {
                TmpTargetItem[i].gameObject.SetActive(true);
                // Each item starts at zero scale and grows to Props.TargetScale over 0.5, so it
                // pops in at its cell.
                TmpTargetItem[i].Trans.localScale = Vector3.zero;
                TmpTargetItem[i].Trans.anchoredPosition3D = TmpTargetgridPoints[i];
                ItemTool.AutoScale(TmpTargetItem[i].ScaleControl, Vector3.zero, Props.TargetScale, true, 0.5f, 0);
            }
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message);
        }
    }
    public override void RandomResult(int percont)
    {
        try
        {
            _ResultNum = new int[CurGrade.DA];
            // Starts the choices at Result - DA/2, clamped to 0. With Result 7 and DA 4 this gives
            // 5 and the choices 5,6,7,8. With Result 1 it gives -1, which clamps to 0, so the
            // choices are 0,1,2,3.
            int leftRange = Result - (CurGrade.DA/2)<=0?0:Result - (CurGrade.DA/2);
            for (int i = 0; i < CurGrade.DA; i++)
            {
                _ResultNum[i] = leftRange+i;
            }
            TmpResultItem = new ImgCBox[CurGrade.DA];
            for (int i = 0; i < CurGrade.DA; i++)
            {
                TmpResultItem[i] = Props.ResultItem[i];

                TmpResultItem[i].ItemCount = 1;
                TmpResultItem[i].Enable = true;

                // Values below 10 get a digit sprite from CurGrade.SZ. Larger values are shown in
                // numeric mode instead.
                if (_ResultNum[i] < 10)
                {
                    SetResultSprite(TmpResultItem[i], _ResultNum[i], this.CurGrade.SZ);
                }
                else
                {
                    TmpResultItem[i].Num.NumType = NumberType.IntPositive;
                    TmpResultItem[i].ShowMode = enum_ImageMode.Num;
                }
                TmpResultItem[i].SetCaption(_ResultNum[i].ToString());
                // ItemValue is compared with Result.ToString() in DrawResult, so the value must be
                // stored as the plain decimal string.
                TmpResultItem[i].SetValue(_ResultNum[i].ToString());
            }
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message);
        }
    }
    public override void DrawResult()
    {
        try
        {
            // RandomResult and RandomResultPos fill TmpResultItem and TmpResultgridPoints, which
            // the loop below indexes up to Props.ResultCount (equal to DA).
            RandomResult(Props.ResultCount);
            RandomResultPos();
            for (int i = 0; i < Props.ResultCount; i++)
            {
                // Exactly one choice matches, because the consecutive range always contains
                // Result. Its position becomes both the correct source and the correct target.
                if (TmpResultItem[i].ItemValue == Result.ToString())
                {
                    CorrectTargetPos = TmpResultgridPoints[i];
                    CorrectSourcePos = TmpResultgridPoints[i];
                }
                DrawItem(TmpResultItem[i], TmpResultgridPoints[i], Props.ResultScale);
            }
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message);
        }
    }

    public override void BeginDraw()
    {
        try
        {
            CurGrade.MakeGrade(); 
            InitPlace();
            makeNum();
            RandomTarget( CurGrade.ZDS);
            RandomTargetPos();
            DrawTarget( CurGrade.ZDS);
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message);
        }
    }

    public override void ExitDraw()
    {
        try
        {
            if (Basket1.gameObject.activeSelf)
            {
                // Each visible basket flies up by 1000 while its counter is hidden. Hidden baskets
                // are left where they are.
                ItemTool.AutoMove(Basket1Move, new Vector3(Basket1.anchoredPosition3D.x, Basket1.anchoredPosition3D.y+1000, 0), true, true, 0.05f, 0);
                Basket1Num.gameObject.SetActive(false);
            }
            if (Basket2.gameObject.activeSelf)
            {
                ItemTool.AutoMove(Basket2Move, new Vector3(Basket2.anchoredPosition3D.x, Basket2.anchoredPosition3D.y + 1000, 0), true, true, 0.05f, 0);
                Basket2Num.gameObject.SetActive(false);
            }
            if (Addobj.activeSelf)
            {
                ItemTool.AutoScale(AddScale, Vector3.one, Vector3.zero, true, 0.25f, 0);
            }
            if (Subobj.activeSelf)
            {
                ItemTool.AutoScale(SubScale, Vector3.one, Vector3.zero, true, 0.25f, 0);
            }

            for (int i = 0, n = TmpResultItem.Length; i < n; i++)
            {
                // Result items drop by 1000, the opposite direction from the baskets.
                ItemTool.AutoMove(TmpResultItem[i].MoveControl, new Vector3(TmpResultItem[i].Trans.anchoredPosition3D.x, TmpResultItem[i].Trans.anchoredPosition3D.y - 1000, 0), true, false, 0.05f, 0);
            }
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message);
        }
    }

    public void ShowNumInfo()
    {
        try
        {
            switch (CurGrade.SF)
            {
                case enum_Calculation.Count:
                    // Count mode runs one counter from 1 to ZDS on Basket1.
                    ItemTool.AutoShowNum(Basket1Num, 1, CurGrade.ZDS, 1, true, IntervalTime * 0.5f, 0);
                    break;
                case enum_Calculation.Addition:
                case enum_Calculation.Subtraction:
                    ItemTool.AutoShowNum(Basket1Num, 1, _T1Count, 1, true, IntervalTime * 0.5f, 0);
                    // Basket2 starts counting after a delay of _T1Count * IntervalTime * 0.75.
                    // With _T1Count 4 and IntervalTime 0.5, that is a delay of 1.5.
                    ItemTool.AutoShowNum(Basket2Num, 1, _T2Count, 1, true, IntervalTime * 0.5f, _T1Count * IntervalTime * 0.75f);
                    break;
            }
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message);
        }
    }

    public void ShowResult(bool show)
    {
        try
        {
            for (int i = 0, n = TmpResultItem.Length; i < n; i++)
            {
                TmpResultItem[i].gameObject.SetActive(show);
            }
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message);
        }
    }
    public void HideInBox() 
    {
        try
        {
            // These copies are sorted below without reordering TmpTargetItem itself.
            box1Items = new ImgCBox[_T1Count];
            box2Items = new ImgCBox[_T2Count];
            Array.Copy(TmpTargetItem, 0, box1Items, 0, _T1Count);
            Array.Copy(TmpTargetItem, _T1Count, box2Items, 0, _T2Count);

            // The sort sets the launch order: item i in each array is delayed by IntervalTime * i.
            Array.Sort(box1Items, new ImgCBoxSortDesc());
            Array.Sort(box2Items, new ImgCBoxSortDesc());
            switch (CurGrade.SF)
            {
                case enum_Calculation.Count:
                    for (int i = 0; i < _T1Count; i++)
                    {
                        // Each item keeps its x and drops to three quarters of Basket1's y.
                        ItemTool.AutoMove(box1Items[i].MoveControl, new Vector3(box1Items[i].Trans.anchoredPosition3D.x, Basket1.anchoredPosition3D.y * 0.75f, 0), true, false, 0.05f, IntervalTime * i);
                    }
                    for (int i = 0; i < _T2Count; i++)
                    {
                        // In Count mode, Box2 items also go to Basket1's height and start right
                        // after the last Box1 item.
                        ItemTool.AutoMove(box2Items[i].MoveControl, new Vector3(box2Items[i].Trans.anchoredPosition3D.x, Basket1.anchoredPosition3D.y * 0.75f, 0), true, false, 0.05f, _T1Count * IntervalTime + IntervalTime * i);
                    }
                    ItemTool.AutoMove(Basket1Move, new Vector3(Basket1.anchoredPosition3D.x, 0, 0), true, true, 0.25f, (CurGrade.ZDS + 2) * IntervalTime);
                    break;
                case enum_Calculation.Addition:
                case enum_Calculation.Subtraction:
                    for (int i = 0; i < _T1Count; i++)
                    {
                        ItemTool.AutoMove(box1Items[i].MoveControl, new Vector3(box1Items[i].Trans.anchoredPosition3D.x, Basket1.anchoredPosition3D.y * 0.75f, 0), true, false, 0.05f, IntervalTime * i);
                    }
                    for (int i = 0; i < _T2Count; i++)
                    {
                        // Box2 items wait one extra interval after the Box1 items. With _T1Count 3
                        // and IntervalTime 0.5, the first one starts at 2.0.
                        ItemTool.AutoMove(box2Items[i].MoveControl, new Vector3(box2Items[i].Trans.anchoredPosition3D.x, Basket2.anchoredPosition3D.y * 0.75f, 0), true, false, 0.05f, (_T1Count + 1) * IntervalTime  + IntervalTime * i);
                    }
                    // The baskets rise to y 0 at (ZDS+2) * IntervalTime, one interval after the
                    // boxes shrink at (ZDS+1) * IntervalTime. Both come after the last item starts
                    // at ZDS * IntervalTime at most.
                    ItemTool.AutoMove(Basket1Move, new Vector3(Basket1.anchoredPosition3D.x, 0, 0), true, true, 0.25f, (CurGrade.ZDS + 2) * IntervalTime);
                    ItemTool.AutoMove(Basket2Move, new Vector3(Basket2.anchoredPosition3D.x, 0, 0), true, true, 0.25f, (CurGrade.ZDS + 2) * IntervalTime);
                    // Only the matching operator sign is shown, growing in together with the
                    // baskets.
                    if (CurGrade.SF == enum_Calculation.Addition) 
                    {
                        Addobj.SetActive(true);
                        ItemTool.AutoScale(AddScale, Vector3.zero, Vector3.one, true, 0.25f, (CurGrade.ZDS + 2) * IntervalTime);
                    } 
                    else if (CurGrade.SF == enum_Calculation.Subtraction) 
                    {
                        Subobj.SetActive(true);
                        ItemTool.AutoScale(SubScale, Vector3.zero, Vector3.one, true, 0.25f, (CurGrade.ZDS + 2) * IntervalTime);
                    }
                    break;
            }
            ItemTool.AutoScale(Box1Scale, Vector3.one, Vector3.zero, false, 0.25f, (CurGrade.ZDS + 1) * IntervalTime);
            ItemTool.AutoScale(Box2Scale, Vector3.one, Vector3.zero, false, 0.25f, (CurGrade.ZDS + 1) * IntervalTime);
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message);
        }
    }

    public void SetState(bool enable)
    {
        for (int i = 0, n = TmpResultItem.Length; i < n; i++)
        {
            TmpResultItem[i].Enable = enable;
        }
    }

    /// <summary>
    /// Splits ZDS into two parts. If ZDS is more than one box's cell count, count1 is drawn from
    /// ZDS/2 up to Row*Col; otherwise it is drawn from 1 up to ZDS. For example, with ZDS 6 and
    /// Row*Col 4, count1 4 gives counts 4 and 2.
    /// </summary>
    private void makeNum()
    {
        int count1 = 0, count2 = 0;
        count1 = CurGrade.ZDS > Props.TargetGridRow * Props.TargetGridCol ? DataTool.Random(CurGrade.ZDS / 2, Props.TargetGridRow * Props.TargetGridCol, true) : DataTool.Random(1, CurGrade.ZDS, false);
        count2 = CurGrade.ZDS - count1;
        // The larger part always goes to Box1, so _T2Count may be 0 when count1 equals ZDS.
        _T1Count = Mathf.Max(count1, count2);
        _T2Count = Mathf.Min(count1, count2);
    }
    private void initBox()
    {
        // Resets visibility and scale every time, then turns on only what the current operation
        // needs.
        Box1.gameObject.SetActive(true);
        Box2.gameObject.SetActive(true);
        Box1.localScale = Vector3.one;
        Box2.localScale = Vector3.one;
        Basket1.gameObject.SetActive(false);
        Basket2.gameObject.SetActive(false);
        Addobj.SetActive(false);
        Subobj.SetActive(false);

        switch (CurGrade.SF)
        {
            // Count uses one wide basket. Addition and Subtraction use two baskets placed side by
            // side at x -300 and 300.
            case enum_Calculation.Count:
                Basket1.gameObject.SetActive(true);
                basket1Pos = new Vector3(0,-300,0);
                basket1Size = new Vector2(1200,400);
                break;
            case enum_Calculation.Addition:
            case enum_Calculation.Subtraction:
                Basket1.gameObject.SetActive(true);
                basket1Pos = new Vector3(-300, -300, 0);
                basket1Size = new Vector2(400, 300);
                Basket2.gameObject.SetActive(true);
                basket2Pos = new Vector3(300, -300, 0);
                basket2Size = new Vector2(400, 300);
                break;
        }

        // AcJS selects the grid: "5" or "6" give 2x2 cells per box, and "10", "15" or "20" give
        // 5x2 cells with taller boxes. Any other value keeps the previous grid size and layout.
        switch (CurGrade.CurAch.AcJS)
        {
            case "5":
            case "6":
                Props.TargetGridRow = 2;
                Props.TargetGridCol = 2;
                box1Size = new Vector2(400, 400);
                box1Pos = new Vector3(-300, 200, 0);
                box2Size = new Vector2(400, 400);
                box2Pos = new Vector3(300, 200, 0);
                break;
            case "10":
            case "15":
            case "20":
                Props.TargetGridRow = 5;
                Props.TargetGridCol = 2;
                box1Size = new Vector2(400, 600);
                box1Pos = new Vector3(-300, 200, 0);
                box2Size = new Vector2(400, 600);
                box2Pos = new Vector3(300, 200, 0);
                break;
        }
        Box1.anchoredPosition3D = box1Pos;
        Box1.sizeDelta = box1Size;
        Box1.localScale = Vector3.one;
        Box2.anchoredPosition3D = box2Pos;
        Box2.sizeDelta = box2Size;
        Box2.localScale = Vector3.one;

        Basket1.anchoredPosition3D = basket1Pos;
        Basket1.sizeDelta = basket1Size;
        Basket2.anchoredPosition3D = basket2Pos;
        Basket2.sizeDelta = basket2Size;
    }
}
