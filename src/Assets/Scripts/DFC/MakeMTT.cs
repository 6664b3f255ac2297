/*
 * Lays out and animates a counting exercise: a column of 13 rows, each CurGrade.DZ items wide,
 * with a bottom block of fixed rows shown in green and a movable top handle. BeginDraw regenerates
 * the grade, then runs InitPlace, RandomTarget and DrawTarget in that order. InitPlace sets the
 * row counts and positions that the later steps read. ShowTA is then called with the handle
 * position: it hides the items above the handle, counts the rest into MakeResult and returns the
 * row-aligned position for the handle. ExitDraw, ShowNum and ShowResult play the tweens for the
 * label and result panels.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class MakeMTT : MakeObjInGrid
{
    public MTTGrade CurGrade;
    public RectTransform TA;
    public RectTransform TATop;
    public RectTransform TADB;
    public RectTransform TargetRect;
    public BaseItem TATopMove;
    public RectTransform ResultMsgRect;
    public ImgCBox ResultNumMsg;
    public MoveAuto ResultMove;
    public MoveAuto TAMoveAuto;
    public ImgCBox TargetNumMsg;
    public ImgCBox FixedNumMsg;
    public NumAuto NumAutoShow;
    public Sprite OneSprite;
    public Sprite TwoSprite;

    [NonSerialized]
    public Vector2 TopPos;
    [NonSerialized]
    public Vector2 BottomPos;
    [NonSerialized]
    public int MakeResult;

    private Vector3 _tmpPos;
    /// <summary>
    /// Height of one row in UI units; row n's top edge sits n * 70 above the grid's bottom
    /// baseline, which is -UIScreen.y/2 + 40.
    /// </summary>
    private float _DefaultItemH = 70;
    /// <summary>
    /// Width of one column; the grid is DZ columns of this width.
    /// </summary>
    private float _DefaultItemW = 160;

    /// <summary>
    /// Row capacity of the grid; RandomTarget is given 13 * DZ items.
    /// </summary>
    private int _AllNum = 13;

    /// <summary>
    /// Row count the handle starts above; equals _FixedNum for addition.
    /// </summary>
    private int _ExitNum;
    private int _FixedNum;
    private int _tmpNum;
    private float scaley = 1;
    private float scalex = 1;
    private float scale = 1;
    public override Grade GetCurGrade()
    {
        return CurGrade;
    }

    public void Init()
    {
        try
        {
            ResultNumMsg.ShowMode = enum_ImageMode.OnlyNum;
            ResultNumMsg.BoxMode = enum_ImgCBoxMode.Normal;
            ResultNumMsg.Num.NumType = NumberType.IntPositive;

            TargetNumMsg.ShowMode = enum_ImageMode.OnlyNum;
            TargetNumMsg.BoxMode = enum_ImgCBoxMode.Normal;
            TargetNumMsg.Num.NumType = NumberType.IntPositive;

            FixedNumMsg.ShowMode = enum_ImageMode.OnlyNum;
            FixedNumMsg.BoxMode = enum_ImgCBoxMode.Normal;
            FixedNumMsg.Num.NumType = NumberType.IntPositive;

            // Starts the result panel fully above the top screen edge so BeginDraw can slide it
            // down into view.
            ResultMsgRect.anchoredPosition3D = new Vector3(ImageTool.UIScreen.x * 0.5f - ResultMsgRect.sizeDelta.x * 0.5f, ImageTool.UIScreen.y * 0.5f + ResultMsgRect.sizeDelta.y);


        }
        catch (Exception ex)
        {
            Debug.LogError(ex.Message);
        }

    }

    public override void InitPlace()
    {
        try
        {
            // Integer division, so ZDS = 7 with DZ = 2 gives 3 whole rows.
            _tmpNum = CurGrade.ZDS / CurGrade.DZ;
            _FixedNum = DataTool.Random(1, _tmpNum, false);

            FixedNumMsg.gameObject.SetActive(true);
            switch (CurGrade.SF)
            {
                case enum_Calculation.Addition:
                    _ExitNum = _FixedNum;
                    TargetNumMsg.gameObject.SetActive(false);
                   
                    break;
                case enum_Calculation.Subtraction:
                    // Subtraction starts the handle higher than the total, between _tmpNum + 1 and
                    // the 13-row capacity, leaving rows to remove.
                    _ExitNum = DataTool.Random(_tmpNum + 1, _AllNum, false);
                    TargetNumMsg.gameObject.SetActive(true);
                    break;
            }

            // Labels show item counts, not rows: 3 fixed rows at DZ = 2 read "6".
            FixedNumMsg.SetCaption((_FixedNum * CurGrade.DZ).ToString());
            FixedNumMsg.SetValue((_FixedNum * CurGrade.DZ).ToString());
            TargetNumMsg.SetCaption(((_ExitNum - _FixedNum) * CurGrade.DZ).ToString());
            TargetNumMsg.SetValue(((_ExitNum - _FixedNum) * CurGrade.DZ).ToString());

            TA.anchoredPosition3D = Vector3.zero;
            // Example: DZ = 2 gives a 320 by 910 grid.
            TargetRect.sizeDelta = new Vector2(_DefaultItemW * CurGrade.DZ, _AllNum * _DefaultItemH);

            TATop.localScale = new Vector2(CurGrade.DZ, CurGrade.DZ);
            // Places the grid centre half its height above the baseline, so its bottom edge lies
            // on the baseline.
            TargetRect.anchoredPosition3D = new Vector3(0, -ImageTool.UIScreen.y * 0.5f + TargetRect.sizeDelta.y * 0.5f + 40, 0);
            // Handle sits _ExitNum rows above the baseline plus DZ * 64; ShowTA subtracts the same
            // DZ * 64 when cutting items off.
            TATop.anchoredPosition3D = new Vector3(0, -ImageTool.UIScreen.y * 0.5f + _ExitNum * _DefaultItemH + CurGrade.DZ * 64 + 40, 0);
            TADB.anchoredPosition3D = new Vector3(0, TargetRect.anchoredPosition3D.y - TargetRect.sizeDelta.y * 0.5f - TADB.sizeDelta.y * 0.25f, 0);
            // Centres the fixed label on the fixed rows, e.g. 3 rows puts it 105 above the
            // baseline.
            FixedNumMsg.Trans.anchoredPosition3D = new Vector3(0, -ImageTool.UIScreen.y * 0.5f + _FixedNum * _DefaultItemH * 0.5f + 40, 0);
            // Centres the target label on the rows between the fixed block and the handle.
            TargetNumMsg.Trans.anchoredPosition3D = new Vector3(0, -ImageTool.UIScreen.y * 0.5f + _FixedNum * _DefaultItemH + (_ExitNum - _FixedNum) * _DefaultItemH * 0.5f + 40, 0);

            TopPos = new Vector2(0, TargetRect.anchoredPosition3D.y + TargetRect.sizeDelta.y * 0.5f);
            // The grid's top edge and this point, fixed rows plus DZ * 32 above the bottom bar,
            // are exposed as public values.
            BottomPos = new Vector2(0, TADB.anchoredPosition3D.y + TADB.sizeDelta.y * 0.5f + _FixedNum * _DefaultItemH + CurGrade.DZ * 32);
            // Grid points are ordered as CoordinateTool returns them; RandomTarget assigns item i
            // to point i.
            Props.TargetgridPoints = CoordinateTool.GetPoints(TargetRect, _AllNum, CurGrade.DZ, TA.localScale);
            // Vertical fit compares row height with half of BaseItem.ItemSize, horizontal fit
            // compares column width with the full size.
            scaley = TargetRect.rect.height / _AllNum / (BaseItem.ItemSize * 0.5f);
            scalex = TargetRect.rect.width / CurGrade.DZ / BaseItem.ItemSize;
            // The labels use the smaller factor so they keep their aspect ratio; the items get the
            // unequal x/y scale.
            scale = Mathf.Min(scalex, scaley);
            Props.TargetScale = new Vector3(scalex, scaley, 1);
            
            FixedNumMsg.Trans.localScale = new Vector3(scale, scale, 1);
            TargetNumMsg.Trans.localScale = new Vector3(scale, scale, 1);
            TA.gameObject.SetActive(true);
            CorrectSourcePos = TATop.anchoredPosition3D;
            // Target is 200 units straight above the handle's starting position.
            CorrectTargetPos = new Vector3(CorrectSourcePos.x, CorrectSourcePos.y + 200, 0);
        }
        catch (Exception ex)
        {
            Debug.LogError(ex.Message);
        }
    }

    /// <summary>
    /// Needs Props.TargetItem to hold at least percount items; reuses them, resetting sprite and
    /// colour left from a previous round.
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
                TmpTargetItem[i].Enable = true;
                TmpTargetItem[i].ShowMode = enum_ImageMode.Num;
                TmpTargetItem[i].BoxMode = enum_ImgCBoxMode.Normal;
                TmpTargetItem[i].Num.NumType = NumberType.IntPositive;
                TmpTargetItem[i].Trans.localScale = Props.TargetScale;
                TmpTargetItem[i].Trans.anchoredPosition3D = Props.TargetgridPoints[i]; 
                TmpTargetItem[i].BackGround.sprite = OneSprite;
                TmpTargetItem[i].BackGround.color = Color.white;
            }

            // Reorders the array with ImgCBoxSortDesc; DrawTarget and ShowTA index this sorted
            // order, not grid order.
            Array.Sort(TmpTargetItem, new ImgCBoxSortDesc());
        }
        catch (Exception ex)
        {
            Debug.LogError(ex.Message);
        }
    }

    /// <summary>
    /// drawcount is ignored; the counts come from InitPlace.
    /// </summary>
    public override void DrawTarget(int drawcount)
    {
        try
        {
            // Activates the first _ExitNum * DZ sorted items, of which the first _FixedNum * DZ
            // are coloured green.
            for (int i = 0; i < _ExitNum * CurGrade.DZ; i++)
            {
                if (i < _FixedNum * CurGrade.DZ)
                {
                    TmpTargetItem[i].BackGround.color = Color.green;
                }
                TmpTargetItem[i].gameObject.SetActive(true);
            }
        }
        catch (Exception ex)
        {
            Debug.LogError(ex.Message);
        }
    }

    public override ImgCBox GetSelectedResult()
    {
        try
        {
            return ResultNumMsg;
        }
        catch (Exception ex)
        {
            Debug.LogError(ex.Message);
            return null;
        }
    }

    public BaseItem GetTAMove()
    {
        try
        {
            // Yields the handle only while it is selected, otherwise null.
            if (TATopMove.SelectMode == enum_SelectMode.Select)
            {
                return TATopMove;
            }

            return null;
        }
        catch (Exception ex)
        {
            Debug.LogError(ex.Message);
            return null;
        }
    }

    public override void BeginDraw()
    {
        try
        {
            // Must run first: InitPlace reads ZDS, DZ and SF from the regenerated grade.
            CurGrade.MakeGrade();


            ResultNumMsg.SetCaption(CurGrade.ZDS.ToString());
            ResultNumMsg.SetValue(CurGrade.ZDS.ToString());
            MakeResult = 0;

            InitPlace();
            RandomTarget(_AllNum * CurGrade.DZ);
            DrawTarget(0);

            // Slides the result panel from its off-screen start down to just inside the top edge.
            ItemTool.AutoMove(ResultMove, new Vector3(ResultMsgRect.anchoredPosition3D.x, ImageTool.UIScreen.y * 0.5f - ResultMsgRect.sizeDelta.y * 0.5f), true, true, 0.1f, 1f);
        }
        catch (Exception ex)
        {
            Debug.LogError(ex.Message);
        }
    }

    public override void ExitDraw()
    {
        try
        {
            // Sends the whole assembly 2000 units up, out of view.
            ItemTool.AutoMove(TAMoveAuto, new Vector3(0, 2000, 0), true, true, 0.01f);
            // Labels fly apart left and right while growing to double size; ShowNum brings them
            // back.
            ItemTool.AutoMove(FixedNumMsg.MoveControl, new Vector3(-500, 0, 0), true, true, 0.1f);
            ItemTool.AutoMove(TargetNumMsg.MoveControl, new Vector3(500, 0, 0), true, true, 0.1f);

            ItemTool.AutoScale(FixedNumMsg.ScaleControl, FixedNumMsg.Trans.localScale, new Vector3(2, 2, 1), true, 0.1f);
            ItemTool.AutoScale(TargetNumMsg.ScaleControl, TargetNumMsg.Trans.localScale, new Vector3(2, 2, 1), true, 0.1f);
        }
        catch (Exception ex)
        {
            Debug.LogError(ex.Message);
        }
    }

    public void ShowNum()
    {
        try
        {
            ItemTool.AutoScale(FixedNumMsg.ScaleControl, FixedNumMsg.Trans.localScale, Vector3.one, true, 0.5f);
            ItemTool.AutoScale(TargetNumMsg.ScaleControl, TargetNumMsg.Trans.localScale, Vector3.one, true, 0.5f);

            ItemTool.AutoMove(FixedNumMsg.MoveControl, Vector3.zero, true, false, 0.1f);
            ItemTool.AutoMove(TargetNumMsg.MoveControl, Vector3.zero, true, false, 0.1f);


            NumAutoShow.gameObject.SetActive(true);
            // Counts the on-screen number up from 1 to ZDS.
            ItemTool.AutoShowNum(NumAutoShow, 1, CurGrade.ZDS, 1, true, 0.15f);
        }
        catch (Exception ex)
        {
            Debug.LogError(ex.Message);
        }

    }

    public void ShowResult()
    {
        try
        {
            NumAutoShow.gameObject.SetActive(false);
            // Moves the result panel back above the screen, past the position Init gave it.
            ItemTool.AutoMove(ResultMove, new Vector3(ResultMsgRect.anchoredPosition3D.x, ImageTool.UIScreen.y * 0.5f + 2 * ResultMsgRect.sizeDelta.y), true, true, 0.02f);
        }
        catch (Exception ex)
        {
            Debug.LogError(ex.Message);
        }

    }

    /// <summary>
    /// bResult is 1 on success and 0 if an exception was caught, in which case the returned
    /// position is zero.
    /// </summary>
    public Vector3 ShowTA(Vector2 taToppos, out int bResult)
    {
        try
        {
            bResult = 1;
            MakeResult = 0;
            int _count = TmpTargetItem.Length;
            for (int i = 0; i < _count; i++)
            {
                Vector3 _pos = TmpTargetItem[i].Trans.anchoredPosition3D;
                // Items more than DZ * 64 below the handle stay visible, matching the offset
                // InitPlace adds above the rows.
                if (_pos.y > taToppos.y - CurGrade.DZ * 64)
                {
                    TmpTargetItem[i].gameObject.SetActive(false);
                }
                else
                {

                    TmpTargetItem[i].gameObject.SetActive(true);
                    MakeResult++;
                }
            }

            // Integer division counts only whole rows: 7 items at DZ = 2 count as 3 rows.
            if (MakeResult / CurGrade.DZ > _FixedNum)
            {
                // Example: DZ = 2, _FixedNum = 3, MakeResult = 10 gives 5 rows, so the label is
                // centred 40 + 210 + 70 above screen bottom and reads 4.
                TargetNumMsg.Trans.anchoredPosition3D = new Vector3(0, -ImageTool.UIScreen.y * 0.5f + _FixedNum * _DefaultItemH + (MakeResult / CurGrade.DZ - _FixedNum) * _DefaultItemH * 0.5f + 40, 0);
                TargetNumMsg.SetCaption(((MakeResult / CurGrade.DZ - _FixedNum) * CurGrade.DZ).ToString());
                TargetNumMsg.SetValue(((MakeResult / CurGrade.DZ - _FixedNum) * CurGrade.DZ).ToString());
                TargetNumMsg.gameObject.SetActive(true);
                // Snaps the handle to the top of the whole rows counted, plus the DZ * 64 offset.
                _tmpPos = new Vector3(0, -ImageTool.UIScreen.y * 0.5f + (MakeResult / CurGrade.DZ) * _DefaultItemH + CurGrade.DZ * 64 + 40, 0);
            }
            else
            {
                TargetNumMsg.gameObject.SetActive(false);
                // With no rows above the fixed block, the handle snaps back to the top of the
                // fixed rows.
                _tmpPos = new Vector3(0, -ImageTool.UIScreen.y * 0.5f + _FixedNum * _DefaultItemH + CurGrade.DZ * 64 + 40, 0);
            }

            return _tmpPos;
        }
        catch (Exception ex)
        {
            Debug.LogError(ex.Message);
            bResult = 0;
            return Vector3.zero;
        }
    }
}
