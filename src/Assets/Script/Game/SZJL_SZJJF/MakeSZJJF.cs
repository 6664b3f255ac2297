/*
 * Sets up one addition or subtraction round. BeginDraw picks two operands into _SZ. InitPlace
 * sizes a single row of CurGrade.DA answer slots and picks the operator sprite. DrawResult then
 * fills the slots with consecutive candidate numbers, one of which is Result. Slot positions are
 * shuffled separately from values, and CorrectSourcePos records where the correct candidate lands,
 * while CorrectTargetPos is fixed in Init. Dragged answers are tagged "1" when dropped into
 * ResultNumBox and "0" when returned to a free slot, and GetSelectedResult reads that tag back.
 * Init must run before BeginDraw because the subtraction branch writes into the _SZ array that
 * Init allocates.
 */
using System;
using UnityEngine;

[Serializable]
public class MakeSZJJF : MakeObjInGrid
{
    public SZJJFGrade CurGrade;
    public RectTransform CalBoxRect;
    public MoveAuto CalBoxMove;
    public RectTransform ResultRect;
    public UnityEngine.UI.Image CalTag;
    public Sprite[] CalSprite;
    public ImgCBox Num1Box;
    public ImgCBox Num2Box;
    public ItemTrigger ResultNumBox;

    /// <summary>
    /// Candidate answer values, filled by RandomResult in ascending order.
    /// </summary>
    private int[] _ResultNum;//结果数选择 
    private int[] _SZ;//加减数
    /// <summary>
    /// Grid point index given to each answer slot, taken from DataTool.RandomArrar in
    /// RandomResultPos.
    /// </summary>
    private int[] _PointArr;

    /// <summary>
    /// Fit factors computed in InitPlace; scale is the smaller of scalex and scaley.
    /// </summary>
    float scaley = 1;
    float scalex = 1;
    float scale = 1;
    /// <summary>
    /// Computed from the current operands each time it is read, so it only has meaning after
    /// BeginDraw has filled _SZ. Any operation other than Addition is treated as subtraction.
    /// </summary>
    public int Result
    {
        get
        {
            if (CurGrade.SF == enum_Calculation.Addition)
            {
                return _SZ[0] + _SZ[1];
            }
            else
            {
                return _SZ[0] - _SZ[1];
            }

        }
    }
    //获取当前段位
    public override Grade GetCurGrade()
    {
        return CurGrade;
    }

    /// <summary>
    /// 初始化
    /// </summary>
    public void Init()
    {
        try
        {
            CorrectTargetPos = new Vector3(512, 50, 0);
            Num1Box.ShowMode = enum_ImageMode.Num;
            Num2Box.ShowMode = enum_ImageMode.Num;
            _SZ = new int[2];
        }
        catch (Exception ex)
        {
            Debug.LogError(ex.Message);
        }
    }
    //初始化位置
    public override void InitPlace()
    {
        try
        {
            Props.ResultgridPoints = CoordinateTool.GetPoints(ResultRect, 1, CurGrade.DA, CalBoxRect.localScale);
            // scaley fits one item to the row height and scalex fits it to one of DA equal shares
            // of the width; taking the smaller keeps items inside both. Example: an 800x150 rect
            // with DA 4 and ItemSize 100 gives scalex 2, scaley 1.5, scale 1.5.
            scaley = ResultRect.rect.height / BaseItem.ItemSize;
            scalex = ResultRect.rect.width / CurGrade.DA / BaseItem.ItemSize;
            scale = Mathf.Min(scalex, scaley);
            Props.ResultScale = new Vector3(scale, scale, 1);
            Props.ResultCount = CurGrade.DA;
            //也可以设置答案的大小
            if (CurGrade.SF == enum_Calculation.Addition)
            {
                CalTag.sprite = CalSprite[0];
            }
            else
            {
                CalTag.sprite = CalSprite[1];
            }
            // Parks the calculation box just past the left screen edge. ShowCalBox(false) sends it
            // to the mirrored spot past the right edge, and ShowCalBox(true) sends it to the
            // centre. Example: screen width 1024 and box width 400 give x = -712.
            CalBoxRect.anchoredPosition3D = new Vector3(-(ImageTool.UIScreen.x + CalBoxRect.sizeDelta.x) * 0.5f, 0, 0);

        }
        catch (Exception ex)
        {
            Debug.LogError(ex.Message);
        }
    }

    /// <summary>
    /// Reads TmpResultItem, so it only works after RandomResult has built that array.
    /// </summary>
    public void SetState(bool enable)
    {
        for (int i = 0, max = TmpResultItem.Length; i < max; i++)
        {
            TmpResultItem[i].Enable = enable;
        }
    }
    public override void RandomResultPos()
    {
        try
        {
            // Slot i gets grid point _PointArr[i], so item positions are decoupled from the
            // ascending value order.
            _PointArr = DataTool.RandomArrar(CurGrade.DA, 0, CurGrade.DA, false);
            TmpResultgridPoints = new Vector3[CurGrade.DA];
            for (int i = 0; i < CurGrade.DA; i++)
            {
                TmpResultgridPoints[i] = Props.ResultgridPoints[_PointArr[i]];
            }
        }
        catch (Exception ex) { Debug.LogError(ex.Message); }
    }
    /// <summary>
    /// 随机结果
    /// </summary>
    public override void RandomResult(int percont)
    {
        try
        {
            _ResultNum = new int[CurGrade.DA];
            // Centres a window of DA consecutive values on Result, clamped to begin at 1. Example:
            // Result 7 with DA 4 gives start 5 and values 5 to 8; Result 1 with DA 4 gives start 1
            // and values 1 to 4, which still contain Result.
            int start = Result - CurGrade.DA / 2 > 0 ? Result - CurGrade.DA / 2 : 1;
            for (int i = 0; i < CurGrade.DA; i++)
            {
                _ResultNum[i] = start + i;
            }
            //保存显示item引用、
            TmpResultItem = new ImgCBox[CurGrade.DA];
            for (int i = 0; i < CurGrade.DA; i++)
            {
                TmpResultItem[i] = Props.ResultItem[i];
                TmpResultItem[i].ItemCount = 1;
                TmpResultItem[i].Enable = true;
                TmpResultItem[i].MyTag = "0";
                TmpResultItem[i].Num.NumType = NumberType.IntPositive;
                TmpResultItem[i].ShowMode = enum_ImageMode.NumAndItem;
                TmpResultItem[i].SetCaption(_ResultNum[i].ToString());
                TmpResultItem[i].SetValue(_ResultNum[i].ToString());
                //设置答案样式
                SetTargetSprite(TmpResultItem[i], CurGrade.WJ);
            }
        }
        catch (Exception ex)
        {
            Debug.LogError(ex.Message);
        }
    }
    /// <summary>
    /// 答案布局,计算所有答案
    /// </summary>
    public override void DrawResult()
    {
        try
        {
            RandomResultPos();
            RandomResult(CurGrade.DA);//结果个数不变
            for (int i = 0; i < CurGrade.DA; i++)
            {

                // Matches by string value, so the correct grid point is the one given to the item
                // holding Result's text.
                if (TmpResultItem[i].ItemValue == Result.ToString())
                {
                    CorrectSourcePos = TmpResultgridPoints[i];
                }
                DrawItem(TmpResultItem[i], TmpResultgridPoints[i], Props.ResultScale);
            }
        }
        catch (Exception ex)
        {
            Debug.LogError(ex.Message);
        }
    }
    /// <summary>
    /// 退出布局,收回答案
    /// </summary>
    public override void ExitDraw()
    {
        try
        {
            ShowCalBox(false);
        }
        catch (Exception ex)
        {
            Debug.LogError(ex.Message);
        }
    }
    /// <summary>
    /// 开始生成
    /// </summary>
    public override void BeginDraw()
    {
        try
        {
            // MakeGrade runs first because ZDS, SF and DA, read below, come from the grade.
            CurGrade.MakeGrade();//设定当前视图高难度
            ResultNumBox.ClearItem();
            // Addition splits ZDS into the two operands. Subtraction uses ZDS as the first operand
            // and a subtrahend from DataTool.Random(1, ZDS, false).
            if (CurGrade.SF == enum_Calculation.Addition)
            {
                DataTool.SplitNum(CurGrade.ZDS, CurGrade.SF, false, out _SZ);
            }
            else
            {
                _SZ[0] = CurGrade.ZDS;
                _SZ[1] = DataTool.Random(1, CurGrade.ZDS, false);
            }
            //重置初始位置

            InitPlace();
            DrawResult();
            Num1Box.SetCaption(_SZ[0].ToString());
            Num2Box.SetCaption(_SZ[1].ToString());
        }
        catch (Exception ex)
        {
            Debug.LogError(ex.Message);
        }
    }
    /// <summary>
    /// 获取选中的答案
    /// </summary>
    /// <returns></returns>
    public override ImgCBox GetSelectedResult()
    {
        try
        {
            // Returns the first item tagged "1" by ChangeResult, or null when none is in the
            // answer box.
            for (int i = 0, max = TmpResultItem.Length; i < max; i++)
            {
                if (TmpResultItem[i].MyTag.ToString() == "1")
                {
                    return TmpResultItem[i];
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
    /// 获取选中的目标
    /// </summary>
    /// <returns></returns>
    public override ImgCBox GetSelectedTarget()
    {
        try
        {
            // Unlike GetSelectedResult, this checks SelectMode rather than the placement tag.
            for (int i = 0, max = TmpResultItem.Length; i < max; i++)
            {
                if (TmpResultItem[i].SelectMode == enum_SelectMode.Select)
                {
                    return TmpResultItem[i];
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
    /// 根据所选择答案,所占坐标，改变答案数量和状态
    /// </summary>
    /// <param name="item"></param>
    /// <param name="movetype"></param>
    public Vector3 ChangeResult(ImgCBox item, out int movetype)
    {
        movetype = 0;
        try
        {

            if (ResultNumBox.CurMode == enum_SelectMode.Enter)
            {
                // Accepts the drop only when the box holds at most one item and its trigger object
                // is this item, then gives the item the box's scale and position.
                if (ResultNumBox.GetCount() <= 1 && ResultNumBox.TriggerObj == item.gameObject)
                {
                    movetype = 1;
                    item.MyTag = "1";
                    item.Trans.localScale = ResultNumBox.GetTrans().localScale;//箱子大小决定位置
                    return ResultNumBox.GetTrans().anchoredPosition3D;
                }
            }
            else if (ResultNumBox.CurMode == enum_SelectMode.Exit)
            {
                // On exit, takes the first answer slot where ExistsInPoint finds no item, restores
                // the row scale and tags the item "0".
                for (int j = 0, max = TmpResultgridPoints.Length; j < max; j++)
                {
                    if (ItemTool.ExistsInPoint(TmpResultItem, TmpResultgridPoints[j], Props.ResultScale) <= 0)
                    {
                        movetype = 1;
                        item.MyTag = "0";
                        item.Trans.localScale = Props.ResultScale;
                        return TmpResultgridPoints[j];
                    }
                }
            }
            return Vector3.zero;
        }
        catch (Exception ex)
        {
            Debug.LogError(ex.Message);
            return Vector3.zero;
        }
    }
    /// <summary>
    /// Both directions use ItemTool.AutoMove with the same 0.1 value; enter=false slides the box
    /// off to the right.
    /// </summary>
    public void ShowCalBox(bool enter)
    {
        try
        {
            if (enter)
            {
                ItemTool.AutoMove(CalBoxMove, Vector3.zero, true, true, 0.1f, 0);
            }
            else
            {
                ItemTool.AutoMove(CalBoxMove, new Vector3((ImageTool.UIScreen.x + CalBoxRect.sizeDelta.x) * 0.5f, 0, 0), true, true, 0.1f, 0);
            }
        }
        catch (Exception ex)
        {
            Debug.LogError(ex.Message);
        }
    }
}
