/*
 * Runs one round of a ball-counting exercise. BeginDraw builds the round: it fixes the grade, lays
 * out the bowl and boxes, lends pooled result balls from Props for the result pile, and lends
 * target slots and picks how many 1 and 10 balls the basket starts with. DrawTarget spawns those
 * starting balls. ChangeTarget is called as a ball enters or leaves a basket trigger: it tags or
 * untags the ball, keeps the piles stocked, and tilts the bowl through SetQQBRotation. The tilt
 * compares the tagged total from GetSelectedResult with CurGrade.ZDS. The methods share the
 * counters and scratch fields below, so the order of calls matters.
 */
using UnityEngine;
using System;

[Serializable]
//签签碗
public class MakeQQB: MakeObjInGrid
{
    //性质
    public QQBGrade CurGrade;
    //游戏体
    public RectTransform GameItem;
    //动画
    public ScaleAuto QQBScale, TargetScale;
    /// <summary>
    /// SetQQBRotation reads the current z angle from QQB1 and hands the old and new angles to this
    /// animator.
    /// </summary>
    public RotationAuto QQBRotation;
    //签签碗
    public RectTransform QQB, QQB1, QQB2;
    //盒子
    public RectTransform Box1, Box2, Box3, Box4, TargetBox;
    /// <summary>
    /// The select mode on these items and the object held by the triggers on the next line let
    /// InOutbaseket tell whether a given ball just entered or left the tens (Box3) or ones (Box4)
    /// basket.
    /// </summary>
    public BaseItem Box3Item, Box4Item;
    public ItemTrigger Box3Triger, Box4Triger;

    public ImgCBox ResultBox;//结果计算框
    public RectTransform TargetOne, TargetTen;

    public Sprite OneBallSprite, TenBallSprite;//元素
    public int ResultNum, TargetNum;//结果、目标元素数量

    #region local
    /// <summary>
    /// RandomResult sets these for the result pile, then RandomTarget overwrites them, so
    /// DrawTarget sees the RandomTarget values.
    /// </summary>
    int OneBall, TenBall;
    /// <summary>
    /// Face value of each ten-type result ball; RandomResult sets it only when ZDS is above 10.
    /// </summary>
    int maxValue;
    /// <summary>
    /// Scratch values reused between calls; AddNewTarget picks the slot into tmpItem and the spawn
    /// point into tmpPos.
    /// </summary>
    Vector3 tmpPos;
    Vector2 tmpScale;
    Sprite tmpSprite;
    ImgCBox tmpItem;

    /// <summary>
    /// Ones and tens balls spawned by AddNewTarget; each is capped at 10 there and lowered, never
    /// below zero, by RemoveTarget.
    /// </summary>
    int targetOneNum, targetTenNum;
    int targetValue;

    float scaley = 1f, scalex = 1f, scale = 1f;
    #endregion

    /// <summary>
    /// Lays out the screen for CurGrade.ZHK and computes Props.TargetScale and Props.ResultScale,
    /// which later spawns use.
    /// </summary>
    public override void InitPlace()
    {
        try
        {
            // Everything is hidden first so only the boxes of the current layout reappear; a ZHK
            // other than 1, 101 or 110 leaves all hidden and CorrectSourcePos/CorrectTargetPos
            // unchanged.
            Box1.gameObject.SetActive(false);
            Box2.gameObject.SetActive(false);
            Box3.gameObject.SetActive(false);
            Box4.gameObject.SetActive(false);
            TargetOne.gameObject.SetActive(false);
            TargetTen.gameObject.SetActive(false);

            QQB.anchoredPosition3D = Vector3.zero;
            TargetBox.anchoredPosition3D = Vector3.zero;
            QQB1.eulerAngles = Vector3.zero;

            // Reactivates the bowl and target box and grows them from zero, undoing the shrink
            // done by ExitDraw.
            showQQB(true);

            //目标框位置（不随QQB运动）、设置正确的结果框和目标框
            if (CurGrade.ZHK == 1)
            {
                Box2.gameObject.SetActive(true);
                Box4.gameObject.SetActive(true);
                TargetOne.gameObject.SetActive(true);

                Box2.anchoredPosition3D = new Vector3(-512, 200, 0);
                Box4.anchoredPosition3D = new Vector3(512, 200, 0);
                TargetOne.anchoredPosition3D = new Vector3(0, -400, 0);
                // Boxes unused by this layout are also parked at (-999, -999).
                Box1.anchoredPosition3D = new Vector3(-999, -999, 0);
                Box3.anchoredPosition3D = new Vector3(-999, -999, 0);
                // Ones-only layout: the correct move runs from the ones pile to the ones basket
                // Box4.
                CorrectSourcePos = TargetOne.anchoredPosition3D;
                CorrectTargetPos = Box4.anchoredPosition3D;
            }
            else if (CurGrade.ZHK == 101)
            {
                Box1.gameObject.SetActive(true);
                Box2.gameObject.SetActive(true);
                Box3.gameObject.SetActive(true);
                Box4.gameObject.SetActive(true);
                TargetOne.gameObject.SetActive(true);
                TargetTen.gameObject.SetActive(true);

                Box1.anchoredPosition3D = new Vector3(-512, 200, 0);
                Box2.anchoredPosition3D = new Vector3(-256, 200, 0);
                Box3.anchoredPosition3D = new Vector3(256, 200, 0);
                Box4.anchoredPosition3D = new Vector3(512, 200, 0);
                TargetOne.anchoredPosition3D = new Vector3(-400, -400, 0);
                TargetTen.anchoredPosition3D = new Vector3(400, -400, 0);
                CorrectSourcePos = TargetOne.anchoredPosition3D;
                CorrectTargetPos = Box4.anchoredPosition3D;
            }
            else if (CurGrade.ZHK == 110)
            {
                Box1.gameObject.SetActive(true);
                Box3.gameObject.SetActive(true);
                TargetTen.gameObject.SetActive(true);

                Box1.anchoredPosition3D = new Vector3(-512, 200, 0);
                Box3.anchoredPosition3D = new Vector3(512, 200, 0);
                TargetTen.anchoredPosition3D = new Vector3(0, -400, 0);

                Box2.anchoredPosition3D = new Vector3(-999, -999, 0);
                Box4.anchoredPosition3D = new Vector3(-999, -999, 0);
                // Tens-only layout: the correct move runs from the tens pile to the tens basket
                // Box3.
                CorrectSourcePos = TargetTen.anchoredPosition3D;
                CorrectTargetPos = Box3.anchoredPosition3D;
            }

            // Fits a TargetGridRow by TargetGridCol grid into TargetOne. For example, a rect 500
            // high and 400 wide with 5 rows, 5 columns and ItemSize 100 gives 1.0 and 0.8; the
            // smaller wins, and a GameItem x scale of 0.5 makes 0.4. TargetOne's rect is used even
            // in the tens-only layout.
            scaley = TargetOne.rect.height / Props.TargetGridRow / BaseItem.ItemSize;
            scalex = TargetOne.rect.width / Props.TargetGridCol / BaseItem.ItemSize;
            scale = Mathf.Min(scalex, scaley);
            scale *= GameItem.localScale.x;
            Props.TargetScale = new Vector3(scale, scale, 1);

            // Result balls are sized to fit a grid 5 rows high and 2 columns wide inside Box1.
            scaley = (Box1.rect.height) / 5f / BaseItem.ItemSize;
            scalex = (Box1.rect.width) / 2f / BaseItem.ItemSize;
            scale = Mathf.Min(scalex, scaley);
            scale *= GameItem.localScale.x;
            Props.ResultScale = new Vector3(scale, scale, 1);
        }
        catch (Exception ex)
        {
            Debug.LogError(ex.Message);
        }
    }

    public override Grade GetCurGrade()
    {
        return CurGrade;
    }
    
    /// <summary>
    /// Lends target slots from Props.TargetItem and chooses how many 1 and 10 balls DrawTarget will
    /// place in the baskets.
    /// </summary>
    public override void RandomTarget(int percount)
    {
        try {
            // BeginDraw passes ZDS here, so targets above 10 get 20 slots; Props.TargetItem must
            // hold at least that many.
            if (percount > 10) {
                TmpTargetItem = new ImgCBox[20];
            } else {
                TmpTargetItem = new ImgCBox[10];
            }
            for (int i = 0, count = TmpTargetItem.Length; i < count; i++) {
                TmpTargetItem[i] = Props.TargetItem[i];
                TmpTargetItem[i].Trans.SetParent(ItemParent);
                TmpTargetItem[i].Enable = true;
                TmpTargetItem[i].ShowMode = enum_ImageMode.Num;
                TmpTargetItem[i].BoxMode = enum_ImgCBoxMode.Normal;
                TmpTargetItem[i].Num.NumType = NumberType.IntPositive;
            }

            switch (CurGrade.SF) {
                case enum_Calculation.Count:
                    OneBall = 0;
                    TenBall = 0;
                    break;
                case enum_Calculation.Addition:
                    if (CurGrade.ZDS <= 10) {
                        OneBall = DataTool.Random(1, CurGrade.ZDS, false);
                        TenBall = 0;
                    } else {
                        // Above 10 each digit is drawn separately, and a digit of 0 or 1 gives no
                        // balls. For ZDS 35, the ones count comes from Random(1, 5) and the tens
                        // count from Random(1, 3).
                        OneBall = CurGrade.ZDS % 10 > 1 ? DataTool.Random(1, CurGrade.ZDS % 10, false) : 0;
                        TenBall = CurGrade.ZDS / 10 > 1 ? DataTool.Random(1, CurGrade.ZDS / 10, false) : 0;
                    }
                    break;
                case enum_Calculation.Subtraction:
                    if (CurGrade.ZDS <= 10) {
                        // Subtraction starts the basket with a count drawn between ZDS (or its
                        // digit) and 10, so balls must be taken out.
                        OneBall = DataTool.Random(CurGrade.ZDS, 10, true);
                        TenBall = 0;
                    } else {
                        OneBall = DataTool.Random(CurGrade.ZDS % 10, 10, true);
                        TenBall = DataTool.Random(CurGrade.ZDS / 10, 10, true);
                    }
                    break;
            }
            // TargetNum counts balls, not their value.
            TargetNum = OneBall + TenBall;
        }
        catch (Exception ex) {
            Debug.LogError(ex.Message);
        }
    }

    /// <summary>
    /// The first OneBall calls spawn 1 balls, later calls spawn 10 balls. inResult true puts them
    /// straight into the baskets already tagged, so they count in GetSelectedResult.
    /// </summary>
    public override void DrawTarget(int drawcount)
    {
        try {
            if (drawcount < OneBall) {
                AddNewTarget("1", true);
            } else {
                AddNewTarget("10", true);
            }
        }
        catch (Exception ex) {
            Debug.LogError(ex.Message);
        }
    }

    /// <summary>
    /// Builds the result pile from ZDS, using 1 balls for the ones digit and ten-type balls for the
    /// rest.
    /// </summary>
    public override void RandomResult(int percont) {
        try {
            OneBall = 0;
            TenBall = 0;
            
            // ZDS 7 gives seven 1 balls. ZDS 37 gives seven 1 balls and three balls worth 10. ZDS
            // 73 gives three 1 balls and one ball worth 70.
            if (CurGrade.ZDS <= 10) {
                OneBall = CurGrade.ZDS;
            } else if (CurGrade.ZDS > 10 && CurGrade.ZDS <= 50) {
                OneBall = CurGrade.ZDS % 10;
                TenBall = CurGrade.ZDS / 10;
                maxValue = 10;
            } else if (CurGrade.ZDS > 50) {
                OneBall = CurGrade.ZDS % 10;
                TenBall = 1;
                maxValue = (CurGrade.ZDS / 10) * 10;
            }
            // Borrows the first OneBall+TenBall pooled result items; they are marked Enable =
            // false.
            TmpResultItem = new ImgCBox[OneBall + TenBall];
            ResultNum = OneBall + TenBall;
            for (int i = 0, count = TmpResultItem.Length; i < count; i++) {
                TmpResultItem[i] = Props.ResultItem[i];
                TmpResultItem[i].Trans.SetParent(ItemParent);
                TmpResultItem[i].Enable = false;
                TmpResultItem[i].ShowMode = enum_ImageMode.Num;
                TmpResultItem[i].BoxMode = enum_ImgCBoxMode.Normal;
                TmpResultItem[i].Num.NumType = NumberType.IntPositive;
                TmpResultItem[i].Trans.localScale = Props.ResultScale;
                // Indices from OneBall upward are the ten-type balls, placed above Box1; lower
                // ones go above Box2.
                if (i >= OneBall) {
                    tmpPos = Box1.anchoredPosition3D + QQB1.anchoredPosition3D;
                    tmpPos.x *= GameItem.localScale.x;
                    tmpPos.y *= GameItem.localScale.y;
                    TmpResultItem[i].BackGround.sprite = TenBallSprite;
                    TmpResultItem[i].SetValue(maxValue.ToString());
                    TmpResultItem[i].SetCaption(maxValue.ToString());
                    // maxValue exceeds 10 only when ZDS is above 50, so that single large ball is
                    // drawn at double size.
                    if (maxValue > 10) {
                        TmpResultItem[i].Trans.localScale = Props.ResultScale * 2f;
                    }
                    // Box and bowl offsets are scaled by GameItem, then jittered up to 20 sideways
                    // and raised 50.
                    TmpResultItem[i].Trans.anchoredPosition3D =
                        tmpPos
                        + new Vector3(DataTool.Random(-20, 20, true), 50, 0);
                } else {
                    tmpPos = Box2.anchoredPosition3D + QQB1.anchoredPosition3D;
                    tmpPos.x *= GameItem.localScale.x;
                    tmpPos.y *= GameItem.localScale.y;
                    TmpResultItem[i].BackGround.sprite = OneBallSprite;
                    TmpResultItem[i].SetValue("1");
                    TmpResultItem[i].SetCaption("1");
                    TmpResultItem[i].Trans.anchoredPosition3D =
                        tmpPos
                        + new Vector3(DataTool.Random(-20, 20, true), 50, 0);
                }
            }
        }
        catch (Exception ex)
        {
            Debug.LogError(ex.Message);
        }
    }

    /// <summary>
    /// Shows the result ball at index ResultNum and gives it a 2D body at its current scale.
    /// </summary>
    public override void DrawResult() {
        try
        {
            TmpResultItem[ResultNum].gameObject.SetActive(true);
            ItemTool.SetItemBody2D(TmpResultItem[ResultNum], true, TmpResultItem[ResultNum].Trans.localScale);
        }
        catch (Exception ex)
        {
            Debug.LogError(ex.Message);
        }
    }

    /// <summary>
    /// 请求初始
    /// </summary>
    public override void BeginDraw()
    {
        try {
            // Counters are zeroed before anything spawns, because AddNewTarget checks them against
            // the cap of 10.
            ResultNum = 0;
            TargetNum = 0;
            targetOneNum = 0;
            targetTenNum = 0;
            // MakeGrade comes first because InitPlace reads ZHK and RandomResult reads ZDS.
            // InitPlace must precede RandomResult, which uses Props.ResultScale.
            CurGrade.MakeGrade();
            InitPlace();
            RandomResult(0);
            // RandomTarget runs last so its OneBall/TenBall values, not RandomResult's, are what
            // DrawTarget uses.
            RandomTarget(CurGrade.ZDS);
        }
        catch (Exception ex) {
            Debug.LogError(ex.Message);
        }
    }
    /// <summary>
    /// 请求回收
    /// </summary>
    public override void ExitDraw() {
        try {
            // Only shrinks the bowl and target box to zero; the objects stay active.
            showQQB(false);
        }
        catch (Exception ex) {
            Debug.LogError(ex.Message);
        }
    }
    //获取计算结果
    public override ImgCBox GetSelectedResult()
    {
        try {
            int sum = 0;
            for (int i = 0, count = TmpTargetItem.Length; i < count; i++) {
                // Only active balls with a non-empty MyTag count, and only basket balls get a tag.
                // For example, three tagged "1" balls and two tagged "10" balls sum to 23.
                if (TmpTargetItem[i].gameObject.activeSelf&&!string.IsNullOrEmpty(TmpTargetItem[i].MyTag.ToString())) {
                    sum += Convert.ToInt32(TmpTargetItem[i].ItemValue);
                }
            }
            ResultBox.SetValue(sum.ToString());
            return ResultBox;
        }
        catch (Exception ex)
        {
            Debug.LogError(ex.Message);
            return null;
        }
    }

    #region public local function
    /// <summary>
    /// outResult is 1 when the call was handled as an entry or as an exit of a tagged ball, and 0
    /// otherwise.
    /// </summary>
    public void ChangeTarget(ImgCBox item, out int outResult)
    {
        try {
            outResult = 1;
            int inOut = InOutbaseket(item);
            // On entry only an untagged ball is tagged, so re-entry of a tagged ball changes
            // nothing, though outResult stays 1.
            if (inOut == 0) {
                if (string.IsNullOrEmpty(item.MyTag.ToString())) {
                    item.MyTag = item.ItemValue;
                    item.Trans.localScale = Props.ResultScale;
                    // An untagged replacement ball appears in the pile, so the source never
                    // empties from a drop.
                    AddNewTarget(item.ItemValue, false);
                    SetQQBRotation();
                }
            } else if (inOut == 1) {
                if (!string.IsNullOrEmpty(item.MyTag.ToString())) {
                    item.MyTag = string.Empty;
                    RemoveTarget(item);
                    SetQQBRotation();
                    // The ball that left is removed. A new one is added only if fewer than 3
                    // untagged active balls of that value remain.
                    int freeCount = 0;
                    for (int i = 0, count = TmpTargetItem.Length; i < count; i++) {
                        if (TmpTargetItem[i].gameObject.activeSelf && TmpTargetItem[i].ItemValue == item.ItemValue && string.IsNullOrEmpty(TmpTargetItem[i].MyTag.ToString())) {
                            freeCount++;
                        }
                    }
                    if (freeCount < 3) {
                        AddNewTarget(item.ItemValue, false);
                    }
                } else {
                    outResult = 0;
                }
            } else {
                outResult = 0;
            }
        }
        catch (Exception ex) {
            Debug.LogError(ex.Message);
            outResult = 0;
        }
    }

    /// <summary>
    /// Spawns one ball into the first free target slot, either tagged in a basket (inResult) or
    /// untagged in its pile.
    /// </summary>
    public void AddNewTarget(string value, bool inResult)
    {
        try {
            // Ball kinds not used by the current layout are never spawned.
            if ((CurGrade.ZHK == 110 && value == "1") || (CurGrade.ZHK == 1 && value == "10")) {
                return;
            }
            if (value == "1") {
                // Each kind is capped at 10 live balls; past that the call does nothing.
                if (targetOneNum >= 10) {
                    return;
                }
                tmpSprite = OneBallSprite;
                // Basket spawns are offset by QQB1, pile spawns by QQB.
                if (inResult) {
                    tmpPos = Box4.anchoredPosition3D + QQB1.anchoredPosition3D;
                } else {
                    tmpPos = TargetOne.anchoredPosition3D + QQB.anchoredPosition3D;
                }
                targetOneNum++;
            } else if (value == "10") {
                if (targetTenNum >= 10) {
                    return;
                }
                tmpSprite = TenBallSprite;
                if (inResult) {
                    tmpPos = Box3.anchoredPosition3D + QQB1.anchoredPosition3D;
                } else {
                    tmpPos = TargetTen.anchoredPosition3D + QQB.anchoredPosition3D;
                }
                targetTenNum++;
            }

            // Takes the first inactive slot, which RemoveTarget frees by deactivating.
            for (int i = 0, count = TmpTargetItem.Length; i < count; i++) {
                if (!TmpTargetItem[i].gameObject.activeSelf) {
                    tmpItem = TmpTargetItem[i];
                    break;
                }
            }
            tmpScale = inResult ? Props.ResultScale : Props.TargetScale;
            // Only basket spawns get a tag, which is what GetSelectedResult counts.
            tmpItem.MyTag = inResult ? value : string.Empty;
            tmpItem.gameObject.SetActive(true);
            tmpItem.Trans.localScale = tmpScale;
            tmpItem.BackGround.sprite = tmpSprite;

            // The same GameItem scaling and jitter as result balls, then a 2D body at the chosen
            // scale.
            tmpPos.x *= GameItem.localScale.x;
            tmpPos.y *= GameItem.localScale.y;

            tmpItem.Trans.anchoredPosition3D =
                tmpPos
                + new Vector3(DataTool.Random(-20, 20, true), 50, 0);
            tmpItem.SetValue(value);
            tmpItem.SetCaption(value);
            ItemTool.SetItemBody2D(tmpItem, true, tmpScale);
        }
        catch (Exception ex) {
            Debug.LogError(ex.Message);
        }
    }
    /// <summary>
    /// Frees a slot for AddNewTarget by disabling the body and deactivating the ball.
    /// </summary>
    public void RemoveTarget(ImgCBox item) {
        try {
            if (item.ItemValue == "1") {
                if (targetOneNum > 0) {
                    targetOneNum--;
                }
            } else if (item.ItemValue == "10") {
                if (targetTenNum > 0) {
                    targetTenNum--;
                }
            }
            ItemTool.SetItemBody2D(item, false, Props.TargetScale);
            item.gameObject.SetActive(false);
        }
        catch (Exception ex) {
            Debug.LogError(ex.Message);
        }
    }

    /// <summary>
    /// Tilts the bowl by how far the basket total is from ZDS. With ZDS 20 and a total of 10, the
    /// tilt is 10·2/30·10 ≈ 6.67 degrees plus jitter. A total of 0 gives 20, which is clamped to
    /// 10; a total equal to ZDS gives only the jitter; a total above ZDS tilts negative.
    /// </summary>
    public void SetQQBRotation() {
        try {
            targetValue = Convert.ToInt32(GetSelectedResult().ItemValue);
            float targetz = (float)(CurGrade.ZDS - targetValue) * 2 / (CurGrade.ZDS + targetValue) * 10;
            targetz += DataTool.Random(-5, 5, true) * 0.2f; //随机增加角度
            // Keeps the tilt within ±10 degrees.
            targetz = targetz > 10 ? 10 : targetz;
            targetz = targetz < -10 ? -10 : targetz;
            // Euler z is reported in 0–360, so 350 becomes -10 and the animation starts from the
            // signed angle.
            Vector3 tmpVectorOld = QQB1.eulerAngles.z > 180 ?
                new Vector3(0, 0, QQB1.eulerAngles.z - 360) : QQB1.eulerAngles;
            Vector3 tmpVectorNew = new Vector3(0, 0, targetz);
                ItemTool.AutoRotation(QQBRotation, tmpVectorOld, tmpVectorNew, true, 0.05f, 0);
        }
        catch (Exception ex) {
            Debug.LogError(ex.Message);
        }
    }

    /// <summary>
    /// 获取追进盘还是出盘之类的选择动态
    /// </summary>
    /// <returns>进入返回0，离开返回1，否则返回-1</returns>
    /// <param name="item">Item.</param>
    public int InOutbaseket(ImgCBox item) {
        try {
            // 1 balls are matched to Box4's trigger and 10 balls to Box3's. The trigger must
            // currently hold this very ball, otherwise -1 stays.
            int tmp = -1;
            if (item.ItemValue == "1") {
                if (Box4Triger.TriggerObj == item.gameObject) { 
                    if (Box4Item.SelectMode == enum_SelectMode.Enter) {
                        tmp = 0;
                    } else if (Box4Item.SelectMode == enum_SelectMode.Exit) {
                        tmp = 1;
                    }
                }
            } else if (item.ItemValue == "10") {
                if (Box3Triger.TriggerObj == item.gameObject) { 
                    if (Box3Item.SelectMode == enum_SelectMode.Enter) {
                        tmp = 0;
                    } else if (Box3Item.SelectMode == enum_SelectMode.Exit) {
                        tmp = 1;
                    }
                }
            }
            return tmp;
        }
        catch (Exception ex) {
            Debug.LogError(ex.Message);
            return -1;
        }
    }
    #endregion

    /// <summary>
    /// Hiding only animates the scale to zero; showing also reactivates both objects first.
    /// </summary>
    private void showQQB(bool show) {
        if (show) {
            QQB.gameObject.SetActive(true);
            TargetBox.gameObject.SetActive(true);
            ItemTool.AutoScale(QQBScale, Vector3.zero, Vector3.one, show, 0.05f, 0f);
            ItemTool.AutoScale(TargetScale, Vector3.zero, Vector3.one, show, 0.05f, 0f);
        } else {
            ItemTool.AutoScale(QQBScale, Vector3.one, Vector3.zero, show, 0.05f, 0f);
            ItemTool.AutoScale(TargetScale, Vector3.one, Vector3.zero, show, 0.05f, 0f);
        }
    }
}
