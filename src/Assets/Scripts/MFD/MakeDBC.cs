/*
 * Runs an arithmetic exercise in which items in a target grid are dragged onto a boat whose one or
 * two 2×5 result boxes hold the answer. BeginDraw drives setup: the grade is made, InitPlace
 * computes grid points and scales, makeExistCount picks the answer and how many items start in the
 * boat, then the results and targets are drawn. During play, GetSelectedTarget or Selected records
 * the picked item's index among the untagged targets, and ChangeResult uses it to place the item
 * on a free run of cells, shift the other targets and spawn a replacement, or to send a boat item
 * back. Boat membership is carried by MyTag: "1" or "2" on target items in the boat, "R" on result
 * cells they cover, empty otherwise.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]
public class MakeDBC : MakeObjInGrid
{
    public Boat BoatObj;
    public RectTransform BoatRect;
    /// <summary>
    /// Parent of the result cells after BeginDraw.
    /// </summary>
    public RectTransform BoatRsult;
    /// <summary>
    /// Parent of the items that start in the boat, so they sit under this transform instead of the
    /// target view.
    /// </summary>
    public RectTransform BoatTarget;
    /// <summary>
    /// Single result box shown when ZHK is 1; ResultBox1 and ResultBox2 are the pair shown for ZHK
    /// 2 and 210.
    /// </summary>
    public RectTransform ResultBox;
    public RectTransform ResultBox1;
    public RectTransform ResultBox2;
    public RectTransform TargetBox;
    public RectTransform SourceBox;
    public RectTransform RectBox;//框

    public ImgCBox ResultNum;

    /// <summary>
    /// deltaTime and deltaSpeed feed ItemTool.AutoMove; DrawTarget multiplies deltaTime by the item
    /// index and ExitDraw scales both by a running counter.
    /// </summary>
    public float deltaTime = 0.2f;
    public float deltaSpeed = 0.05f;

    public DBCGrade CurGrade;
    public int Result;//选中的最终结果
    public Sprite[] BoxBack;
    /// <summary>
    /// Corner points of RectBox shifted by the boat's docked position; built once in InitPlace and
    /// used by ChangeResult to test whether a drop lands on the boat.
    /// </summary>
    private Vector3[] _RectPolygons;
    /// <summary>
    /// Number of items placed in the boat before the player acts; the target item list is the
    /// target grid size plus this count.
    /// </summary>
    private int _ExistCount;
    private ImgCBox curBox;
    private RectTransform tmpRect;
    /// <summary>
    /// Grid points of the first and second result box at the docked position; TargetMaker compares
    /// a drop point against them to tag an item "1" or "2". box2pos is only assigned when two boxes
    /// are laid out.
    /// </summary>
    private Vector3[] box1pos;
    private Vector3[] box2pos;
    private ImgCBox[] box1Items;
    private ImgCBox[] box2Items;
    private int[] _arr;

    /// <summary>
    /// Scratch values reused by InitPlace, first for the result cells and then for the target
    /// cells; the smaller of x and y wins so items keep their shape.
    /// </summary>
    private float scaley = 1f;
    private float scalex=1f;
    private float scale = 1f;

    /// <summary>
    /// Tag written onto result cells that an item in the boat covers; isCorrectPos treats any
    /// non-empty tag as occupied.
    /// </summary>
    private string _ResultTag = "R";
    /// <summary>
    /// Position of the selected item in the list from getTarget, recorded on selection and used by
    /// addNewTarget to know how many items to shift; -1 means not found.
    /// </summary>
    private int tmpTargetIndex = -1;

    #region private
    /// <summary>
    /// Chooses the answer and the number of pre-placed items from the calculation type: Count
    /// starts with an empty boat and answer ZDS, Addition pre-places part of ZDS with answer ZDS,
    /// Subtraction fills ZDS items and asks for a random answer. ResultNum then shows the answer as
    /// both caption and value.
    /// </summary>
    private void makeExistCount()
    {
        try
        {
            _ExistCount = 0;
            switch (this.CurGrade.SF)
            {
                case enum_Calculation.Count:
                    Result = this.CurGrade.ZDS;
                    _ExistCount = 0;
                    break;
                case enum_Calculation.Addition:
                    Result = this.CurGrade.ZDS;
                    // With ZHK above 2 (the 210 layout among those InitPlace handles) the
                    // pre-placed count is drawn with 10 as the lower bound so RandomTargetPos can
                    // fill the whole first box.
                    if (this.CurGrade.ZHK > 2) _ExistCount = DataTool.Random(10, CurGrade.ZDS, false);
                    else _ExistCount = DataTool.Random(1, CurGrade.ZDS, false);
                    break;
                case enum_Calculation.Subtraction:
                    Result = DataTool.Random(1, CurGrade.ZDS, false);
                    _ExistCount = this.CurGrade.ZDS;
                    break;
                default:
                    break;
            }
            ResultNum.SetCaption(Result.ToString());
            ResultNum.SetValue(Result.ToString());
        }
        catch (System.Exception ex)
        {
            Debug.LogError(ex.Message);
        }
    }

    /// <summary>
    /// Rebuilds TmpTargetItem as the active items still outside the boat (empty tag), sorted with
    /// ImgCBoxSortAsc; the other methods index into this list, so it is refreshed before each use.
    /// </summary>
    private void getTarget()
    {
        try
        {
            TmpTargetItem = System.Array.FindAll<ImgCBox>(Props.TargetItem, item => item.MyTag.ToString() == string.Empty && item.gameObject.activeSelf);
            System.Array.Sort(TmpTargetItem, new ImgCBoxSortAsc());
        }
        catch (System.Exception ex)
        {
            Debug.LogError(ex.Message);
        }
    }

    /// <summary>
    /// Linear search after a fresh getTarget; returns -1 for an item in the boat or inactive, and
    /// also when an exception is logged.
    /// </summary>
    private int indexOfTmpTarget(ImgCBox item)
    {
        try
        {
            getTarget();
            for (int i = 0, j = TmpTargetItem.Length; i < j; i++)
            {
                if (item.Equals(TmpTargetItem[i])) return i;
            }
            return -1;
        }
        catch (System.Exception ex)
        {
            Debug.LogError(ex.Message);
            return -1;
        }
    }

    /// <summary>
    /// Normal boxes use the first background; expanded ones pick the background by item count, so
    /// BoxBack needs at least as many entries as the largest ItemCount. Example: an expanded item
    /// with ItemCount 3 uses BoxBack[2].
    /// </summary>
    private void setSprite(ImgCBox item)
    {
        try
        {
            if (item.BoxMode == enum_ImgCBoxMode.Normal)
                item.BackGround.sprite = this.BoxBack[0];
            else item.BackGround.sprite = this.BoxBack[item.ItemCount - 1];
        }
        catch (System.Exception ex)
        {
            Debug.LogError(ex.Message);
        }
    }

    /// <summary>
    /// Moves a target-grid item into the boat: tagging it first removes it from the untagged list,
    /// so the refreshed list no longer contains it.
    /// </summary>
    private void addNewTarget(ImgCBox item, Vector3 newpos)
    {
        try
        {
            TargetMaker(item, newpos);
            getTarget();

            // Items that sat before the taken one shift forward by one cell to close the gap and
            // free cell 0. Example: with tmpTargetIndex 2, items 0 and 1 move to cells 1 and 2;
            // with -1 nothing moves.
            for (int i = 0; i < tmpTargetIndex; i++)
            {
                TmpTargetItem[i].Trans.localScale = this.Props.TargetScale;

                ItemTool.AutoMove(this.TmpTargetItem[i].MoveControl, this.Props.TargetgridPoints[i + 1], true, true, deltaSpeed);
            }

            // Draws random indices until it hits an inactive item, which is reset to a fresh
            // normal target with a new item count and flown from SourceBox to the freed cell 0.
            while (true)
            {
                int index = DataTool.Random(0, this.Props.TargetCount, false);
                if (!this.Props.TargetItem[index].gameObject.activeSelf)
                {
                    this.Props.TargetItem[index].MyTag = string.Empty;
                    this.Props.TargetItem[index].ShowMode = enum_ImageMode.Normal;
                    this.Props.TargetItem[index].BoxMode = enum_ImgCBoxMode.Normal;

                    //构造完成物件个数
                    this.CurGrade.GetDKWJ(CurGrade.GL_DKWJ, DBCGrade.Arr_DKWJ, ref this.CurGrade.DKWJ);
                    this.Props.TargetItem[index].ItemCount = DataTool.Random(1, this.CurGrade.DKWJ, true);
                    this.SetTargetSprite(this.Props.TargetItem[index], CurGrade.WJ);
                    this.setSprite(this.Props.TargetItem[index]);

                    this.Props.TargetItem[index].Trans.localScale = this.Props.TargetScale;
                    this.Props.TargetItem[index].Trans.anchoredPosition3D = this.SourceBox.anchoredPosition3D;
                    ItemTool.AutoMove(this.Props.TargetItem[index].MoveControl, this.Props.TargetgridPoints[0], true, true, deltaSpeed);
                    break;
                }
            }
        }
        catch (System.Exception ex)
        {
            Debug.LogError(ex.Message);
        }
    }

    /// <summary>
    /// Returns an item from the boat to the target grid: the first untagged target is hidden, the
    /// returned item goes to the last target cell, and the rest shift back by one cell. Example:
    /// with five untagged targets, item 0 is hidden and items 1 to 4 move to cells 0 to 3.
    /// </summary>
    private void removeTaget(ImgCBox item)
    {
        try
        {
            getTarget();
            TmpTargetItem[0].MyTag = string.Empty;
            TmpTargetItem[0].gameObject.SetActive(false);

            item.MyTag = string.Empty;
            // Row*Col-1 is the last target cell, the same point GetTargetPos reports.
            ImageTool.SetUIPostion(item.Trans, this.Props.TargetgridPoints[this.Props.TargetGridRow * this.Props.TargetGridCol - 1], false);
            if (item.BoxMode == enum_ImgCBoxMode.Normal)
                item.BackGround.sprite = this.BoxBack[0];
            else item.BackGround.sprite = this.BoxBack[item.ItemCount - 1];
            for (int i = 1; i < TmpTargetItem.Length; i++)
            {
                TmpTargetItem[i].Trans.localScale = this.Props.TargetScale;
                ItemTool.AutoMove(this.TmpTargetItem[i].MoveControl, this.Props.TargetgridPoints[i - 1], true, true, deltaSpeed);
            }
        }
        catch (System.Exception ex)
        {
            Debug.LogError(ex.Message);
        }
    }
    #endregion

    #region 实现接口
    public override Grade GetCurGrade()
    {
        return this.CurGrade;
    }

    /// <summary>
    /// Lays out both grids from ZHK: case 1 shows ResultBox with 10 cells, cases 2 and 210 show
    /// ResultBox1 and ResultBox2 with 20 cells, box 1 first. Each layout computes the cells twice,
    /// once from the boat's docked position (ResultgridPoints, used for drops) and once from
    /// BoatRect's current position (TmpResultgridPoints, used for pre-placed items).
    /// </summary>
    public override void InitPlace()
    {
        try {
            // Cached after the first call, so a later change to RectBox or the docked position
            // does not update the drop polygon.
            if (_RectPolygons == null || _RectPolygons.Length <= 0)
                _RectPolygons = CoordinateTool.MakeRectPoly(CoordinateTool.Rtf2Rect(RectBox.anchoredPosition3D + BoatObj.DockedPos, RectBox.rect, BoatRect.localScale));

            ResultBox.gameObject.SetActive(false);
            ResultBox1.gameObject.SetActive(false);
            ResultBox2.gameObject.SetActive(false);
            Vector3 newpos = Vector3.zero;
            switch (this.CurGrade.ZHK)
            {
                case 1:
                    BoatObj.InitSize(1);
                    this.ResultBox.gameObject.SetActive(true);
                    Props.ResultGridRow = 2;
                    Props.ResultGridCol = 5;
                    this.Props.ResultCount = this.Props.ResultGridRow * this.Props.ResultGridCol;

                    // Cell size in screen units divided by the base item size gives the scale.
                    // Example: a box 200 high at boat scale 1 with 2 rows gives 100 per cell, and
                    // with an ItemSize of 100 that is scale 1.
                    scaley = this.ResultBox.rect.height * BoatRect.localScale.y / this.Props.ResultGridRow / BaseItem.ItemSize;
                    scalex = this.ResultBox.rect.width * BoatRect.localScale.x / this.Props.ResultGridCol / BaseItem.ItemSize;

                    //按框大小，平均把框分成n行，m列，返回每个格子的坐标
                    newpos = BoatObj.DockedPos;
                    newpos.x += ResultBox.anchoredPosition3D.x * BoatRect.localScale.x;
                    newpos.y += ResultBox.anchoredPosition3D.y * BoatRect.localScale.y;
                    box1pos = CoordinateTool.GetPoints(newpos, ResultBox.rect, Props.ResultGridRow, Props.ResultGridCol, BoatRect.localScale);
                    Props.ResultgridPoints = box1pos;

                    // Same cells measured from where the boat is now rather than where it docks;
                    // RandomTargetPos and DrawTarget place pre-placed items with these.
                    newpos = BoatRect.anchoredPosition3D;
                    newpos.x += ResultBox.anchoredPosition3D.x * BoatRect.localScale.x;
                    newpos.y += ResultBox.anchoredPosition3D.y * BoatRect.localScale.y;
                    TmpResultgridPoints = CoordinateTool.GetPoints(newpos, ResultBox.rect, Props.ResultGridRow, Props.ResultGridCol, BoatRect.localScale);

                    break;
                case 2:
                case 210:
                    BoatObj.InitSize(2);
                    this.ResultBox1.gameObject.SetActive(true);
                    this.ResultBox2.gameObject.SetActive(true);
                    Props.ResultGridRow = 2;
                    Props.ResultGridCol = 5;
                    this.Props.ResultCount = this.Props.ResultGridRow * this.Props.ResultGridCol * 2;

                    scaley = this.ResultBox1.rect.height * BoatRect.localScale.y / this.Props.ResultGridRow / BaseItem.ItemSize;
                    scalex = this.ResultBox1.rect.width * BoatRect.localScale.x / this.Props.ResultGridCol / BaseItem.ItemSize;

                    Props.ResultgridPoints = new Vector3[Props.ResultGridRow * Props.ResultGridCol *2];
                    TmpResultgridPoints = new Vector3[Props.ResultGridRow * Props.ResultGridCol * 2];
                    newpos = BoatObj.DockedPos;
                    newpos.x += ResultBox1.anchoredPosition3D.x * BoatRect.localScale.x;
                    newpos.y += ResultBox1.anchoredPosition3D.y * BoatRect.localScale.y;
                    box1pos = CoordinateTool.GetPoints(newpos, ResultBox1.rect, Props.ResultGridRow, Props.ResultGridCol, BoatRect.localScale);

                    newpos = BoatObj.DockedPos;
                    newpos.x += ResultBox2.anchoredPosition3D.x * BoatRect.localScale.x;
                    newpos.y += ResultBox2.anchoredPosition3D.y * BoatRect.localScale.y;
                    box2pos = CoordinateTool.GetPoints(newpos, ResultBox2.rect, Props.ResultGridRow, Props.ResultGridCol, BoatRect.localScale);
                    
                    box1pos.CopyTo(Props.ResultgridPoints, 0);
                    // Box 2's points start right after box 1's, so index 10 is the first cell of
                    // box 2.
                    box2pos.CopyTo(Props.ResultgridPoints, Props.ResultGridRow * Props.ResultGridCol);

                    newpos = BoatRect.anchoredPosition3D;
                    newpos.x += ResultBox1.anchoredPosition3D.x * BoatRect.localScale.x;
                    newpos.y += ResultBox1.anchoredPosition3D.y * BoatRect.localScale.y;
                    CoordinateTool.GetPoints(newpos, ResultBox1.rect, Props.ResultGridRow, Props.ResultGridCol, BoatRect.localScale).CopyTo(TmpResultgridPoints, 0);

                    newpos = BoatRect.anchoredPosition3D;
                    newpos.x += ResultBox2.anchoredPosition3D.x * BoatRect.localScale.x;
                    newpos.y += ResultBox2.anchoredPosition3D.y * BoatRect.localScale.y;
                    CoordinateTool.GetPoints(newpos, ResultBox2.rect, Props.ResultGridRow, Props.ResultGridCol, BoatRect.localScale).CopyTo(TmpResultgridPoints, Props.ResultGridRow * Props.ResultGridCol); 

                    break;
                default:
                    break;
            }

            // Taking the smaller factor keeps items square inside cells that are not square.
            scale = Mathf.Min(scalex, scaley);
            this.Props.ResultScale = new Vector3(scale, scale, 1);

            // The target point array holds the target grid first and then every result point, so
            // indices past Row*Col address boat cells.
            this.Props.TargetgridPoints = new Vector3[Props.TargetGridRow * Props.TargetGridCol + Props.ResultgridPoints.Length];
            CoordinateTool.GetPoints(TargetBox, Props.TargetGridRow, Props.TargetGridCol, TargetBox.localScale).CopyTo(Props.TargetgridPoints, 0);
            Props.ResultgridPoints.CopyTo(Props.TargetgridPoints, Props.TargetGridRow * Props.TargetGridCol);

            // TargetBox is not scaled by the boat, so only its own size enters the target scale.
            scaley = this.TargetBox.rect.height / this.Props.TargetGridRow / BaseItem.ItemSize;
            scalex = this.TargetBox.rect.width / this.Props.TargetGridCol / BaseItem.ItemSize;
            scale = Mathf.Min(scalex, scaley);
            this.Props.TargetScale = new Vector3(scale, scale, 1);
        }
        catch(System.Exception ex)
        {
            Debug.LogError(ex.Message);
        }
    }

    public override void RandomResultPos()
    {
    }

    public override void RandomResult(int percont)
    {
        try
        {
            // Takes the first ResultCount result cells and clears them: not selectable, no tag, no
            // count or sprite, parented to ItemParent.
            TmpResultItem = new ImgCBox[Props.ResultCount];
            System.Array.Copy(Props.ResultItem, 0, TmpResultItem, 0, Props.ResultCount);
            for (int i = 0, j = TmpResultItem.Length; i < j; i++)
            {
                TmpResultItem[i].CanSelect = false;
                TmpResultItem[i].MyTag = string.Empty;
                TmpResultItem[i].ItemCount = 0;
                TmpResultItem[i].ShowMode = enum_ImageMode.Normal;
                TmpResultItem[i].Item1.sprite = null;
                TmpResultItem[i].Trans.SetParent(this.ItemParent);
            }
        }
        catch (System.Exception ex)
        {
            Debug.LogError(ex.Message);
        }
    }

    //构造目标View里的物件的位置
    public override void RandomTargetPos()
    {
        try
        {
            // Caps the random search at 20 tries per grid point; example: 10 target cells plus 20
            // result cells allow 600 tries before the loop gives up.
            int t = Props.TargetgridPoints.Length * 20;
            // The first Row*Col entries copy the target grid; the rest receive one result cell per
            // pre-placed item.
            this.TmpTargetgridPoints = new Vector3[this.Props.TargetGridRow * this.Props.TargetGridCol + this._ExistCount];
            System.Array.Copy(Props.TargetgridPoints, 0, TmpTargetgridPoints, 0, this.Props.TargetGridRow * this.Props.TargetGridCol);
            int i = 0;
            // When at least ten are pre-placed in a layout above ZHK 2, the first ten result cells
            // (all of box 1) are taken in order and only the remainder is random. Example: 13
            // pre-placed gives box 1 full and three random cells.
            if (this.CurGrade.ZHK > 2 && this._ExistCount >= 10)
            {
                System.Array.Copy(TmpResultgridPoints, 0, TmpTargetgridPoints, this.Props.TargetGridRow * this.Props.TargetGridCol, 10);
                i = 10;
            }

            while (i < _ExistCount)
            {
                int index = DataTool.Random(0, TmpResultgridPoints.Length, false);
                // IsExistsPos keeps each result cell from being used twice.
                if (!ItemTool.IsExistsPos(TmpTargetgridPoints, TmpResultgridPoints[index]))
                {
                    TmpTargetgridPoints[this.Props.TargetGridRow * this.Props.TargetGridCol + i] = TmpResultgridPoints[index];
                    i++;
                }

                if (t <= 0) break;
                else t--;
            }
        }
        catch (System.Exception ex)
        {
            Debug.LogError(ex.Message);
        }
    }
    //构造目标View里的物件的个数和图片
    public override void RandomTarget(int percount)
    {
        try
        {
            // The argument is overwritten: the count is target grid cells plus pre-placed items,
            // and that many leading entries of Props.TargetItem become TmpTargetItem.
            percount = this.Props.TargetGridRow * this.Props.TargetGridCol + this._ExistCount;
            this.RestTaget();
            this.TmpTargetItem = new ImgCBox[percount];
            System.Array.Copy(Props.TargetItem, 0, TmpTargetItem, 0, percount);

            for (int i = 0; i < percount; i++)
            {
                if (i < this.Props.TargetGridRow * this.Props.TargetGridCol)
                {
                    // GetDKWJ is called before each draw and may update DKWJ through its ref
                    // argument, so grid items can get different upper bounds for their item count.
                    this.CurGrade.GetDKWJ(CurGrade.GL_DKWJ, DBCGrade.Arr_DKWJ, ref this.CurGrade.DKWJ);
                    this.TmpTargetItem[i].ItemCount = DataTool.Random(1, this.CurGrade.DKWJ, true);
                    this.TmpTargetItem[i].ShowMode = enum_ImageMode.Normal;
                    this.TmpTargetItem[i].BoxMode = enum_ImgCBoxMode.Normal;
                }
                else
                {
                    this.TmpTargetItem[i].ShowMode = enum_ImageMode.Normal;
                    this.TmpTargetItem[i].BoxMode = enum_ImgCBoxMode.Normal ;
                    // Pre-placed items count as one each.
                    this.TmpTargetItem[i].ItemCount = 1;
                }
                this.SetTargetSprite(this.TmpTargetItem[i], this.CurGrade.WJ);
                this.setSprite(this.TmpTargetItem[i]);
            }
        }
        catch (System.Exception ex)
        {
            Debug.LogError(ex.Message);
        }
    }

    /// <summary>
    /// Variant of RandomTarget marked obsolete; it draws item counts with the two-argument
    /// DataTool.Random and leaves BoxMode unset for grid items.
    /// </summary>
    [System.Obsolete]
    public void RandomTargetOld(int percount)
    {
        percount = this.Props.TargetGridRow * this.Props.TargetGridCol + this._ExistCount;
        this.RestTaget();
        this.TmpTargetItem = new ImgCBox[percount];
        System.Array.Copy(Props.TargetItem, 0, TmpTargetItem, 0, percount);
        try
        {
            for (int i = 0; i < percount; i++)
            {
                if (i < this.Props.TargetGridRow * this.Props.TargetGridCol)
                {
                    CurGrade.GetDKWJ(CurGrade.GL_DKWJ, DBCGrade.Arr_DKWJ, ref CurGrade.DKWJ);
                    TmpTargetItem[i].ItemCount = DataTool.Random(1, CurGrade.DKWJ);
                    TmpTargetItem[i].ShowMode = enum_ImageMode.Normal;
                }
                else
                {
                    TmpTargetItem[i].ShowMode = enum_ImageMode.Normal ;
                    TmpTargetItem[i].BoxMode = enum_ImgCBoxMode.Normal;
                    TmpTargetItem[i].ItemCount = 1;
                }
                SetTargetSprite(TmpTargetItem[i], CurGrade.WJ);
                setSprite(this.TmpTargetItem[i]);
            }
        }
        catch (System.Exception ex)
        {
            Debug.LogError(ex.Message);
        }
    }
    //绘制目标View里的物件
    public override void DrawTarget(int drawcount)
    {
        try
        {
            // Both calls read _ExistCount, so makeExistCount must have run; the position array and
            // the item array come out the same length.
            RandomTargetPos();
            RandomTarget(0);
            int c = Props.TargetGridRow * Props.TargetGridCol;
            // Vecter3SortDesc reorders all points, grid and pre-placed together, before items are
            // matched to them by index; CorrectSourcePos takes the first point after sorting.
            System.Array.Sort(TmpTargetgridPoints, new Vecter3SortDesc());
            CorrectSourcePos = TmpTargetgridPoints[0];
            CorrectTargetPos = Vector3.zero;

            for (int i = 0; i < this.TmpTargetItem.Length; i++)
            {
                if (i < c)
                {
                    TmpTargetItem[i].Trans.anchoredPosition3D = this.SourceBox.anchoredPosition3D;
                    TmpTargetItem[i].Trans.localScale = this.Props.TargetScale;
                    // Grid items start at SourceBox and move to their points; the last AutoMove
                    // argument grows with i (0, 0.2, 0.4 … with the default deltaTime).
                    ItemTool.AutoMove(this.TmpTargetItem[i].MoveControl, TmpTargetgridPoints[i],true,true,deltaSpeed, i*deltaTime);
                }
                else
                {
                    // Items from index c on are pre-placed: set directly at their point at result
                    // scale, tagged "1", marked done, and ResultMaker tags the result cells
                    // beneath them with "R".
                    TmpTargetItem[i].Trans.anchoredPosition3D = TmpTargetgridPoints[i];
                    TmpTargetItem[i].Trans.localScale = this.Props.ResultScale;
                    TmpTargetItem[i].MyTag = "1";
                    ResultMaker(TmpTargetItem[i], TmpTargetItem[i].Trans.anchoredPosition3D, TmpTargetItem[i].Trans.rect, _ResultTag);
                    TmpTargetItem[i].Trans.SetParent(this.BoatTarget);
                    TmpTargetItem[i].gameObject.SetActive(true);
                    TmpTargetItem[i].MoveControl.IsOk = true;
                }
            }
        }
        catch (System.Exception ex)
        {
            Debug.LogError(ex.Message);
        }
    }

    public override void BeginDraw()
    {
        try
        {
            // InitPlace reads ZHK from the freshly made grade, makeExistCount must precede
            // DrawTarget because target sizes depend on _ExistCount, and TmpResultItem must be
            // filled before ResultMaker reads it in DrawTarget.
            CurGrade.MakeGrade();
            InitPlace();
            this.makeExistCount();

            this.DrawResult();
            for (int i = 0, j = TmpResultItem.Length; i < j; i++)
            {
                TmpResultItem[i].Trans.SetParent(this.BoatRsult);
            }
            this.DrawTarget(0);
        }
        catch (System.Exception ex)
        {
            Debug.LogError(ex.Message);
        }
    }

    public override void ExitDraw()
    {
        try
        {
            // Items in the boat (tagged) are hidden; active untagged ones move horizontally to
            // UIScreen.x at their current y, with the counter j raising both AutoMove values per
            // item. Inactive items are left alone.
            System.Array.Sort(Props.TargetItem, new ImgCBoxSortAsc());
            int j = 1;
            for (int i = 0, n = Props.TargetItem.Length; i < n; i++)
            {
                if (Props.TargetItem[i].gameObject.activeSelf && Props.TargetItem[i].MyTag.ToString() != string.Empty)
                    Props.TargetItem[i].Trans.gameObject.SetActive(false);
                else if (Props.TargetItem[i].gameObject.activeSelf && Props.TargetItem[i].MyTag.ToString() == string.Empty)
                {
                    Vector3 newPos = Props.TargetItem[i].Trans.anchoredPosition3D;
                    newPos.x = ImageTool.UIScreen.x;
                    Props.TargetItem[i].Trans.localScale = this.Props.TargetScale;
                    ItemTool.AutoMove(Props.TargetItem[i].MoveControl, newPos, true, true, j * deltaSpeed * 0.2f, j * deltaTime * 0.1f);
                    j++;
                }
            }
        }
        catch (System.Exception ex)
        {
            Debug.LogError(ex.Message);
        }
    }

    public override ImgCBox GetSelectedTarget()
    {
        try
        {
            // Stores the picked item's index in the untagged list so a later drop into the boat
            // shifts the right neighbours; an item already in the boat yields -1, which makes
            // addNewTarget shift nothing.
            curBox = base.GetSelectedTarget();
            if (curBox != null)
            {
                this.tmpTargetIndex = this.indexOfTmpTarget(curBox);
            }
            return curBox;
        }
        catch (System.Exception ex)
        {
            Debug.LogError(ex.Message);
            return null;
        }

    }

    public override ImgCBox GetSelectedResult()
    {
        try
        {
            // Returns ResultNum, the answer display, whatever was picked.
            return ResultNum;
        }
        catch (System.Exception ex)
        {
            Debug.LogError(ex.Message);
            return null;
        }
    }
    #endregion

    public void  RestTaget()
    {
        try
        {
            // Re-parents every target item to ItemParent, undoing the BoatTarget parenting that
            // DrawTarget applied to pre-placed items.
            for (int i = 0, j = Props.TargetItem.Length; i < j; i++)
            {
                Props.TargetItem[i].Trans.SetParent(this.ItemParent);
            }
        }
        catch (System.Exception ex)
        {
            Debug.LogError(ex.Message);
        }
    }

    /// <summary>
    /// 结果按插入的先后顺序排序
    /// </summary>
    public void SortResultNum()
    {
        try
        {
            // Gathers tagged result cells and resets their count to 1; with two boxes (ZHK above
            // 1) each goes to box1Items or box2Items by whether its position lies in ResultBox1 or
            // ResultBox2, and cells in neither are dropped. With one box every tagged cell goes to
            // box1Items. ShowResultNum depends on these arrays.
            System.Collections.ArrayList tmp = new System.Collections.ArrayList();
            System.Collections.ArrayList tmp2 = new System.Collections.ArrayList();
            for (int i = 0, cnt = Props.ResultItem.Length; i < cnt; i++)
            {
                if (this.Props.ResultItem[i].MyTag.ToString() != string.Empty)
                {
                    this.Props.ResultItem[i].ItemCount = 1;
                    if (this.CurGrade.ZHK > 1)
                    {
                        if (CoordinateTool.IsInRect(CoordinateTool.Rtf2Rect(this.ResultBox1,Vector3.one), Props.ResultItem[i].Trans.anchoredPosition3D))
                            tmp.Add(Props.ResultItem[i]);
                        else if (CoordinateTool.IsInRect(CoordinateTool.Rtf2Rect(this.ResultBox2, Vector3.one), Props.ResultItem[i].Trans.anchoredPosition3D))
                            tmp2.Add(Props.ResultItem[i]);
                    }
                    else tmp.Add(Props.ResultItem[i]);
                }
            }
            this.box1Items = (ImgCBox[])tmp.ToArray(typeof(ImgCBox));
            this.box2Items = (ImgCBox[])tmp2.ToArray(typeof(ImgCBox));

            System.Array.Sort(box1Items, new ImgCBoxSortAsc());
            System.Array.Sort(box2Items, new ImgCBoxSortAsc());
        }
        catch (System.Exception ex)
        {
            Debug.LogError(ex.Message);
        }
    }

    public void ShowResultNum(int index)
    {
        try
        {
            // index runs across box 1 then box 2. Example: with 4 cells in box 1, index 5 is box
            // 2's second cell, captioned "6" for Count and "2" otherwise.
            if (index < box1Items.Length)
            {
                this.box1Items[index].Num.NumType = 1;
                this.box1Items[index].ShowMode = enum_ImageMode.NumBkAndItem;
                this.box1Items[index].SetCaption((index + 1).ToString());
            }
            else
            {
                this.box2Items[index - box1Items.Length].Num.NumType = NumberType.IntPositive;
                this.box2Items[index - box1Items.Length].ShowMode = enum_ImageMode.NumBkAndItem;
                if (this.CurGrade.SF == enum_Calculation.Count)
                    this.box2Items[index - box1Items.Length].SetCaption((index + 1).ToString());
                else this.box2Items[index - box1Items.Length].SetCaption((index - box1Items.Length + 1).ToString());
            }
        }
        catch (System.Exception ex)
        {
            Debug.LogError(ex.Message);
        }
    }

    public void ResultMaker(ImgCBox item,Vector3 pos, Rect rc,string rtag)
    {
        try
        {
            int j = 0;
            // Converts the item position into the boat's frame: subtract BoatRect's position and
            // divide by UIScale.x, which is also used for y.
            Vector3 newpos = pos - BoatRect.anchoredPosition3D;
            newpos.x = newpos.x / ImageTool.UIScale.x;
            newpos.y = newpos.y / ImageTool.UIScale.x;
            for (int i = 0, n = this.TmpResultItem.Length; i < n; i++)
            {
                Rect r = CoordinateTool.Rtf2Rect(newpos, rc, this.Props.ResultScale);
                // Each result cell inside the item's rect, scaled by ResultScale, takes the tag
                // and the next sprite from the item, so the j-th covered cell gets sprite j.
                if (CoordinateTool.IsInRect(r, TmpResultItem[i].Trans.anchoredPosition3D))
                {
                    this.TmpResultItem[i].MyTag = rtag;
                    this.TmpResultItem[i].Item1.sprite = item.GetItemSprite()[j];
                    j++;
                }
            }
        }
        catch (System.Exception ex)
        {
            Debug.LogError(ex.Message);
        }
    }

    public int SortGrid()
    {
        try
        {

            int index = 0;
            // Sorts Props.TargetItem in place and counts active, non-null entries; Selected
            // indexes into this same order.
            System.Array.Sort(Props.TargetItem, new ImgCBoxSortAsc());
            for (int i = 0, j = Props.TargetItem.Length; i < j; i++)
            {
                if (Props.TargetItem[i] == null || !Props.TargetItem[i].gameObject.activeSelf)
                    continue;
                index++;
            }

            return index;
        }
        catch (System.Exception ex)
        {
            Debug.LogError(ex.Message);
            return 0;
        }
    }


    public void Selected(int index, out ImgCBox selectBox)
    {
        selectBox = null;
        try
        {
            int j = 0;
            // index counts only active non-null items in the current array order; every other
            // active item is set to Normal, and selectBox stays null if index is beyond the count.
            if (Props.TargetItem == null || Props.TargetItem.Length <= 0) return;
            for (int i = 0, n = Props.TargetItem.Length; i < n; i++)
            {
                if (Props.TargetItem[i] == null || !Props.TargetItem[i].gameObject.activeSelf)
                    continue;
                if (index == j)
                {
                    Props.TargetItem[i].SelectMode = enum_SelectMode.Select;
                    tmpTargetIndex = this.indexOfTmpTarget(Props.TargetItem[i]);
                    selectBox = Props.TargetItem[i];
                }
                else Props.TargetItem[i].SelectMode = enum_SelectMode.Normal;
                j++;
            }
        }
        catch (System.Exception ex)
        {
            Debug.LogError(ex.Message);
        }
    }

    public bool GetTargetPos(out Vector3 newpos)
    {
        newpos = Vector3.zero;
        try
        {
            // Last target grid cell, where removeTaget places an item taken out of the boat.
            newpos = this.Props.TargetgridPoints[this.Props.TargetGridCol * this.Props.TargetGridRow - 1];
            return true;
        }
        catch (System.Exception ex)
        {
            Debug.LogError(ex.Message);
            return false;
        }
    }

    /// <summary>
    /// Finds count consecutive result cells around a grid point, trying a window centred on it,
    /// then one ending at it, then one starting at it, and returns the first that isCorrectPos
    /// accepts. Example: count 3 at index 7 tries 6–8, then 5–7, then 7–9. Returns false when pos
    /// is not a result grid point or no window fits.
    /// </summary>
    private bool getResultNearPoint(string exclude,Vector3 pos,int count, out Vector3[] points)
    {
        points = new Vector3[count];
        try
        {
            int index = -1;
            if (!ItemTool.IsExistsPos(Props.ResultgridPoints, pos, out index))
                return false;
            Vector3[]
                points1 = new Vector3[count],
                points2 = new Vector3[count],
                points3 = new Vector3[count];

            // The bounds checks keep the copies inside the array; a window that crosses rows is
            // rejected later by isCorrectPos.
            if (index - count / 2 >= 0 && index + count / 2 < Props.ResultgridPoints.Length)
            {
                System.Array.Copy(Props.ResultgridPoints, index - count / 2, points2, 0, count);
                if (isCorrectPos(points2,exclude))
                {
                    points = points2;
                    return true;
                }
            }

            if (index - count + 1 >= 0)
            {
                System.Array.Copy(Props.ResultgridPoints, index - count + 1, points1, 0, count);
                if (isCorrectPos(points1, exclude))
                {
                    points = points1;
                    return true;
                }
            }

            if (index + count <= Props.ResultgridPoints.Length)
            {
                System.Array.Copy(Props.ResultgridPoints, index, points3, 0, count);
                if (isCorrectPos(points3, exclude))
                {
                    points = points3;
                    return true;
                }
            }

            return false;
        }
        catch (System.Exception ex)
        {
            Debug.LogError(ex.Message);
            return false;
        }
    }

    private bool isCorrectPos(Vector3[] points,string exclude)
    {
        try
        {
            for (int j = 0, cnt = points.Length; j < cnt; j++)
            {
                // A change in y means the window wraps to another row, which an expanded item
                // cannot span.
                if (j > 0 && points[j].y != points[j - 1].y) return false;
                // ResultgridPoints are measured from the docked position, so that offset is
                // removed and the same UIScale.x division as ResultMaker is applied before looking
                // up the cell.
                Vector3 newpos = points[j] - BoatObj.DockedPos;

                newpos.x = newpos.x / ImageTool.UIScale.x;
                newpos.y = newpos.y / ImageTool.UIScale.x;
                var box = ItemTool.FindItemByPostion(Props.ResultItem, newpos);
                if (box != null)
                {
                    // Any tag marks the cell taken, including "R" from pre-placed items; a point
                    // with no cell found counts as free.
                    if (box.MyTag.ToString() != string.Empty)
                        return false;
                }
            }
            return true;
        }
        catch (System.Exception ex)
        {
            Debug.LogError(ex.Message);
            return false;
        }
    }

    private void TargetMaker(ImgCBox item, Vector3 pos)
    {
        try
        {
            // Tags by which box's grid contains pos; a point in neither keeps its current tag. The
            // background then follows the same rule as setSprite.
            if (ItemTool.IsExistsPos(box1pos, pos))
                item.MyTag = "1";
            else if (ItemTool.IsExistsPos(box2pos, pos))
                item.MyTag = "2";
            if (item.BoxMode == enum_ImgCBoxMode.Normal)
                item.BackGround.sprite = this.BoxBack[0];
            else item.BackGround.sprite = this.BoxBack[item.ItemCount - 1];
        }
        catch (System.Exception ex)
        {
            Debug.LogError(ex.Message);
        }
    }

    public int GetResultCount()
    {
        try
        {
            int count = 0;
            for (int i = 0, j = Props.TargetItem.Length; i < j; i++)
            {
                // Sums item counts of active tagged items, so pre-placed items add one each and
                // dragged ones add their ItemCount; -1 signals an exception.
                if (Props.TargetItem[i].gameObject.activeSelf && Props.TargetItem[i].MyTag.ToString()!=string.Empty)
                    count += Props.TargetItem[i].ItemCount;
            }
            return count;
        }
        catch (System.Exception ex)
        {
            Debug.LogError(ex.Message);
            return -1;
        }
    }

    /// <summary>
    /// 放下物件：放进船里（1，移到 newPos 占的格子）、回到原位（0），或从船里拿回目标栏（-1，已放好）
    /// </summary>
    public void ChangeResult(ImgCBox item, Vector3 pos, out Vector3 newPos, out int moveType)
    {
        newPos = pos;
        moveType = 0;
        try
        {
            Vector3[] points;
            // Inside the boat polygon the drop snaps to the nearest result cell and needs a free
            // run of ItemCount cells in one row; if none fits, moveType stays 0 while newPos holds
            // whatever GetNearPointInGrid wrote.
            if (CoordinateTool.IsInPolygons(_RectPolygons, pos))
            {
                if (ItemTool.GetNearPointInGrid(Props.ResultgridPoints, pos, Props.ResultScale.x, out newPos)
                    && getResultNearPoint(_ResultTag, newPos, item.ItemCount, out points))
                {
                    // Centre of the run; example: cells at x 100, 120 and 140 give 120.
                    newPos = (points[0] + points[points.Length - 1]) * 0.5f;
                    item.BoxMode = enum_ImgCBoxMode.Expand;
                    item.Trans.localScale = Props.ResultScale;
                    // An untagged item comes from the target grid and triggers the shift and
                    // replacement; a tagged one is moving within the boat and is only re-tagged
                    // for its new box.
                    if (item.MyTag.ToString() == string.Empty)
                        addNewTarget(item, points[0]);
                    else
                        TargetMaker(item, points[0]);
                    moveType = 1;
                }
            }
            else if (item.MyTag.ToString() != string.Empty)
            {
                // Dropped outside the boat, a boat item returns to normal mode and target scale
                // before removeTaget sends it back; an untagged item dropped outside keeps
                // moveType 0 and newPos equal to pos.
                item.BoxMode = enum_ImgCBoxMode.Normal;
                item.Trans.localScale = Props.TargetScale;
                removeTaget(item);
                moveType = -1;
            }
        }
        catch (System.Exception ex)
        {
            Debug.LogError(ex.Message);
        }
    }
}
