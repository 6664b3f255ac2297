/*
 * Runs an addition and subtraction scene with a house. The house drops in from above the screen. A
 * single target item carries a count from the left entrance into the house door (AddNum) or from
 * the door out to the right exit (SubNum), while a row of consecutive numbers around Result is
 * offered as answers. BeginDraw runs MakeGrade, InitPlace, RandomTarget(1), RandomResult and
 * MoveHouse(0). DrawResult only places the already built result items, so RandomResult must run
 * before it. InitPlace derives every path point from ImageTool.UIScreen, and the animation methods
 * share those points.
 */
using UnityEngine;

/// <summary>
/// 卡路兴纹出题
/// </summary>
[System.Serializable]
public class MakeKLXW : MakeObjInGrid
{

    //当前试题等级
    public KLXWGrade CurGrade;
    //结果盒子
    public RectTransform ResultBox;
    //房子位置盒子
    public RectTransform HousePostion;
    //房子尺寸盒子
    public RectTransform HouseRect;
    //房子缩放自动
    public ScaleAuto HouseScale;
    //房子移动自动
    public MoveAuto HouseMove;

    //加数坐标数组
    private Vector3[] addpostion;
    //减数坐标数组
    private Vector3[] subpostion;
    //入口坐标
    private Vector3 enterPoint;
    //出口坐标
    private Vector3 exitPoint;
    //房子坐标
    private Vector3 housePoint;
    //门口坐标
    private Vector3 doorPoint;
    //结果数据
    private int[] _ResultNum;
    //结果值
    private int _Result;
    // 实际缩放
    float scaley = 1f, scalex = 1f, scale = 1f;

    /// <summary>
    /// 算式结果
    /// </summary>
    public int Result {
        // Recomputed on every read. Addition takes ZDS as the answer; Subtraction starts from ZDS
        // and takes off each SubNum, so ZDS 9 with SubNum {2,3} gives 4. Any other SF returns the
        // last stored value, which starts at 0.
        get { 
            switch (CurGrade.SF)
            {
                case enum_Calculation.Addition:
                    _Result = CurGrade.ZDS;
                    break;
                case enum_Calculation.Subtraction:
                    _Result = CurGrade.ZDS;
                    for (int i = 0, iLen = CurGrade.SubNum.Length; i < iLen; i++)
                    {
                        _Result = _Result - CurGrade.SubNum[i];
                    }
                    break;
                default:
                    break;
            }
            return _Result;
        }
    }

    /// <summary>
    /// 创建试题
    /// </summary>
    /// <returns></returns>
    public override Grade GetCurGrade()
    {
        return this.CurGrade;
    }

    /// <summary>
    /// 出场景物块
    /// </summary>
    public override void InitPlace()
    {
        try
        {
            //目标统一单缩放
            Props.TargetScale = Vector3.one;
            //结果盒
            //计算结果一维数列，自动缩放
            scaley = ResultBox.rect.height / BaseItem.ItemSize;
            // Same sizing as the answer row in group splitting: one item high, width split into DA
            // cells, using the smaller factor.
            scalex = ResultBox.rect.width / CurGrade.DA / BaseItem.ItemSize;
            scale = Mathf.Min(scalex, scaley);
            Props.ResultScale = new Vector3(scale, scale, 1);
            Props.ResultCount = CurGrade.DA;
            Props.ResultgridPoints = CoordinateTool.GetPoints(ResultBox, 1, CurGrade.DA, Vector2.one);
            //入口坐标
            enterPoint = new Vector3(-ImageTool.UIScreen.x * 3 / 4, -ImageTool.UIScreen.y / 4, 0);
            //出口坐标
            exitPoint = new Vector3(ImageTool.UIScreen.x * 3 / 4, -ImageTool.UIScreen.y / 4, 0);
            //房子坐标
            housePoint = new Vector3(0, ImageTool.UIScreen.y / 4, 0);
            //门口坐标
            doorPoint = housePoint + HousePostion.anchoredPosition3D;
            //加数终点
            addpostion = new Vector3[2];
            // The addition path has two waypoints: a point 3/20 of the screen width left of
            // centre, then the door. On a 1920 by 1080 screen the first is (-288, -270), and the
            // entrance is (-1440, -270).
            addpostion[0] = new Vector3(-ImageTool.UIScreen.x * 3 / 20, -ImageTool.UIScreen.y / 4, 0);
            // doorPoint adds HousePostion's anchored offset to housePoint, so moving HousePostion
            // in the house moves where items enter.
            addpostion[1] = doorPoint;
            //减数起点
            subpostion = new Vector3[2];
            // The subtraction path mirrors the addition path: 3/20 of the width right of centre,
            // then the exit point.
            subpostion[0] = new Vector3(ImageTool.UIScreen.x * 3 / 20, -ImageTool.UIScreen.y / 4, 0);
            subpostion[1] = exitPoint;
        }
        catch (System.Exception ex)
        {
            Debug.LogError(ex.Message);
        }
    }

    /// <summary>
    /// 随机结果(正确结果 + 补数 = 区间结果)
    /// </summary>
    /// <param name="percont"></param>
    public override void RandomResult(int percont)
    {
        try
        {
            _ResultNum = new int[CurGrade.DA];
            // Same consecutive-candidate scheme as group splitting, but centred on Result. For
            // example, Result 4 and DA 5 give 2 to 6.
            int minValue = (Result - CurGrade.DA / 2) > 0 ? (Result - CurGrade.DA / 2) : 1;
            //生成结果
            for (int i = 0; i < CurGrade.DA; i++)
            {
                _ResultNum[i] = minValue + i;
            }
            //设置实体格子数量属性
            TmpResultItem = new ImgCBox[CurGrade.DA];
            for (int i = 0; i < CurGrade.DA; i++)
            {
                //赋值控件，放入格子
                TmpResultItem[i] = Props.ResultItem[i];
                TmpResultItem[i].ItemCount = 1;
                TmpResultItem[i].Enable = true;
                if (_ResultNum[i] < 10)
                {
                    SetResultSprite(TmpResultItem[i], _ResultNum[i], CurGrade.SZ);
                }
                else
                {
                    TmpResultItem[i].Num.NumType = NumberType.IntPositive;
                    TmpResultItem[i].ShowMode = enum_ImageMode.Num;
                }
                TmpResultItem[i].SetCaption(_ResultNum[i].ToString());
                TmpResultItem[i].SetValue(_ResultNum[i].ToString());
            }
        }
        catch (System.Exception ex)
        {
            Debug.LogError(ex.Message);
        }
    }

    /// <summary>
    /// 生成实体绘制(结果)
    /// </summary>
    public override void DrawResult()
    {
        try
        {
            // RandomResult is not called here, so TmpResultItem must already exist from BeginDraw.
            // Items are shown at final scale with no grow animation.
            RandomResultPos();
            //结果绘制
            for (int i = 0, iLen = TmpResultItem.Length; i < iLen; i++)
            {
                // The item whose value matches the computed Result supplies both correct
                // positions.
                if (TmpResultItem[i].ItemValue == Result.ToString())
                {
                    CorrectTargetPos = TmpResultgridPoints[i];
                    CorrectSourcePos = TmpResultgridPoints[i];
                }
                TmpResultItem[i].Trans.anchoredPosition3D = TmpResultgridPoints[i];
                TmpResultItem[i].gameObject.SetActive(true);
                TmpResultItem[i].Trans.localScale = Props.ResultScale;
            }
        }
        catch (System.Exception ex)
        {
            Debug.LogError(ex.Message);
        }
    }

    /// <summary>
    /// 随机目标
    /// </summary>
    /// <param name="percount"></param>
    public override void RandomTarget(int percount)
    {
        try
        {
            // Only slot 0 is filled; one item is reused for every add and subtract step, so a
            // percount above 1 leaves the other slots null.
            TmpTargetItem = new ImgCBox[percount];
            TmpTargetItem[0] = Props.TargetItem[0];
            TmpTargetItem[0].ShowMode = enum_ImageMode.OnlyItem;
            TmpTargetItem[0].BoxMode = enum_ImgCBoxMode.Normal;
        }
        catch (System.Exception ex)
        {
            Debug.LogError(ex.Message);
        }
    }

    /// <summary>
    /// 开始绘图
    /// </summary>
    public override void BeginDraw()
    {
        try
        {
            this.CurGrade.MakeGrade();
            InitPlace();
            RandomTarget(1);
            RandomResult(0);
            MoveHouse(0);
        }
        catch (System.Exception ex)
        {
            Debug.LogError(ex.Message);
        }
    }

    /// <summary>
    /// 退出绘制
    /// </summary>
    public override void ExitDraw()
    {
        try
        {
            MoveHouse(1);
            for (int i = 0, iLen = TmpResultItem.Length; i < iLen; i++)
            {
                ItemTool.AutoMove(TmpResultItem[i].MoveControl, new Vector3(TmpResultItem[i].Trans.anchoredPosition3D.x, TmpResultItem[i].Trans.anchoredPosition3D.y - 1000, 0), true, false, 0.05f, 0);
            }
        }
        catch (System.Exception ex)
        {
            Debug.LogError(ex.Message);
        }
    }

    /// <summary>
    /// 加运算
    /// </summary>
    /// <param name="index"></param>
    public void AddNum(int index)
    {
        try
        {
            // An index past the end of AddNum returns quietly without animating.
            if (index >= CurGrade.AddNum.Length)
            {
                return;
            }
            //设置入出口
            TmpTargetItem[0].Trans.anchoredPosition3D = enterPoint;
            TmpTargetItem[0].Trans.localScale = Props.TargetScale;
            //加数数量
            TmpTargetItem[0].ItemCount = CurGrade.AddNum[index];
            SetTargetSprite(TmpTargetItem[0], CurGrade.WJ);
            //开始移动
            ItemTool.AutoMove(TmpTargetItem[0].MoveControl, addpostion, true, false, 0.025f, 0);
            ItemTool.AutoScale(TmpTargetItem[0].ScaleControl, Props.TargetScale, Vector3.zero, true, 0.025f, 1.5f);
            //房子震动
            ItemTool.AutoScale(HouseScale, Vector3.one, new Vector3[] { new Vector3(1.25f, 1.25f, 1.25f), Vector3.one }, true, 0.25f, 0.25f + 2f);
        }
        catch (System.Exception ex)
        {
            Debug.LogError(ex.Message);
        }

    }

    /// <summary>
    /// 减运算
    /// </summary>
    /// <param name="index"></param>
    public void SubNum(int index)
    {
        try
        {
            if (index >= CurGrade.SubNum.Length)
            {
                return;
            }
            //设置入出口
            TmpTargetItem[0].Trans.anchoredPosition3D = doorPoint;
            //减数数量
            TmpTargetItem[0].ItemCount = CurGrade.SubNum[index];
            // The item starts tiny at the door and grows to full size while it travels to the
            // exit, which makes it look as if it leaves the house.
            TmpTargetItem[0].Trans.localScale = new Vector3(0.1f, 0.1f, 0.1f);
            SetTargetSprite(TmpTargetItem[0], CurGrade.WJ);
            //开始移动
            ItemTool.AutoMove(TmpTargetItem[0].MoveControl, subpostion, true, false, 0.025f, 0);
            ItemTool.AutoScale(TmpTargetItem[0].ScaleControl, Vector3.zero, Vector3.one, true, 0.025f, 0);
            //房子震动
            ItemTool.AutoScale(HouseScale, Vector3.one, new Vector3[] { new Vector3(1.25f, 1.25f, 1.25f), Vector3.one }, true, 0.25f, 0);
        }
        catch (System.Exception ex)
        {
            Debug.LogError(ex.Message);
        }

    }

    /// <summary>
    /// 房子震动
    /// </summary>
    public void ScaleHouse()
    {
        try
        {
            // A squash to 0.75, a stretch to 1.25, then back to normal size.
            ItemTool.AutoScale(HouseScale, Vector3.one, new Vector3[] { new Vector3(0.75f, 0.75f, 0.75f), new Vector3(1.25f, 1.25f, 1.25f), Vector3.one }, true, 0.1f, 0);
        }
        catch (System.Exception ex)
        {
            Debug.LogError(ex.Message);
        }
    }

    /// <summary>
    /// 房子移动
    /// </summary>
    /// <param name="n">0:入场  1：退场</param>
    public void MoveHouse(int n)
    {
        try
        {
            if (n == 0)
            {
                // Before entering, the house is placed just above the top edge (half the screen
                // height plus half its own height) and then moved to housePoint. For example, a
                // screen 1080 high and a house 400 high give y 740. Leaving moves it back to that
                // same point.
                HouseRect.anchoredPosition3D = new Vector3(0, ImageTool.UIScreen.y * 0.5f + HouseRect.sizeDelta.y * 0.5f, 0);
                ItemTool.AutoMove(HouseMove, housePoint, true, true, 0.1f, 0);
            }
            else
            {
                ItemTool.AutoMove(HouseMove, new Vector3[] { new Vector3(0, ImageTool.UIScreen.y * 0.5f + HouseRect.sizeDelta.y * 0.5f) }, true, true, 0.1f, 0);
            }
        }
        catch (System.Exception ex)
        {
            Debug.LogError(ex.Message);
        }
    }

    /// <summary>
    /// 设置可拖拽状态
    /// </summary>
    public void SetState(bool enable)
    {
        // No try/catch here, so calling this before RandomResult throws to the caller.
        for (int i = 0, iLen = TmpResultItem.Length; i < iLen; i++)
        {
            TmpResultItem[i].Enable = enable;
        }
    }
}
