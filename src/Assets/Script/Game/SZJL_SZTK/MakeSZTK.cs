/*
 * Builds the board for the SZTK fill-in exercise. A grade supplies a number ZDS, an operation SF
 * and a card count DA. InitPlace fills _SZ with the three numbers of the equation plus
 * distractors. DrawResult lays the cards on a randomly ordered result grid, and ChangeResult moves
 * a dropped card into or out of one of the SZ slot triggers, tagging it with the slot index.
 * Result then combines the cards tagged 0 and 1 with the grade's operation. BeginDraw fixes the
 * order: MakeGrade, then InitPlace, then DrawResult.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Xml.Serialization;

[Serializable]
public class MakeSZTK : MakeObjInGrid
{
  public SZTKGrade CurGrade;
	public RectTransform ResultRect;
	public RectTransform CalBoxRect;
	public MoveAuto CalBoxMove; //计算框移动控制
	public ItemTrigger[] SZ;
  public Sprite[] CalSprite;
  public Image CalTag;

	private int[] _PointArr;
	private int[] _SZ;
	private int _Index;

  public int Result
  {
    get
    {
      // Result rebuilds _SZ as a two-slot array holding the values found in slots 0 and 1. A slot
      // with no card counts as 0, and if two cards carry the same tag the later one wins.
      _SZ = new int[2];
      _Index = 0;
      for (int i = 0; i < this.TmpResultItem.Length; i++)
      {
        if (this.TmpResultItem[i].MyTag.ToString() == "0"||this.TmpResultItem[i].MyTag.ToString()=="1")
        {
          _SZ[Convert.ToInt32(this.TmpResultItem[i].MyTag)] = Convert.ToInt32(this.TmpResultItem[i].ItemValue);
          _Index++;
        }
      }
      // For example, a 7 in slot 0 and a 3 in slot 1 give 10 for addition and 4 for subtraction.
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

  /// <summary>
  /// 获取当前难度级数据
  /// </summary>
  /// <returns>The cur grade.</returns>
  public override Grade GetCurGrade ()
  {
    return CurGrade;
  }

  private float scaley = 1f;
  private float scalex = 1f;
  private float scale = 1f;
  /// <summary>
  /// 初始化摆放位置
  /// </summary>
  public override void InitPlace()
  {
    try
    {
			// This is the fixed end point used for the hand demonstration.
			CorrectTargetPos = new Vector3(512f, 50f, 0f);
      Props.ResultgridPoints = CoordinateTool.GetPoints(ResultRect, 1, CurGrade.DA,CalBoxRect.localScale);

      // The scale fits DA cards side by side in ResultRect. For example, an 800x100 rect with DA 4
      // and ItemSize 100 gives scalex 2 and scaley 1, so the scale is 1.
      scaley = ResultRect.rect.height / BaseItem.ItemSize;
      scalex = ResultRect.rect.width / CurGrade.DA / BaseItem.ItemSize;

      scale = Mathf.Min(scalex, scaley);

      Props.ResultScale = new Vector3(scale, scale, 1); 

      Props.ResultCount = CurGrade.DA;

      // DA must be at least 3, because slot 2 is always written.
      _SZ = new int[CurGrade.DA];
      if (CurGrade.SF == enum_Calculation.Addition)
      {
        CalTag.sprite = CalSprite[0];
        // For addition, the two parts from SplitNums become the addends and ZDS becomes the answer
        // card in slot 2.
        Array.Copy(DataTool.SplitNums(CurGrade.ZDS, 2), 0, _SZ, 0, 2);
        _SZ[2] = CurGrade.ZDS;
      }
      else
      {
        CalTag.sprite = CalSprite[1];
        // For subtraction, ZDS is the minuend and slot 2 holds the difference. For example, ZDS 7
        // and a drawn 3 leave 4.
        _SZ[0] = CurGrade.ZDS;
        _SZ[1] = DataTool.Random(1, CurGrade.ZDS, false);
        _SZ[2] = CurGrade.ZDS - _SZ[1];

      }

      if (CurGrade.DA > 3)
      {
        int[] tmp = new int[CurGrade.DA - 3];
        // The distractor numbers go after the three equation numbers. They are drawn from 1 up to
        // the larger of ZDS and DA, with _SZ passed to RandomArrar.
        tmp = DataTool.RandomArrar(CurGrade.DA - 3, 1, (CurGrade.ZDS >= CurGrade.DA ? CurGrade.ZDS : CurGrade.DA), _SZ, true);
        Array.Copy(tmp, 0, _SZ, 3, CurGrade.DA - 3);
      }

      for (int i = 0, _Count = SZ.Length; i < _Count; i++)
      {
        SZ[i].ClearItem();
      }

      // Parks the calculation box beyond the left screen edge so that ShowCalBox(true) can slide
      // it in. A 1024-wide screen and a 600-wide box give x = -812.
      CalBoxRect.anchoredPosition3D = new Vector3(-(ImageTool.UIScreen.x + CalBoxRect.sizeDelta.x) * 0.5f, 0, 0);

    }
    catch (Exception ex)
    {
      Debug.LogError(ex.Message);
    }
  }

  /// <summary>
  /// 设置物件状态
  /// </summary>
  public void SetState(bool enable)
  {
    for (int i = 0, _Count = this.TmpResultItem.Length; i < _Count; i++)
    {
      this.TmpResultItem[i].Enable = enable;
    }
  }

  /// <summary>
  /// 随机摆放位置
  /// </summary>
  public override void RandomResultPos()
  {
    try
    {
      // The random index array decides which grid point each card occupies.
      _PointArr = DataTool.RandomArrar(CurGrade.DA, 0, CurGrade.DA, false);
      this.TmpResultgridPoints = new Vector3[CurGrade.DA];
      for (int i = 0; i < CurGrade.DA; i++)
      {
        this.TmpResultgridPoints[i] = this.Props.ResultgridPoints[_PointArr[i]];
      }
    }
    catch (Exception ex)
    {
      Debug.LogError(ex.Message);
    }
  }

  /// <summary>
  /// 随机物件
  /// </summary>
  /// <param name="percont">部件个数</param>
  public override void RandomResult(int percont)
  {
    try
    {
      this.TmpResultItem = new ImgCBox[percont];
      for (int i = 0; i < percont; i++)
      {
        // Reuses the first percont pooled cards. Card i shows _SZ[i], so _SZ must hold at least
        // percont entries, as InitPlace guarantees for DA.
        this.TmpResultItem[i] = this.Props.ResultItem[i];
        this.TmpResultItem[i].ItemCount = 1;
        this.TmpResultItem[i].Enable = true;
        // An empty tag marks a card that sits on the grid rather than in a slot.
        this.TmpResultItem[i].MyTag = string.Empty;
        this.TmpResultItem[i].Num.NumType = NumberType.IntPositive;
        this.TmpResultItem[i].ShowMode = enum_ImageMode.NumAndItem;
        this.TmpResultItem[i].SetCaption(_SZ[i].ToString());
        this.TmpResultItem[i].SetValue(_SZ[i].ToString());
        this.SetTargetSprite(this.TmpResultItem[i], CurGrade.WJ);
      }
    }
    catch (Exception ex)
    {
      Debug.LogError(ex.Message);
    }
  }

  /// <summary>
  /// 绘制物件
  /// </summary>
  public override void DrawResult()
  {
    try
    {
      this.RandomResultPos();
      this.RandomResult(CurGrade.DA);

      for (int i = 0; i < CurGrade.DA; i++)
      {
				// Records where the answer card starts for the hand demonstration. If several
				// cards share that value, the last one wins.
				if(TmpResultItem[i].ItemValue == _SZ[2].ToString()){
					CorrectSourcePos=TmpResultgridPoints[i];
				}
        this.DrawItem(this.TmpResultItem[i], this.TmpResultgridPoints[i], this.Props.ResultScale);
      }
    }
    catch (Exception ex)
    {
      Debug.LogError(ex.Message);
    }
  }

  /// <summary>
  /// 获取靶对象
  /// </summary>
  /// <returns>The selected target.</returns>
  public override ImgCBox GetSelectedTarget()
  {
    try
    {
      for (int i = 0, _Count = this.TmpResultItem.Length; i < _Count; i++)
      {
        if (this.TmpResultItem[i].SelectMode == enum_SelectMode.Select)
          return this.TmpResultItem[i];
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
  /// 获取结果物件
  /// </summary>
  /// <returns>The selected result.</returns>
  public override ImgCBox GetSelectedResult()
  {
    try
    {
      for (int i = 0, _Count = this.TmpResultItem.Length; i < _Count; i++)
      {
        // Returns the card placed in slot trigger 2.
        if (this.TmpResultItem[i].MyTag.ToString() == "2")
          return this.TmpResultItem[i];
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
		/// 放置结果
		/// </summary>
		public Vector3 ChangeResult (ImgCBox item, out int result)
		{
				result = 0;
				try {
						// A card entering a slot is accepted only when the trigger counts at most
						// one object. The card is then tagged with the slot index and takes the
						// slot's scale and position. Otherwise move type 0 sends it back.
						for (int i=0,_Count=SZ.Length; i<_Count; i++) {
								if (SZ [i].CurMode == enum_SelectMode.Enter && SZ [i].TriggerObj == item.gameObject) {
										if (SZ [i].GetCount () <= 1) {
												result = 1;
												item.MyTag = i.ToString ();
												item.Trans.localScale = SZ [i].GetTrans ().localScale;
												SZ [i].CurMode = enum_SelectMode.Normal;
												return SZ [i].GetTrans ().anchoredPosition3D;
										} else {
												return Vector3.zero;
										}
								}
						}
			
						// A card leaving a slot goes to the first grid point for which
						// ExistsInPoint returns 0 or less, and its tag is cleared. With no free
						// point or no matching trigger, the result stays 0.
						for (int i=0,_Count=SZ.Length; i<_Count; i++) {
								if (SZ [i].CurMode == enum_SelectMode.Exit && SZ [i].TriggerObj == item.gameObject) {
										for (int j=0,_Count2=TmpResultgridPoints.Length; j<_Count2; j++) {
												if (ItemTool.ExistsInPoint (TmpResultItem, TmpResultgridPoints [j], Props.ResultScale) <= 0) {
														result = 1;
														item.MyTag = string.Empty;
														item.Trans.localScale = Props.ResultScale;
														SZ [i].CurMode = enum_SelectMode.Normal;
														return TmpResultgridPoints [j];
												}
										}
								}
						}

						return Vector3.zero;
				} catch (Exception ex) {
						Debug.LogError (ex.Message);
						return Vector3.zero;
				}
		}

  /// <summary>
  /// 退出绘制
  /// </summary>
  public override void ExitDraw()
  {
    try
    {
      this.ShowCalBox(false);
    }
    catch (Exception ex)
    {
      Debug.LogError(ex.Message);
    }
  }

  /// <summary>
  /// 开始绘制
  /// </summary>
  public override void BeginDraw()
  {
    try
    {
      // MakeGrade runs first because InitPlace and DrawResult read DA, ZDS and SF from the grade.
      CurGrade.MakeGrade();
      this.InitPlace();
      this.DrawResult();
    }
    catch (Exception ex)
    {
      Debug.LogError(ex.Message);
    }
  }

   /// <summary>
   /// 展示计算框
   /// </summary>
   /// <param name="enter">动画进入和退出</param>
  public void ShowCalBox(bool enter)
  {
    try
    {
      if (enter)
        ItemTool.AutoMove(CalBoxMove, Vector3.zero, true, true, 0.1f, 0);
      else
            ItemTool.AutoMove(CalBoxMove, new Vector3((ImageTool.UIScreen.x + CalBoxRect.sizeDelta.x) * 0.5f, 0, 0), true, true, 0.1f, 0);
        
    }
    catch (Exception ex)
    {
      Debug.LogError(ex.Message);
    }
  }
}
