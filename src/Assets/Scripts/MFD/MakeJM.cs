using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[Serializable]
public class MakeJM : MakeObjInGrid
{
    public string DropDownSound;
    public RectTransform Box;
    public RectTransform Box1;
    public RectTransform Box2;
    public RectTransform Box3;

    public RectTransform ResultBox;
    public RectTransform SourceBox;

    public GameObject Add;
    public GameObject Subtract;

    public JMGrade CurGrade;

    public Sprite BtnSprite;
    public Sprite BtnSelectSprite;

    public float deltaTime;
    public float deltaSpeed;

    private int _T1Count;
    private int _T2Count;

    public int Result
    {
        get
        {
            // Count and Addition both total the two groups. Subtraction takes the second from the
            // first. Any other mode returns the last computed value.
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

    float scaley = 1;
    float scalex = 1;
    float scale = 1;

    private Vector3[] box1pos;
    private Vector3[] box2pos;

    private ImgCBox[] box1Items;
    private ImgCBox[] box2Items;

    private int[] _ResultNum;
    private int[] _arr;
    private int[] _nums;
    private int _Result;

    public override Grade GetCurGrade()
    {
        return CurGrade;
    }

    public override ImgCBox AddItem(PicItem p, Vector3 scale, bool silhouette)
    {
        var item = ImageTool.AddImgCBox(p.Name, p.Caption, p.Value, p.ImgMode, Vector3.zero, scale, Props.UseScreenPos, true);

        item.BackGround.sprite = BtnSprite;
        item.SelectImg.sprite = BtnSelectSprite;
        // Items are created hidden with a count of 0 and only become visible once a draw positions
        // them.
        item.ItemCount = 0;
        item.gameObject.SetActive(false);
        item.transform.SetParent(ItemParent);

        if (silhouette)
        {
            ImageTool.SetSilhouette(item.transform, silhouette);
        }

        return item;
    }

    public override void InitPlace()
    {
        try
        {
            switch (CurGrade.ZHK)
            {
                case 1:
                    Box3.gameObject.SetActive(true);
                    Props.TargetGridRow = 3;
                    Props.TargetGridCol = 4;

                    // Takes the smaller of the per-cell width and height ratios so an item fits
                    // its cell without distorting. For example, a 300-high, 800-wide Box3 with
                    // ItemSize 100 gives min(2, 1) = 1.
                    scaley = Box3.rect.height / Props.TargetGridRow / BaseItem.ItemSize;
                    scalex = Box3.rect.width / Props.TargetGridCol / BaseItem.ItemSize;
                    scale = Mathf.Min(scalex, scaley);
                    Props.TargetScale = new Vector3(scale, scale, 1);

                    box1pos = CoordinateTool.GetPoints(Box3, Props.TargetGridRow, Props.TargetGridCol, Box.localScale);
                    Props.TargetgridPoints = box1pos;

                    break;

                case 2:
                case 210:
                    Box1.gameObject.SetActive(true);
                    Box2.gameObject.SetActive(true);

                    Props.TargetGridRow = 5;
                    Props.TargetGridCol = 2;

                    box1pos = CoordinateTool.GetPoints(Box1, Props.TargetGridRow, Props.TargetGridCol, Box.localScale);
                    box2pos = CoordinateTool.GetPoints(Box2, Props.TargetGridRow, Props.TargetGridCol, Box.localScale);

                    // Box1's points come first and Box2's follow, and RandomTargetPos depends on
                    // that split.
                    Props.TargetgridPoints = new Vector3[box1pos.Length + box2pos.Length];
                    box1pos.CopyTo(Props.TargetgridPoints, 0);
                    box2pos.CopyTo(Props.TargetgridPoints, box1pos.Length);

                    scaley = Box1.rect.height / Props.TargetGridRow / BaseItem.ItemSize;
                    scalex = Box1.rect.width / Props.TargetGridCol / BaseItem.ItemSize;
                    scale = Mathf.Min(scalex, scaley);
                    Props.TargetScale = new Vector3(scale, scale, 1);
                    break;
            }

            // The answer row is one row of DA cells, so width is divided by DA but height is not.
            scaley = ResultBox.rect.height / BaseItem.ItemSize;
            scalex = ResultBox.rect.width / CurGrade.DA / BaseItem.ItemSize;
            scale = Mathf.Min(scalex, scaley);
            Props.ResultScale = new Vector3(scale, scale, 1);
            Props.ResultgridPoints = CoordinateTool.GetPoints(
                ResultBox, 
                1,
                CurGrade.DA,
                Box.localScale);
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message);
        }
    }

    public override void RandomTargetPos()
    {
        try
        {
            // Sized for ZDS, so this relies on _T1Count + _T2Count equalling ZDS, which refresh
            // keeps.
            TmpTargetgridPoints = new Vector3[CurGrade.ZDS];
            // Target cells are split into a low range and a high range. For the two-box layout the
            // first half of TargetgridPoints is Box1's, so the first group lands in Box1 and the
            // second in Box2. Raising split to _T1Count keeps the first range large enough, e.g.
            // 12 Box3 cells give a half of 6, but 10 first-group items need split = 10.
            int split = Mathf.Max(Props.TargetgridPoints.Length / 2, _T1Count);
            _arr = DataTool.RandomArrar(_T1Count, 0, split);
            for (int i = 0; i < _T1Count; i++)
            {
                TmpTargetgridPoints[i] = Props.TargetgridPoints[_arr[i]];
            }

            if (_T2Count > 0)
            {
                _arr = DataTool.RandomArrar(_T2Count, split, Props.TargetgridPoints.Length);

                for (int i = 0; i < _T2Count; i++)
                {
                    TmpTargetgridPoints[_T1Count + i] = Props.TargetgridPoints[_arr[i]];
                }
            }
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message);
        }
    }

    public override void RandomTarget(int percount)
    {
        try
        {
            TmpTargetItem = new ImgCBox[percount];

            for (int i = 0; i < percount; i++)
            {
                TmpTargetItem[i] = Props.TargetItem[i];
                TmpTargetItem[i].MoveControl.enabled = false;
                TmpTargetItem[i].ItemCount = 1;
                TmpTargetItem[i].Enable = false;
                TmpTargetItem[i].ShowMode = enum_ImageMode.OnlyItem;
                TmpTargetItem[i].BoxMode = enum_ImgCBoxMode.Normal;
                SetTargetSprite(TmpTargetItem[i], CurGrade.WJ);
            }
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message);
        }
    }

    public override void RandomResult(int percount)
    {
        try
        {
            _ResultNum = new int[CurGrade.DA];

            int tempnum = 0;

            if (Result <= 0)
            {
                tempnum = 0;
            }
            else
            {
                // Builds DA consecutive answer choices around Result. For example, Result 7 and DA
                // 5 start at 7 - 2 = 5, giving 5..9. When that start would be zero or negative it
                // becomes 1, which still includes Result because Result is then at most DA/2.
                tempnum = Result - (CurGrade.DA / 2) > 0 ? Result - (CurGrade.DA / 2) : 1;
            }
            for (int i = 0; i < CurGrade.DA; i++)
            {
                _ResultNum[i] = tempnum + i;
            }

            TmpResultItem = new ImgCBox[CurGrade.DA];

            for (int i = 0; i < CurGrade.DA; i++)
            {
                TmpResultItem[i] = Props.ResultItem[i];
                TmpResultItem[i].MoveControl.enabled = false;
                TmpResultItem[i].ItemCount = 1;
                TmpResultItem[i].Enable = true;
                // Digits below 10 use the grade's number sprite; larger values fall back to
                // drawing the number.
                if (_ResultNum[i] < 10)
                    SetResultSprite(TmpResultItem[i], _ResultNum[i], CurGrade.SZ);
                else
                {
                    TmpResultItem[i].Num.NumType = NumberType.IntPositive;
                    TmpResultItem[i].ShowMode = enum_ImageMode.Num;
                }
                TmpResultItem[i].SetCaption(_ResultNum[i].ToString());
                // The value string is what DrawResult compares against Result.ToString() to find
                // the correct choice.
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
            RandomResult(Props.ResultCount);
            RandomResultPos();

            for (int i = 0; i < Props.ResultCount; i++)
            {
                Vector3 t = TmpResultgridPoints[i];
                // Each choice starts at x = -1200 and slides in to its grid point, with later
                // choices given larger (i + 1) * deltaSpeed values.
                t.x = -1200;

                TmpResultItem[i].Trans.anchoredPosition3D = t;
                TmpResultItem[i].Trans.localScale = Props.ResultScale;

                // The correct choice's grid point becomes both the correct target and source
                // position.
                if (TmpResultItem[i].ItemValue == Result.ToString())
                {
                    CorrectTargetPos = TmpResultgridPoints[i];
                    CorrectSourcePos = TmpResultgridPoints[i];
                }

                ItemTool.AutoMove(TmpResultItem[i].MoveControl, TmpResultgridPoints[i], true, true, (i + 1) * deltaSpeed, deltaTime);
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
            RandomTarget(CurGrade.ZDS);
            RandomTargetPos();

            // Sorting reorders the points after the box split, so index no longer tells the box.
            // The tag below is therefore taken from whether the point is one of Box1's.
            Array.Sort(TmpTargetgridPoints, new Vecter3SortDesc());

            for (int i = 0; i < CurGrade.ZDS; i++)
            {
                Vector3 t = TmpTargetgridPoints[i];
                // Targets start at y = 900 and drop in one after another, each delayed by i *
                // deltaTime with its own drop sound.
                t.y = 900;
                TmpTargetItem[i].Trans.anchoredPosition3D = t;

                if (ItemTool.IsExistsPos(box1pos, TmpTargetgridPoints[i]))
                {
                    TmpTargetItem[i].MyTag = "1";
                }
                else
                {
                    TmpTargetItem[i].MyTag = "2";
                }
                
                TmpTargetItem[i].Trans.localScale = Props.TargetScale;

                ItemTool.AutoMove(TmpTargetItem[i].MoveControl, TmpTargetgridPoints[i], true, true, (i + 1) * deltaSpeed, i * deltaTime);
                ItemTool.AutoSound(TmpTargetItem[i].SoundControl, DropDownSound, false, i * deltaTime);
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
            // Counts, grids and ResultCount must be set up before either draw reads them.
            refresh();

            DrawTarget(0);
            DrawResult();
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
            Array.Sort(TmpResultItem, new ImgCBoxSortAsc());

            for (int i = 0; i < Props.ResultCount; i++)
            {
                Vector3 t = TmpResultItem[i].Trans.anchoredPosition3D;
                // Result choices leave toward x = 1200, the opposite side from where they entered.
                t.x = 1200;

                TmpResultItem[i].Trans.localScale = Props.ResultScale;

                ItemTool.AutoMove(TmpResultItem[i].MoveControl, t, true, true, (i + 1) * deltaSpeed, i * deltaTime);
            }

            Array.Sort(TmpTargetItem, new ImgCBoxSortDesc());
            for (int i = 0; i < CurGrade.ZDS; i++)
            {
                Vector3 t = TmpTargetItem[i].Trans.anchoredPosition3D;
                t.y = -900;

                TmpTargetItem[i].Trans.localScale = Props.TargetScale;

                // The extra 1 on the delay holds the targets back until after the result choices
                // have started leaving.
                ItemTool.AutoMove(TmpTargetItem[i].MoveControl, t, true, true, (i + 1) * deltaSpeed, 1 + i * deltaTime);
                ItemTool.AutoSound(TmpTargetItem[i].SoundControl, DropDownSound, false, 1 + i * deltaTime);
            }
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message);
        }
    }

    public void ResetBox()
    {
        try
        {
            Add.SetActive(false);
            Subtract.SetActive(false);

            Box1.gameObject.SetActive(false);
            Box2.gameObject.SetActive(false);
            Box3.gameObject.SetActive(false);
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message);
        }
    }

    public void SortTargetNum()
    {
        try
        {
            ArrayList Box1Items = new ArrayList();
            ArrayList Box2Items = new ArrayList();

            // Splits targets by the box tag set in DrawTarget. ShowTargetNum needs this run first.
            for (int i = 0, k = TmpTargetItem.Length; i < k; i++)
            {
                if (TmpTargetItem[i].MyTag.ToString() == "1")
                {
                    Box1Items.Add(TmpTargetItem[i]);
                }
                else
                {
                    Box2Items.Add(TmpTargetItem[i]);
                }
            }

            box1Items = (ImgCBox[])Box1Items.ToArray(typeof(ImgCBox));
            box2Items = (ImgCBox[])Box2Items.ToArray(typeof(ImgCBox));

            Array.Sort(box1Items, new ImgCBoxSortAsc());
            Array.Sort(box2Items, new ImgCBoxSortAsc());
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message);
        }
    }

    public void SortGrid()
    {
        try
        {
            Array.Sort(Props.ResultItem, new ImgCBoxSortAsc());
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message);
        }
    }

    public ImgCBox Select(int index)
    {
        try
        {
            ImgCBox item = null;
            int j = 0;
            if (Props.ResultItem == null || Props.ResultItem.Length <= 0) return item;

            for (int i = 0, k = Props.ResultItem.Length; i < k; i++)
            {
                // The index counts only non-null, active choices. All others are reset to Normal,
                // and null is returned when nothing matches.
                if (Props.ResultItem[i] == null || !Props.ResultItem[i].gameObject.activeSelf) continue;
                if (index == j)
                {
                    Props.ResultItem[i].SelectMode = enum_SelectMode.Select;
                    item = Props.ResultItem[i];
                }
                else
                {
                    Props.ResultItem[i].SelectMode = enum_SelectMode.Normal;
                }
                j++;
            }

            return item;
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message);

            return null;
        }
    }

    public void ShowTargetNum(int index)
    {
        try
        {
            // The index runs across both boxes, Box1 first. For example, with 4 items in Box1,
            // index 5 is Box2's second item, captioned 6 when counting and 2 otherwise.
            if (index < box1Items.Length)
            {
                box1Items[index].Num.NumType = 1;
                box1Items[index].ShowMode = enum_ImageMode.NumAndItem;
                box1Items[index].SetCaption((index + 1).ToString());
            }
            else
            {
                box2Items[index - box1Items.Length].Num.NumType = NumberType.IntPositive;
                box2Items[index - box1Items.Length].ShowMode = enum_ImageMode.NumAndItem;

                if (CurGrade.SF == enum_Calculation.Count)
                {
                    box2Items[index - box1Items.Length].SetCaption((index + 1).ToString());
                }
                else
                {
                    box2Items[index - box1Items.Length].SetCaption((index - box1Items.Length + 1).ToString());
                }
            }
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message);
        }
    }

    public void SetState(bool enable)
    {
        try
        {
            for (int i = 0, k = TmpResultItem.Length; i < k; i++)
            {
                TmpResultItem[i].Enable = enable;
            }
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message);
        }
    }

    private void refresh()
    {
        try
        {
            // Must run before InitPlace and before the counts are read, since ZHK, DA, ZDS and SF
            // all come from the grade.
            CurGrade.MakeGrade();
            Props.ResultCount = CurGrade.DA;
            InitPlace();

            // Allocated here because the fixed-10 branches write into _nums directly instead of
            // receiving it from SplitNum.
            _nums = new int[2];

            switch (CurGrade.SF)
            {
                case enum_Calculation.Count:
                    if (CurGrade.ZHK > 1)
                    {
                        DataTool.SplitNum(CurGrade.ZDS, enum_Calculation.Addition, true, out _nums);

                        _T1Count = _nums[0];
                        _T2Count = _nums[1];
                    }
                    else
                    {
                        _T1Count = CurGrade.ZDS;
                        _T2Count = 0;
                    }
                    break;

                case enum_Calculation.Addition:
                    // A ZHK above 2, such as 210, fixes the first group at 10 and gives the rest
                    // of ZDS to the second.
                    if (CurGrade.ZHK > 2)
                    {
                        _nums[0] = 10;
                        _nums[1] = CurGrade.ZDS - _nums[0];
                    }
                    else
                    {
                        DataTool.SplitNum(CurGrade.ZDS, enum_Calculation.Addition, true, out _nums);
                    }
                    _T1Count = _nums[0];
                    _T2Count = _nums[1];

                    Add.SetActive(true);

                    break;

                case enum_Calculation.Subtraction:
                    if (CurGrade.ZHK > 2)
                    {
                        _nums[0] = 10;
                        _nums[1] = CurGrade.ZDS - _nums[0];
                    }
                    else
                    {
                        DataTool.SplitNum(CurGrade.ZDS, enum_Calculation.Subtraction, false, out _nums);
                    }
                    _T1Count = _nums[0];
                    _T2Count = _nums[1];
                    Subtract.SetActive(true);
                    break;
            }

            // Caps the first group at 10, the cell count of Box1's 5x2 grid, and moves the
            // overflow into the second group so the total stays ZDS.
            if (_T1Count > 10)
            {
                _T1Count = 10;
                _T2Count = CurGrade.ZDS - _T1Count;
            }
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message);
        }
    }
}
