/*
 * Runs one addition or subtraction round built as a scrollable row of numbered balls and a basket.
 * BeginDraw asks the grade for a question, makeNum splits its total into two operands and picks a
 * starting label, and on the first call initBall labels consecutive balls from that start.
 * ScrollBall shifts every ball sideways and moves any ball that leaves TargetRect to the far end
 * with the next or previous number, and it stops once the tracked end label reaches 0 or 100. When
 * a dropped ball is in the basket, Inbaseket copies its value into ResultNum, and AddToBox places
 * a copy there that falls under physics only if it matches Result.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using System.Linq;

[Serializable]
public class MakeTLQ : MakeObjInGrid
{
    #region 数据
    public TLQGrade CurGrade;
    public RectTransform HL;//高亮区域
    public RectTransform TargetRect;//选择区域的限制
    public RectTransform BaseketRect;//篮子的区域
    public ItemTrigger BoxTriger;//放球的篮子的碰撞区域
    public ImgCBox SZ1;//被除数
    public ImgCBox SZ2;//除数
    public ImgCBox ResultNum;//具体结果
    public GameObject AddImg;
    public GameObject SubImg;
    public Sprite TargetSprite;//图片
    public Sprite[] CLSprites;
    public Image CLImage;
    /// <summary>
    /// Set in Init to a tenth of scale × BaseItem.ItemSize, so ten ScrollBall calls move the row by
    /// one scaled ball width.
    /// </summary>
    private float _MoveDelta = 0f;//每次移动距离
    private float _CurMoveDelta = 0f;//连续滚动移动的距离，两次动画时间的距离
    /// <summary>
    /// Only the x of each boundary is compared: a ball whose x passes either edge of TargetRect is
    /// recycled in ScrollBall.
    /// </summary>
    private Vector2 _Leftboundary;//左边界
    private Vector2 _Rightboundary;//右边界
    private Vector2 _TempPos;//临时变量
    /// <summary>
    /// Indexes CLSprites and is wrapped into 0..CLSprites.Length-1 after every step; _clSpaceTime
    /// adds up frame time so CLImage changes sprite only when more than 0.15 has built up.
    /// </summary>
    private int _clImgIndex = 0;
    private float _clSpaceTime = 0f;
    private int[] _SZ;//生成的数字（被除数、除数）
    private int _DefaultNum;//生成的第一个数字
    /// <summary>
    /// ScrollBall sets this to the label of the end ball in the scroll direction; the start value
    /// 50 only matters for the 0/100 guard before the first scroll.
    /// </summary>
    private int _TmpValue = 50;//生成的数字，也就是最右边的球
    /// <summary>
    /// Set by initBall, so later BeginDraw calls reuse the ball row without building or relabelling
    /// it.
    /// </summary>
    private bool _IsInit;//是否初始化
    private int _Result;
    /// <summary>
    /// scalex and scaley are the scales that would fill one grid cell exactly by width and by
    /// height; scale keeps the smaller of the two.
    /// </summary>
    private float scaley = 1f;
    private float scalex = 1f;
    private float scale = 1f;
    #endregion

    #region 过程
    /// <summary>
    /// Recomputed from _SZ on every read, so it needs _SZ from Init and makeNum. Only addition and
    /// subtraction set _Result; any other calculation returns whatever it last held, which is 0
    /// before it is first set.
    /// </summary>
    public int Result
    {
        get
        {
            switch (CurGrade.SF)
            {
                case enum_Calculation.Addition:
                    _Result = _SZ[0] + _SZ[1];
                    break;
                case enum_Calculation.Subtraction:
                    _Result = _SZ[0] - _SZ[1];
                    break;
            } 
            return _Result;
        }
    }

    /// <summary>
    /// 取得题目
    /// </summary>
    /// <returns>题目</returns>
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
            // The two-slot array is replaced in makeNum, because SplitNum writes _SZ through an
            // out parameter.
            _SZ = new int[2];
            SZ1.ShowMode = enum_ImageMode.Num;
            SZ1.BoxMode = enum_ImgCBoxMode.Normal;
            SZ1.Num.NumType = NumberType.IntPositive;
            SZ2.ShowMode = enum_ImageMode.Num;
            SZ2.BoxMode = enum_ImgCBoxMode.Normal;
            SZ2.Num.NumType = NumberType.IntPositive;
            // One grid point for each row × column cell of TargetRect; initBall places ball i at
            // point i.
            Props.TargetgridPoints = CoordinateTool.GetPoints(TargetRect, Props.TargetGridRow, Props.TargetGridCol, HL.localScale);
            scaley = TargetRect.rect.height / Props.TargetGridRow / BaseItem.ItemSize;
            scalex = TargetRect.rect.width / Props.TargetGridCol / BaseItem.ItemSize;
            // Example: a 1000 × 200 TargetRect with 1 row, 10 columns and ItemSize 100 gives
            // scalex 1 and scaley 2, so scale is 1 and every ball fits its cell in both
            // directions.
            scale = Mathf.Min(scalex, scaley);
            Props.TargetScale = new Vector3(scale, scale, 1);
            // With scale 1 and ItemSize 100 this is 10 units per ScrollBall call.
            _MoveDelta = scale * BaseItem.ItemSize * 0.1f;
            // Edges are the anchored x minus and plus half the width of TargetRect; ScrollBall
            // does not use their y values.
            _Leftboundary = new Vector2(TargetRect.anchoredPosition3D.x - TargetRect.rect.width * 0.5f, TargetRect.anchoredPosition3D.y);
            _Rightboundary = new Vector2(TargetRect.anchoredPosition3D.x + TargetRect.rect.width * 0.5f, TargetRect.anchoredPosition3D.y); ;
            // The basket position is the end point of the hint hand that ShowTLQ shows.
            CorrectTargetPos = BaseketRect.anchoredPosition3D;
        }
        catch (System.Exception ex)
        {
            Debug.LogError(ex.Message);
        }
    }

    /// <summary>
    /// 绘图——目标
    /// </summary>
    /// <param name="drawcount">绘制数速</param>
    public override void DrawTarget(int drawcount)
    {
        try
        {

        }
        catch (System.Exception ex)
        {
            Debug.LogError(ex.Message);
        }
    }

    /// <summary>
    /// 取得选中结果
    /// </summary>
    /// <returns>选中结果</returns>
    public override ImgCBox GetSelectedResult()
    {
        try
        {
            // ResultNum holds the value that Inbaseket copied from the last ball dropped in the
            // basket.
            return ResultNum;
        }
        catch (System.Exception ex)
        {
            Debug.LogError(ex.Message);
            return null;
        }
    }

    /// <summary>
    /// 开始绘图
    /// </summary>
    public override void BeginDraw()
    {
        try
        {
            // Order matters: the grade must produce its question before makeNum splits it, and
            // makeNum must set _DefaultNum before initBall labels the balls.
            CurGrade.MakeGrade();
            makeNum();
            // Only the first call builds and labels the ball row and sets CorrectSourcePos; later
            // rounds keep the existing balls and their current labels.
            if (!_IsInit)
            {
                initBall(Props.TargetGridCol * Props.TargetGridRow);
            }
        }
        catch (System.Exception ex)
        {
            Debug.LogError(ex.Message);
        }
    }

    /// <summary>
    /// 重置数据
    /// </summary>
    public override void Reset()
    {
        try
        {
            for (int i = 0, count = Props.TargetItem.Length; i < count; i++)
            {
                // Only items not tagged "T" are reset, which covers the copies AddToBox tags "S",
                // so the scrolling balls keep their places and labels.
                if (Props.TargetItem[i].MyTag.ToString() != "T")
                {
                    Reset(Props.TargetItem[i]);
                }
            }
        }
        catch (System.Exception ex)
        {
            Debug.LogError(ex.Message);
        }
    }

    /// <summary>
    /// 滚动球
    /// </summary>
    /// <param name="moveArrow">0向左，1向右</param>
    public void ScrollBall(int moveArrow)
    {
        try
        {
            // Guards the label range: moving right stops once the tracked leftmost label is 0 or
            // less, and moving left stops once the tracked rightmost label is 100 or more.
            if (moveArrow == 1 && _TmpValue <= 0 || moveArrow == 0 && _TmpValue >= 100) return;
            // Starting at the origin means only balls right of x = 0 (moving left) or left of it
            // (moving right) can become the tracked end ball.
            _TempPos = Vector2.zero;
            for (int i = 0, count = TmpTargetItem.Length; i < count; i++)
            {
                if (moveArrow == 0)
                {
                    // The sprite index also steps once per ball here, so with n balls it moves by
                    // n on each call before the timed step below.
                    _clImgIndex--;
                    _clImgIndex = _clImgIndex < 0 ? CLSprites.Length - 1 : _clImgIndex;
                    TmpTargetItem[i].Trans.anchoredPosition3D = new Vector3(TmpTargetItem[i].Trans.anchoredPosition3D.x - _MoveDelta, TmpTargetItem[i].Trans.anchoredPosition3D.y, 0);
                    // While moving left the ball with the largest x is kept; its label becomes
                    // _TmpValue, and recycled balls are placed after its position.
                    if (TmpTargetItem[i].Trans.anchoredPosition3D.x > _TempPos.x)
                    {
                        _TempPos.x = TmpTargetItem[i].Trans.anchoredPosition3D.x;
                        _TempPos.y = TmpTargetItem[i].Trans.anchoredPosition3D.y;
                        _TmpValue = Convert.ToInt32(TmpTargetItem[i].ItemValue);
                    }

                }
                else
                {
                    _clImgIndex++;
                    _clImgIndex = _clImgIndex > CLSprites.Length - 1 ? 0 : _clImgIndex;
                    TmpTargetItem[i].Trans.anchoredPosition3D = new Vector3(TmpTargetItem[i].Trans.anchoredPosition3D.x + _MoveDelta, TmpTargetItem[i].Trans.anchoredPosition3D.y, 0);
                    // While moving right the ball with the smallest x is kept instead.
                    if (TmpTargetItem[i].Trans.anchoredPosition3D.x < _TempPos.x)
                    {
                        _TempPos.x = TmpTargetItem[i].Trans.anchoredPosition3D.x;
                        _TempPos.y = TmpTargetItem[i].Trans.anchoredPosition3D.y;
                        _TmpValue = Convert.ToInt32(TmpTargetItem[i].ItemValue);
                    }
                }
            }
            // The shown sprite changes only when more than 0.15 of frame time has built up, then
            // the timer restarts.
            _clSpaceTime += Time.deltaTime;
            if (_clSpaceTime > 0.15f)
            {
                if (moveArrow == 0)
                {
                    _clImgIndex--;
                    _clImgIndex = _clImgIndex < 0 ? CLSprites.Length - 1 : _clImgIndex;
                }
                else
                {
                    _clImgIndex++;
                    _clImgIndex = _clImgIndex > CLSprites.Length - 1 ? 0 : _clImgIndex;
                }
                CLImage.sprite = CLSprites[_clImgIndex];
                _clSpaceTime = 0;
            }
            // Recycling pass: after the move, any ball beyond either TargetRect edge is placed
            // next to the tracked end ball. Example moving left, with the rightmost ball labelled
            // 57 at x 400: a ball past the left edge goes to x 400 + ItemSize/2 and is relabelled
            // 58.
            for (int i = 0, count = TmpTargetItem.Length; i < count; i++)
            {
                if (TmpTargetItem[i].Trans.anchoredPosition3D.x > _Rightboundary.x ||
                     TmpTargetItem[i].Trans.anchoredPosition3D.x < _Leftboundary.x)
                {
                    if (moveArrow == 0)
                    {
                        TmpTargetItem[i].Trans.anchoredPosition3D = new Vector3(_TempPos.x + BaseItem.ItemSize * 0.5f, _TempPos.y, 0);
                        TmpTargetItem[i].SetCaption((_TmpValue + 1).ToString());
                        TmpTargetItem[i].SetValue((_TmpValue + 1).ToString());
                    }
                    else
                    {
                        // Moving right, the ball goes before the leftmost ball and takes the label
                        // one lower, so a leftmost label of 12 gives 11.
                        TmpTargetItem[i].Trans.anchoredPosition3D = new Vector3(_TempPos.x - BaseItem.ItemSize * 0.5f, _TempPos.y, 0);
                        TmpTargetItem[i].SetCaption((_TmpValue - 1).ToString());
                        TmpTargetItem[i].SetValue((_TmpValue - 1).ToString());
                    }
                }
            }
        }
        catch (System.Exception ex)
        {
            Debug.LogError(ex.Message);
        }
    }

    /// <summary>
    /// 是否在篮子中，并选取计算结果
    /// </summary>
    /// <param name="item">比较的物体</param>
    /// <returns>True：在中，False：不在</returns>
    public bool Inbaseket(ImgCBox item)
    {
        try
        {
            // All three must hold: the item is a row ball (tag "T"), it is the object now inside
            // the basket trigger, and that trigger reports Enter.
            if (item.MyTag.ToString() == "T" && BoxTriger.TriggerObj == item.gameObject && BoxTriger.CurMode == enum_SelectMode.Enter)
            {
                // The chosen value is recorded before returning true; on false ResultNum is left
                // unchanged.
                ResultNum.SetValue(item.ItemValue);
                return true;
            }
            return false;
        }
        catch (System.Exception ex)
        {
            Debug.LogError(ex.Message);
            return false;
        }
    }

    //0.添加  1.输入次数
    public void AddToBox(Vector3 pos, string num)
    {
        try
        {
            // Uses the first inactive item in Props.TargetItem; if every item is active, nothing
            // is added.
            for (int i = 0, count = Props.TargetItem.Length; i < count; i++)
            {
                if (!Props.TargetItem[i].gameObject.activeSelf)
                {
                    Props.TargetItem[i].ShowMode = enum_ImageMode.Num;
                    Props.TargetItem[i].BoxMode = enum_ImgCBoxMode.Normal;
                    Props.TargetItem[i].Num.NumType = NumberType.IntPositive;
                    Props.TargetItem[i].Trans.localScale = Props.TargetScale;
                    Props.TargetItem[i].Circle2D.radius = 130;
                    Props.TargetItem[i].Trans.anchoredPosition3D = pos;
                    Props.TargetItem[i].BackGround.sprite = TargetSprite;
                    Props.TargetItem[i].SetCaption(num);
                    Props.TargetItem[i].SetValue(num);
                    // Tag "S" marks the copy, so Reset clears it and Inbaseket ignores it.
                    Props.TargetItem[i].MyTag = "S";
                    Props.TargetItem[i].Enable = false;
                    Props.TargetItem[i].gameObject.SetActive(true);
                    // The number is compared with Result as a string. A match becomes a
                    // non-trigger, non-kinematic body with gravity scale 1, so physics moves it;
                    // any other number stays put and gets an ItemTool.AutoScale animation around
                    // Props.TargetScale.
                    if (num == Result.ToString())
                    {
                        Props.TargetItem[i].Body2D.gravityScale = 1;
                        Props.TargetItem[i].Body2D.isKinematic = false;
                        Props.TargetItem[i].Circle2D.isTrigger = false;
                    }
                    else
                    {
                        ItemTool.AutoScale(Props.TargetItem[i].ScaleControl, Props.TargetScale, new Vector3[] { Props.TargetScale * 2, Props.TargetScale * 0.5f }, false, 0.2f, 0);
                    }
                    return;
                }
            }
        }
        catch (System.Exception ex)
        {
            Debug.LogError(ex.Message);
        }
    }

    #endregion
    #region 函数
    /// <summary>
    /// 初始化球
    /// </summary>
    private void initBall(int count)
    {
        try
        {
            // The first count items of Props.TargetItem become the row, one at each grid point.
            TmpTargetItem = new ImgCBox[count];
            for (int i = 0; i < count; i++)
            {
                // The ball whose label equals Result marks where the hint starts. Example:
                // _DefaultNum 7 and Result 10 give labels 7, 8, 9, 10…, so the grid point of ball
                // 3 becomes CorrectSourcePos.
                if (_DefaultNum == Result)
                {
                    CorrectSourcePos = Props.TargetgridPoints[i];
                }
                TmpTargetItem[i] = Props.TargetItem[i];
                // Row balls get trigger colliders, so they pass through other colliders instead of
                // pushing against them.
                TmpTargetItem[i].Circle2D.isTrigger = true;
                TmpTargetItem[i].Trans.SetParent(ItemParent);
                TmpTargetItem[i].Enable = true;
                TmpTargetItem[i].ShowMode = enum_ImageMode.Num;
                TmpTargetItem[i].BoxMode = enum_ImgCBoxMode.Normal;
                TmpTargetItem[i].Num.NumType = NumberType.IntPositive;
                TmpTargetItem[i].Trans.localScale = Props.TargetScale;
                TmpTargetItem[i].Trans.anchoredPosition3D = Props.TargetgridPoints[i];
                TmpTargetItem[i].BackGround.sprite = TargetSprite;
                TmpTargetItem[i].SetCaption(_DefaultNum.ToString());
                TmpTargetItem[i].SetValue(_DefaultNum.ToString());
                // Tag "T" marks row balls for Reset and Inbaseket.
                TmpTargetItem[i].MyTag = "T";
                TmpTargetItem[i].gameObject.SetActive(true);
                _DefaultNum++;
            }
            _IsInit = true;
        }
        catch (System.Exception ex)
        {
            Debug.LogError(ex.Message);
        }
    }

    /// <summary>
    /// 生成被除数、除数
    /// </summary>
    private void makeNum()
    {
        // SplitNum fills _SZ with the two operands for CurGrade.ZDS under the current calculation,
        // and Result is then read from them.
        DataTool.SplitNum(CurGrade.ZDS, CurGrade.SF, false, out _SZ);
        // The first label is drawn from the range Result-5 to Result and clamped at 0, so no ball
        // shows a negative label. Example: Result 3 gives -2..3; a draw of -1 becomes 0, and the
        // correct ball is the fourth.
        _DefaultNum = DataTool.Random(Result - 5, Result, true);
        _DefaultNum = _DefaultNum < 0 ? 0 : _DefaultNum;
        SZ1.SetCaption(_SZ[0].ToString());
        SZ1.SetValue(_SZ[0].ToString());
        SZ2.SetCaption(_SZ[1].ToString());
        SZ2.SetValue(_SZ[1].ToString());

        // Both operator images are hidden first, so only the one that matches the calculation
        // shows; any other calculation shows neither.
        AddImg.SetActive(false);
        SubImg.SetActive(false);
        switch (CurGrade.SF)
        {
            case enum_Calculation.Addition:
                AddImg.SetActive(true);
                break;
            case enum_Calculation.Subtraction:
                SubImg.SetActive(true);
                break;
        }
    }
    #endregion
}
