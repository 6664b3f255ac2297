using System;
using UnityEngine;

[Serializable]
public class MakeXHC : MakeObjInGrid
{
    public bool ShowAnimalInDragon;

    public RectTransform TopParent;
    public RectTransform SourceParent;

    public RectTransform ResultBox;
    public RectTransform TargetBox;
    public RectTransform SourceBox;
    public RectTransform RectBox;

    public ImgCBox ResultValue;

    public XHCGrade CurGrade;
    public RectTransform DragonRect;
    public Dragon DragonObj;

    private string _ResultTag = "R";
    private string _ResultKQTag = "KQ";

    private ImgCBox selectItem;

    private Vector3[] _RectPolygons;

    private int[] _KQValue;
    private int[] _arr;

    float scaley = 1;
    float scalex = 1;
    float scale = 1;

    private void showTarget(ImgCBox item, bool show)
    {
        item.Item1.enabled = show;
        item.NumObj.SetActive(show);
    }

    public override Grade GetCurGrade()
    {
        return CurGrade;
    }

    public override void InitPlace()
    {
        try
        {
            if (_RectPolygons == null || _RectPolygons.Length <= 0)
                _RectPolygons = CoordinateTool.MakeRectPoly(CoordinateTool.Rtf2Rect(RectBox, Vector2.one));

            Props.ResultCount = CurGrade.XLSJ.Length - 1;
            Props.ResultgridPoints = DragonObj.GetResultPos(Props.ResultCount);
            Props.ResultScale = new Vector3(DragonObj.BodyW / BaseItem.ItemSize, DragonObj.BodyH / BaseItem.ItemSize, 1);

            Props.TargetGridCol = CurGrade.XLKQ + 1;
            Props.TargetgridPoints = CoordinateTool.GetPoints(TargetBox, Props.TargetGridRow, Props.TargetGridCol, TargetBox.localScale);

            scaley = TargetBox.rect.height / Props.TargetGridRow / BaseItem.ItemSize;
            scalex = TargetBox.rect.width / Props.TargetGridCol / BaseItem.ItemSize;
            scale = Mathf.Min(scalex, scaley);
            Props.TargetScale = new Vector3(scale, scale, 1);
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
            TmpResultItem = new ImgCBox[CurGrade.XLSJ.Length - 1];

            for (int i = 0; i < (CurGrade.XLSJ.Length - 1); i++)
            {
                TmpResultItem[i] = Props.ResultItem[i];
                TmpResultItem[i].SetValue(CurGrade.XLSJ[i].ToString());
                TmpResultItem[i].MyTag = _ResultTag;
                TmpResultItem[i].BackGround.enabled = false;
            }

            //选出哪些是空缺
            _KQValue = new int[CurGrade.XLKQ + 1];
            _KQValue[CurGrade.XLKQ] = CurGrade.XLSJ[CurGrade.XLSJ.Length - 1];

            int kqIndex = 0;
            while (kqIndex < CurGrade.XLKQ)
            {
                int index = DataTool.Random(0, TmpResultItem.Length);
                if (TmpResultItem[index].MyTag.ToString() != _ResultKQTag)
                {
                    TmpResultItem[index].MyTag = _ResultKQTag;
                    TmpResultItem[index].BackGround.enabled = true;
                    _KQValue[kqIndex] = Convert.ToInt32(TmpResultItem[index].ItemValue);
                    kqIndex += 1;
                }
            }

            TmpResultgridPoints = new Vector3[CurGrade.XLKQ];
            DragonObj.InitbodyData(TmpResultItem, ref TmpResultgridPoints);

            CorrectTargetPos = TmpResultgridPoints[0];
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
            TmpTargetgridPoints = new Vector3[Props.TargetgridPoints.Length];

            _arr = DataTool.RandomArrar(
                Props.TargetgridPoints.Length,
                0,
                Props.TargetgridPoints.Length);

            for (int i = 0; i < Props.TargetgridPoints.Length; i++)
            {
                TmpTargetgridPoints[i] = Props.TargetgridPoints[_arr[i]];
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
            percount = CurGrade.XLKQ + 1;
            TmpTargetItem = new ImgCBox[percount];

            for (int i = 0; i < percount; i++)
            {
                TmpTargetItem[i] = Props.TargetItem[i];
                TmpTargetItem[i].Enable = true;
                TmpTargetItem[i].Trans.SetParent(SourceParent);

                TmpTargetItem[i].MyTag = _ResultKQTag;

                TmpTargetItem[i].Item1.enabled = true;
                TmpTargetItem[i].CaptionItem.enabled = false;

                TmpTargetItem[i].ItemCount = 1;
                TmpTargetItem[i].Num.NumType = NumberType.IntPositive;
                TmpTargetItem[i].ShowMode = enum_ImageMode.NumAndItem;
                TmpTargetItem[i].SetValue(_KQValue[i].ToString());
                TmpTargetItem[i].SetCaption(_KQValue[i].ToString());

                SetTargetSprite(TmpTargetItem[i], CurGrade.WJ);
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
            RandomTargetPos();
            RandomTarget(0);

            for (int i = 0; i < TmpTargetItem.Length; i++)
            {
                if (TmpTargetItem[i].ItemValue == _KQValue[0].ToString())
                {
                    CorrectSourcePos = TmpTargetgridPoints[i];
                }
                TmpTargetItem[i].Trans.anchoredPosition3D = SourceBox.anchoredPosition3D;
                TmpTargetItem[i].Trans.localScale = Props.TargetScale;
                ItemTool.AutoMove(TmpTargetItem[i].MoveControl, TmpTargetgridPoints[i], true, true, 0.02f);
            }
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message);
        }
    }

    public override void Reset()
    {
        try
        {
            base.Reset();
            DragonObj.ClearData();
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

            RandomResult(0);

            DrawTarget(0);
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
            TargetBox.gameObject.SetActive(false);

            for (int i = 0, k = TmpTargetItem.Length; i < k; i++)
            {
                ItemTool.AutoMove(
                    TmpTargetItem[i].MoveControl,
                    new Vector3(TmpTargetItem[i].Trans.anchoredPosition3D.x - 2000, TmpTargetItem[i].Trans.anchoredPosition3D.y), true, true, 0.02f);
            }
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message);
        }
    }

    #region 获取选择结果

    public override ImgCBox GetSelectedTarget()
    {
        try
        {
            selectItem = DragonObj.GetSelectBody();
            if (selectItem != null)
            {
                for (int i = 0, k = TmpTargetItem.Length; i < k; i++)
                {
                    if (selectItem.Caption == TmpTargetItem[i].Caption && TmpTargetItem[i].MyTag.ToString() == _ResultTag)
                    {
                        showTarget(TmpTargetItem[i], true);
                        DragonObj.ShowBodyData(selectItem, false);
                        return TmpTargetItem[i];
                    }
                }
            }
            else
            {
                for (int i = 0; i < TmpTargetItem.Length; i++)
                {
                    if (TmpTargetItem[i].gameObject.activeSelf
                        && TmpTargetItem[i].SelectMode == enum_SelectMode.Select && TmpTargetItem[i].MoveControl.IsOk)
                    {
                        return TmpTargetItem[i];
                    }
                }
            }

            return null;
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message);

            return null;
        }
    }

    public override ImgCBox GetSelectedResult()
    {
        try
        {
            ResultValue.SetValue("-1");

            ImgCBox[] body = DragonObj.GetBody();
            if (body == null || body.Length < 0) return ResultValue;

            for (int i = 0, k = body.Length; i < k; i++)
            {
                if (body[i].MyTag != null && body[i].MyTag.ToString() == _ResultKQTag)
                {
                    if (body[i].ItemValue != body[i].Caption)
                    {
                        return ResultValue;
                    }
                }
            }

            ResultValue.SetValue("999");

            return ResultValue;
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message);

            return null;
        }
    }

    public void ChangeResult(ImgCBox item, out Vector3 newPos, out int result)
    {
        result = 1;
        newPos = Vector3.zero;

        try
        {
            bool b = CoordinateTool.IsInPolygons(_RectPolygons, item.Trans.anchoredPosition3D);

            Vector3 sc;

            if (b)
            {
                sc = Props.ResultScale;
            }
            else
            {
                sc = Props.TargetScale;
            }

            var hasNewPos = ItemTool.GetNearPointInGrid(
                b ? TmpResultgridPoints : Props.TargetgridPoints,
                item.Trans.anchoredPosition3D,
                sc.x,
                out newPos);

            var itemAtNewPos = ItemTool.FindItemByPostion(TmpTargetItem, newPos);

            if (b)
            {
                if (!hasNewPos || (itemAtNewPos != null && itemAtNewPos.MyTag.ToString() == _ResultTag))
                {
                    result = 0;

                    if (item.MyTag.ToString() == _ResultTag)
                    {
                        showTarget(item, ShowAnimalInDragon);

                        if (selectItem != null)
                        {
                            DragonObj.ShowBodyData(selectItem, true);
                        }
                    }
                }
                else
                {
                    if (selectItem != null)
                    {
                        selectItem.SetCaption(string.Empty);
                    }

                    showTarget(item, ShowAnimalInDragon);
                    DragonObj.SetBodyCaption(newPos, item.Caption);
                    item.MyTag = _ResultTag;
                }
            }
            else
            {
                if (!hasNewPos || (itemAtNewPos != null && itemAtNewPos.MyTag.ToString() == _ResultKQTag))
                {
                    if (item.MyTag.ToString() == _ResultTag)
                    {
                        showTarget(item, ShowAnimalInDragon);

                        if (selectItem != null)
                        {
                            DragonObj.ShowBodyData(selectItem, true);
                        }
                    }

                    result = 0;
                }
                else
                {
                    item.MyTag = _ResultKQTag;

                    if (selectItem != null)
                    {
                        selectItem.SetCaption(string.Empty);
                    }
                }
            }
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message);
        }
    }

    public bool IsComplete()
    {
        try
        {
            ImgCBox[] body = DragonObj.GetBody();
            if (body == null || body.Length < 0) return false;

            for (int i = 0, k = body.Length; i < k; i++)
            {
                if (body[i].MyTag != null && body[i].MyTag.ToString() == _ResultKQTag)
                {
                    if (string.IsNullOrEmpty(body[i].Caption))
                    {
                        return false;
                    }
                }
            }

            return true;
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message);

            return false;
        }
    }

    public bool Check(out int toBeFilled)
    {
        toBeFilled = CurGrade.XLKQ;

        try
        {
            bool result = true;

            ImgCBox[] body = DragonObj.GetBody();
            if (body == null || body.Length < 0) return false;

            for (int i = 0, k = body.Length; i < k; i++)
            {
                if (body[i].MyTag != null && body[i].MyTag.ToString() == _ResultKQTag)
                {
                    if (!string.IsNullOrEmpty(body[i].Caption))
                    {
                        toBeFilled = toBeFilled - 1;
                    }

                    if (body[i].ItemValue != body[i].Caption)
                    {
                        result = false;
                    }
                }
            }

            return result;
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message);
            
            return false;
        }
    }

    public void SetState(bool enable)
    {
        try
        {
            for (int i = 0, k = TmpTargetItem.Length; i < k; i++)
            {
                TmpTargetItem[i].Enable = enable;
            }
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message);
        }
    }

    public int GetXLQSBodyIndex()
    {
        try
        {
            ImgCBox[] body = DragonObj.GetBody();
            if (body == null || body.Length < 0) return -1;

            for (int i = 0, k = body.Length; i < k; i++)
            {
                if (!string.IsNullOrEmpty(body[i].Caption))
                {
                    return i;
                }
            }

            return -1;
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message);

            return -1;
        }
    }

    public void ShowResultNum(int index)
    {
        try
        {
            ImgCBox[] body = DragonObj.GetBody();

            if (body == null || body.Length < 0) return;
            DragonObj.HighlightBody(body[index]);
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message);
        }
    }

    #endregion
}
