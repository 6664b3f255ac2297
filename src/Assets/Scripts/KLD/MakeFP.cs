/*
 * Builds and animates one question on splitting items into groups. The achievement's AcJS string
 * picks how many boxes are shown, how big they are and where they sit. InitPlace computes grid
 * points inside those boxes and the result row, and stores them in Props. BeginDraw then runs
 * MakeGrade, InitPlace, RandomTarget, RandomTargetPos and DrawTarget in that order, each step
 * reading what the previous one wrote. DrawResult is called separately and builds a row of
 * consecutive candidate numbers around ZDS, recording where the correct one lands. Most methods
 * catch and log their own exceptions, so a failed step leaves later steps working on whatever the
 * fields already held.
 */
using UnityEngine;

/// <summary>
/// 分牌出题
/// </summary>
[System.Serializable]
public class MakeFP : MakeObjInGrid {

    //当前试题等级
    public FPGrade CurGrade;
    //题目盒子
    public RectTransform Box;
    //结果盒子
    public RectTransform ResultBox;
    //n等分盒子1
    public RectTransform Box1;
    //n等分盒子1出场旋转
    public RotationAuto Box1Rotation;
    /// <summary>
    /// ExitDraw uses this mover to slide Box1 up out of view; Box2Move and Box3Move do the same for
    /// their boxes.
    /// </summary>
    public MoveAuto Box1Move;
    //n等分盒子2
    public RectTransform Box2;
    //n等分盒子2出场旋转
    public RotationAuto Box2Rotation;
    public MoveAuto Box2Move;
    //n等分盒子3
    public RectTransform Box3;
    //n等分盒子3出场旋转
    public RotationAuto Box3Rotation;
    public MoveAuto Box3Move;

    //盒子1坐标
    private Vector3[] box1pos = null;
    //盒子2坐标
    private Vector3[] box2pos = null;
    //盒子3坐标
    private Vector3[] box3pos = null;
    //结果数据
    private int[] _ResultNum;
    // 实际缩放
    float scaley = 1f, scalex = 1f, scale = 1f;

    /// <summary>
    /// 创建试题
    /// </summary>
    /// <returns></returns>
    public override Grade GetCurGrade()
    {
        // Exposes the FPGrade through the base Grade type, so shared code can read the question
        // data.
        return this.CurGrade;
    }

    /// <summary>
    /// 出场景物块
    /// </summary>
    public override void InitPlace()
    {
        try
        {
            // All three boxes are hidden first so a layout that uses fewer boxes shows nothing
            // left from an earlier question; each case reactivates only the boxes it needs.
            Box1.gameObject.SetActive(false);
            Box2.gameObject.SetActive(false);
            Box3.gameObject.SetActive(false);
            // An AcJS value not listed falls to default, which sets no boxes and leaves
            // Props.TargetgridPoints as it was.
            switch (this.CurGrade.CurAch.AcJS)
            {
                case "5":
                case "6":
                    //盒子中皿
                    Box1.gameObject.SetActive(true);
                    Box1.sizeDelta = new Vector2(600f, 600f);
                    Box1.anchoredPosition3D = new Vector3(0, 100f, 0);
                    //计算目标位置
                    box1pos = CoordinateTool.GetPoints(Box1, 3, 2, Box.localScale);
                    Props.TargetgridPoints = box1pos;
                    break;
                case "10":
                    //盒子左皿
                    Box1.gameObject.SetActive(true);
                    Box1.sizeDelta = new Vector2(500f, 500f);
                    Box1.anchoredPosition3D = new Vector3(-350f, 100f, 0);
                    //盒子右皿
                    Box2.gameObject.SetActive(true);
                    Box2.sizeDelta = new Vector2(500f, 500f);
                    Box2.anchoredPosition3D = new Vector3(350f, 100f, 0);
                    //计算目标位置
                    box1pos = CoordinateTool.GetPoints(Box1, 3, 3, Box.localScale);
                    box2pos = CoordinateTool.GetPoints(Box2, 3, 3, Box.localScale);
                    //数据重新分配
                    box1pos = pos9to5(box1pos);
                    box2pos = pos9to5(box2pos);
                    //根据盒子数确定物块总数
                    Props.TargetgridPoints = new Vector3[10];
                    //复制坐标点
                    box1pos.CopyTo(Props.TargetgridPoints, 0);
                    box2pos.CopyTo(Props.TargetgridPoints, 5);
                    break;
                case "15":
                    //盒子左皿
                    Box1.gameObject.SetActive(true);
                    Box1.sizeDelta = new Vector2(400f, 600f);
                    Box1.anchoredPosition3D = new Vector3(-350f, 100f, 0);
                    //盒子右皿
                    Box2.gameObject.SetActive(true);
                    Box2.sizeDelta = new Vector2(400f, 400f);
                    Box2.anchoredPosition3D = new Vector3(350f, 100f, 0);
                    //计算目标位置
                    box1pos = CoordinateTool.GetPoints(Box1, 5, 2, Box.localScale);
                    box2pos = CoordinateTool.GetPoints(Box2, 3, 3, Box.localScale);
                    //数据重新分配
                    box2pos = pos9to5(box2pos);
                    //根据盒子数确定物块总数
                    Props.TargetgridPoints = new Vector3[15];
                    //复制坐标点
                    box1pos.CopyTo(Props.TargetgridPoints, 0);
                    box2pos.CopyTo(Props.TargetgridPoints, 10);
                    break;
                case "20":
                    //盒子左皿
                    Box1.gameObject.SetActive(true);
                    Box1.sizeDelta = new Vector2(400f, 600f);
                    Box1.anchoredPosition3D = new Vector3(-350, 100f, 0);
                    //盒子右皿
                    Box2.gameObject.SetActive(true);
                    Box2.sizeDelta = new Vector2(400f, 600f);
                    Box2.anchoredPosition3D = new Vector3(350f, 100f, 0);
                    //计算目标位置
                    box1pos = CoordinateTool.GetPoints(Box1, 5, 2, Box.localScale);
                    box2pos = CoordinateTool.GetPoints(Box2, 5, 2, Box.localScale);
                    //根据盒子数确定物块总数
                    Props.TargetgridPoints = new Vector3[20];
                    //复制坐标点
                    box1pos.CopyTo(Props.TargetgridPoints, 0);
                    box2pos.CopyTo(Props.TargetgridPoints, 10);
                    break;
                case "30":
                    //盒子左皿
                    Box1.gameObject.SetActive(true);
                    Box1.sizeDelta = new Vector2(400f, 600f);
                    Box1.anchoredPosition3D = new Vector3(-500, 100f, 0);
                    //盒子中皿
                    Box2.gameObject.SetActive(true);
                    Box2.sizeDelta = new Vector2(400f, 600f);
                    Box2.anchoredPosition3D = new Vector3(0, 100f, 0);
                    //盒子右皿
                    Box3.gameObject.SetActive(true);
                    Box3.sizeDelta = new Vector2(400f, 600f);
                    Box3.anchoredPosition3D = new Vector3(500f, 100f, 0);
                    //计算目标位置
                    box1pos = CoordinateTool.GetPoints(Box1, 5, 2, Box.localScale);
                    box2pos = CoordinateTool.GetPoints(Box2, 5, 2, Box.localScale);
                    box3pos = CoordinateTool.GetPoints(Box3, 5, 2, Box.localScale);
                    //根据盒子数确定物块总数
                    Props.TargetgridPoints = new Vector3[30];
                    //复制坐标点
                    box1pos.CopyTo(Props.TargetgridPoints, 0);
                    box2pos.CopyTo(Props.TargetgridPoints, 10);
                    box3pos.CopyTo(Props.TargetgridPoints, 20);
                    break;
                default:
                    break;
            }
            //实际缩放
            scaley = Box1.rect.height / Props.TargetGridRow / BaseItem.ItemSize;
            scalex = Box1.rect.width / Props.TargetGridCol / BaseItem.ItemSize;
            // Taking the smaller factor keeps items square and inside the cell in both directions.
            scale = Mathf.Min(scalex, scaley);
            Props.TargetScale = new Vector3(scale, scale, 1);
            //结果盒
            //计算结果一维数列
            scaley = ResultBox.rect.height / BaseItem.ItemSize;
            scalex = ResultBox.rect.width / CurGrade.DA / BaseItem.ItemSize;
            scale = Mathf.Min(scalex, scaley);
            Props.ResultScale = new Vector3(scale, scale, 1);
            Props.ResultCount = CurGrade.DA;
            // One row with DA columns, one point for each candidate answer.
            Props.ResultgridPoints = CoordinateTool.GetPoints(ResultBox, 1, CurGrade.DA, Box.localScale);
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
            // Takes the first percount controls from Props.TargetItem. If the pool holds fewer,
            // the index exception is caught and logged, and the remaining slots stay null.
            TmpTargetItem = new ImgCBox[percount];
            //设置实体格子数量属性
            for (int i = 0; i < percount; i++)
            {
                //赋值控件，放入格子
                TmpTargetItem[i] = Props.TargetItem[i];
                // Items are parented to ItemParent for now; DrawTarget later moves each one into
                // the box whose grid holds its point.
                TmpTargetItem[i].Trans.SetParent(ItemParent);
                TmpTargetItem[i].ItemCount = 1;
                // Targets are not draggable, while RandomResult enables the result items.
                TmpTargetItem[i].Enable = false;
                TmpTargetItem[i].ShowMode = enum_ImageMode.OnlyItem;
                TmpTargetItem[i].BoxMode = enum_ImgCBoxMode.Normal;
                SetTargetSprite(TmpTargetItem[i], CurGrade.WJ);
            }
        }
        catch (System.Exception ex)
        {
            Debug.LogError(ex.Message);
        }
    }

    /// <summary>
    /// 先随机结果，再根据结果随机目标
    /// </summary>
    public override void RandomTargetPos()
    {
        try
        {
            // Makes one point per target item (ZDS items). Earlier boxes are filled in order, and
            // only the last box gets random slots. For example, with "15" and ZDS 13, points 0 to
            // 9 are copied from Box1 and three distinct slots are drawn between 10 and 15 for
            // Box2. ZDS must be at least the count that is copied (5, 10 or 20), or Array.Copy
            // throws and the exception is logged.
            TmpTargetgridPoints = new Vector3[CurGrade.ZDS];
            int targetIndex = 0;
            int[] targetRandomPos = null;
            switch (CurGrade.CurAch.AcJS)
            {
                case "5":
                case "6":
                    targetIndex = 0;
                    targetRandomPos = DataTool.RandomArrar(CurGrade.ZDS, 0, 6, false);
                    break;
                case "10":
                    targetIndex = 5;
                    System.Array.Copy(Props.TargetgridPoints, 0, TmpTargetgridPoints, 0, 5);
                    targetRandomPos = DataTool.RandomArrar(CurGrade.ZDS - 5, 5, 10, false);
                    break;
                case "15":
                    targetIndex = 10;
                    System.Array.Copy(Props.TargetgridPoints, 0, TmpTargetgridPoints, 0, 10);
                    targetRandomPos = DataTool.RandomArrar(CurGrade.ZDS - 10, 10, 15, false);
                    break;
                case "20":
                    targetIndex = 10;
                    System.Array.Copy(Props.TargetgridPoints, 0, TmpTargetgridPoints, 0, 10);
                    targetRandomPos = DataTool.RandomArrar(CurGrade.ZDS - 10, 10, 20, false);
                    break;
                case "30":
                    targetIndex = 20;
                    System.Array.Copy(Props.TargetgridPoints, 0, TmpTargetgridPoints, 0, 20);
                    targetRandomPos = DataTool.RandomArrar(CurGrade.ZDS - 20, 20, 30, false);
                    break;
                default:
                    break;
            }
            // On an unlisted AcJS, targetRandomPos is still null here, so reading Length throws
            // and the exception is logged.
            for (int i = 0, iLen = targetRandomPos.Length; i < iLen; i++)
            {
                // The i-th drawn slot index fills the position just after the copied block.
                TmpTargetgridPoints[targetIndex + i] = Props.TargetgridPoints[targetRandomPos[i]];
            }
        }
        catch (System.Exception ex)
        {
            Debug.LogError(ex.Message);
        }
    }

    /// <summary>
    /// 生成实体绘制(目标)
    /// </summary>
    public override void DrawTarget(int drawcount)
    {
        try
        {
            for (int i = 0; i < drawcount; i++)
            {
                // Each item starts at zero scale at its slot and grows to Props.TargetScale
                // through the scale animation.
                TmpTargetItem[i].gameObject.SetActive(true);
                TmpTargetItem[i].Trans.localScale = Vector3.zero;
                TmpTargetItem[i].Trans.anchoredPosition3D = TmpTargetgridPoints[i];
                ItemTool.AutoScale(TmpTargetItem[i].ScaleControl, Vector3.zero, Props.TargetScale, true, 0.5f,  0f);

                // Reparenting after positioning makes the item follow its box when Turning rotates
                // it or ExitDraw moves it. The checks are separate ifs, so if a point matched more
                // than one box, the last match would win.
                if (box1pos != null && ItemTool.IsExistsPos(box1pos, TmpTargetgridPoints[i]))
                {
                    TmpTargetItem[i].Trans.SetParent(Box1);
                }
                if (box2pos != null && ItemTool.IsExistsPos(box2pos, TmpTargetgridPoints[i]))
                {
                    TmpTargetItem[i].Trans.SetParent(Box2);
                }
                if (box3pos != null && ItemTool.IsExistsPos(box3pos, TmpTargetgridPoints[i]))
                {
                    TmpTargetItem[i].Trans.SetParent(Box3);
                }
            }
        }
        catch (System.Exception ex)
        {
            Debug.LogError(ex.Message);
        }
    }

    /// <summary>
    /// 随机结果
    /// </summary>
    /// <param name="percont"></param>
    public override void RandomResult(int percont)
    {
        try
        {
            _ResultNum = new int[CurGrade.DA];
            // The candidates are DA consecutive numbers starting at ZDS minus DA/2 (integer
            // division), raised to at least 1. For example, ZDS 8 and DA 5 give 6 to 10, with the
            // answer third; ZDS 2 and DA 5 give 1 to 5.
            int minValue = (CurGrade.ZDS - CurGrade.DA / 2) > 0 ? (CurGrade.ZDS - CurGrade.DA / 2) : 1;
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
                // Numbers below 10 get a sprite from SetResultSprite using CurGrade.SZ; 10 and
                // above switch the item to plain positive-number display.
                if (_ResultNum[i] < 10)
                {
                    SetResultSprite(TmpResultItem[i], _ResultNum[i], CurGrade.SZ);
                }
                else
                {
                    TmpResultItem[i].Num.NumType = NumberType.IntPositive;
                    TmpResultItem[i].ShowMode = enum_ImageMode.Num;
                }
                // Caption and value both hold the number as a string; DrawResult compares
                // ItemValue with ZDS.ToString() to find the right answer.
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
            // Results are rebuilt on every call, so each DrawResult refills TmpResultItem before
            // RandomResultPos sets the TmpResultgridPoints used below.
            RandomResult(Props.ResultCount);
            RandomResultPos();
            //结果绘制
            for (int i = 0; i < Props.ResultCount; i++)
            {
                // The item whose value equals ZDS is the correct answer, and its slot becomes both
                // correct positions. If no item matches, those positions keep their earlier
                // values.
                if (TmpResultItem[i].ItemValue == CurGrade.ZDS.ToString())
                {
                    CorrectTargetPos = TmpResultgridPoints[i];
                    CorrectSourcePos = TmpResultgridPoints[i];
                }
                DrawItem(TmpResultItem[i], TmpResultgridPoints[i], Props.ResultScale);
            }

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
            // MakeGrade must come first so AcJS, ZDS and DA are current. InitPlace fills the
            // points that RandomTargetPos reads, and RandomTarget creates the items that
            // DrawTarget places.
            this.CurGrade.MakeGrade();
            InitPlace();
            RandomTarget(CurGrade.ZDS);
            RandomTargetPos();
            DrawTarget(CurGrade.ZDS);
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
            // Only active boxes are moved, 1000 units up from where they are; result items then
            // move 1000 units down. If DrawResult never ran, TmpResultItem is null and the loop
            // throws after the boxes have already started moving.
            if (Box1.gameObject.activeSelf)
            {
                ItemTool.AutoMove(this.Box1Move, new Vector3(Box1.anchoredPosition3D.x, Box1.anchoredPosition3D.y + 1000, 0), true, false, 0.05f, 0);
            }
            if (Box2.gameObject.activeSelf)
            {
                ItemTool.AutoMove(this.Box2Move, new Vector3(Box2.anchoredPosition3D.x, Box2.anchoredPosition3D.y + 1000, 0), true, false, 0.05f, 0);
            }
            if (Box3.gameObject.activeSelf)
            {
                ItemTool.AutoMove(this.Box3Move, new Vector3(Box3.anchoredPosition3D.x, Box3.anchoredPosition3D.y + 1000, 0), true, false, 0.05f, 0);
            }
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
    /// 翻转盒子
    /// </summary>
    /// <param name="front"></param>
    public void Turning(bool front)
    {
        try
        {
            if (Box1.gameObject.activeSelf)
            {
                // Each active box rotates to 90 degrees about Y and back to 0, which gives a flip.
                ItemTool.AutoRotation(this.Box1Rotation, Vector3.zero, new Vector3[] { new Vector3(0, 90, 0), new Vector3(0, 0, 0) }, true, 0.2f, 0);
            }
            if (Box2.gameObject.activeSelf)
            {
                ItemTool.AutoRotation(this.Box2Rotation, Vector3.zero, new Vector3[] { new Vector3(0, 90, 0), new Vector3(0, 0, 0) }, true, 0.2f, 0);
            }
            if (Box3.gameObject.activeSelf)
            {
                ItemTool.AutoRotation(this.Box3Rotation, Vector3.zero, new Vector3[] { new Vector3(0, 90, 0), new Vector3(0, 0, 0) }, true, 0.2f, 0);
            }
        }
        catch (System.Exception ex)
        {
            Debug.LogError(ex.Message);
        }
    }
    /// <summary>
    /// 显示或隐藏目标对象
    /// </summary>
    public void ShowTarget(bool show)
    {
        try
        {
            //设置实体格子数量属性
            for (int i = 0, iLen = TmpTargetItem.Length; i < iLen; i++)
            {
                // This needs RandomTarget to have run, or the null array throws and the exception
                // is logged.
                TmpTargetItem[i].gameObject.SetActive(show);
            }
        }
        catch (System.Exception ex)
        {
            Debug.LogError(ex.Message);
        }
    }
    /// <summary>
    /// 显示或隐藏结果对象
    /// </summary>
    public void ShowResult(bool show)
    {
        try
        {
            //设置实体格子数量属性
            for (int i = 0, iLen = TmpResultItem.Length; i < iLen; i++)
            {
                TmpResultItem[i].gameObject.SetActive(show);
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
        // Unlike the other methods there is no try/catch here, so a null TmpResultItem throws to
        // the caller.
        for (int i = 0, iLen = TmpResultItem.Length; i < iLen; i++)
        {
            TmpResultItem[i].Enable = enable;
        }
    }

    /// <summary>
    /// 9点法降维到5点法（强制降维）
    /// </summary>
    /// <param name="sourcepos"></param>
    /// <returns></returns>
    private Vector3[] pos9to5(Vector3[] sourcepos)
    {
        // Needs at least nine points and keeps indices 0, 2, 4, 6 and 8, in that order.
        Vector3[] pos = new Vector3[5];
        pos[0] = sourcepos[0];
        pos[1] = sourcepos[2];
        pos[2] = sourcepos[4];
        pos[3] = sourcepos[6];
        pos[4] = sourcepos[8];
        return pos;
    }
}
