/*
 * Builds the board for the SZZH number-composition exercise. BeginDraw clears the slot triggers,
 * rebuilds the grade, lays out the grid and the ZHK target positions, and splits ZDS into ZHK
 * parts. showValue then shows the first part as a fixed card and places ZHK-1 slot triggers on the
 * remaining positions. It fills _ResultNums with the missing parts followed by distractors, which
 * RandomResult writes onto the draggable cards. ChangeResult tags a card 1 when it enters a slot
 * and 0 when it returns to the grid, and GetSelectedResult adds the fixed part to every card
 * tagged 1.
 */
using UnityEngine;
using System;
using System.Xml.Serialization;

[Serializable]
public class MakeSZZH : MakeObjInGrid
{
		public SZZHGrade CurGrade;
		public ImgCBox TotalNum;
		public ImgCBox ResultNum;
		public RectTransform CalBoxRect;
		public MoveAuto CalBoxMove; //计算框移动控制
		public RectTransform ResultRect;
		public ItemTrigger[] SZ;
		public GameObject ZHK2;
		public GameObject ZHK3;
	
		private int[] _PointArr;
		private int[] _SplitNums;
		private int[] _ResultNums;
		private int tmpValue;
	
		public void Init ()
		{
				try {
						TotalNum.ShowMode = enum_ImageMode.OnlyNum;
				} catch (Exception ex) {
						Debug.LogError (ex.Message);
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
		public override void InitPlace ()
		{
				try {
			
			// Both frames are hidden first, so only the one matching ZHK is shown.
			ZHK2.SetActive(false);
				ZHK3.SetActive(false);

						Props.ResultgridPoints = CoordinateTool.GetPoints (ResultRect, 1, CurGrade.DA,CalBoxRect.localScale);

            // The scale fits DA cards across ResultRect. For example, an 800x100 rect with DA 4
            // and ItemSize 100 gives min(2, 1) = 1.
            scaley = ResultRect.rect.height / BaseItem.ItemSize;
            scalex = ResultRect.rect.width / CurGrade.DA / BaseItem.ItemSize;

            scale = Mathf.Min(scalex, scaley);

            Props.ResultScale =new Vector3(scale,scale,1);
						Props.ResultCount = CurGrade.DA;
						
						// Only ZHK 2 or 3 fill these positions. For other values the array keeps
						// zero vectors and neither frame is activated.
						TmpTargetgridPoints = new Vector3[CurGrade.ZHK];

						if (CurGrade.ZHK == 2) {
								TmpTargetgridPoints [0] = new Vector3 (-315f, -74f, 0f);
								TmpTargetgridPoints [1] = new Vector3 (315f, -74f, 0f);
					ZHK2.SetActive(true);
						} else if (CurGrade.ZHK == 3) {
								TmpTargetgridPoints [0] = new Vector3 (-315f, -74f, 0f);
								TmpTargetgridPoints [1] = new Vector3 (0f, -74f, 0f);
								TmpTargetgridPoints [2] = new Vector3 (315f, -74f, 0f);
					ZHK3.SetActive(true);
						}

						// Parks the calculation box past the left screen edge. A 1024-wide screen
						// and a 600-wide box give x = -812.
						CalBoxRect.anchoredPosition3D = new Vector3 (-(ImageTool.UIScreen.x + CalBoxRect.sizeDelta.x) * 0.5f, 0f, 0f);
				} catch (Exception ex) {
						Debug.LogError (ex.Message);
				}
		}
	
		/// <summary>
		/// 设置物件状态
		/// </summary>
		public void SetState (bool enable)
		{
				for (int i=0,_Count=TmpResultItem.Length; i<_Count; i++) {
						TmpResultItem [i].Enable = enable;
				}
		}
	
		/// <summary>
		/// 随机摆放位置
		/// </summary>
		public override void RandomResultPos ()
		{
				try {
						// The random index array assigns each card a grid point.
						_PointArr = DataTool.RandomArrar (CurGrade.DA, 0, CurGrade.DA, false);
						TmpResultgridPoints = new Vector3[CurGrade.DA];
						for (int i=0; i<CurGrade.DA; i++) {
								TmpResultgridPoints [i] = Props.ResultgridPoints [_PointArr [i]];
						}
				} catch (Exception ex) {
						Debug.LogError (ex.Message);
				}
		}
	
		/// <summary>
		/// 随机物件
		/// </summary>
		/// <param name="percont">部件个数</param>
		public override void RandomResult (int percont)
		{
				try {
						TmpResultItem = new ImgCBox[percont];
						for (int i=0; i<percont; i++) {
								TmpResultItem [i] = Props.ResultItem [i];
								TmpResultItem [i].ItemCount = 1;
								TmpResultItem [i].Enable = true;
								// Tag 0 marks a card that sits on the grid.
								TmpResultItem [i].MyTag = "0";
								TmpResultItem [i].Num.NumType = NumberType.IntPositive;
								TmpResultItem [i].ShowMode = enum_ImageMode.NumAndItem;
								// Card i shows _ResultNums[i], so showValue must have sized that
								// array to at least percont.
								TmpResultItem [i].SetCaption (_ResultNums [i].ToString ());
								TmpResultItem [i].SetValue (_ResultNums [i].ToString ());
								SetTargetSprite (TmpResultItem [i], CurGrade.WJ);
						}
				} catch (Exception ex) {
						Debug.LogError (ex.Message);
				}
		}
	
		/// <summary>
		/// 绘制物件
		/// </summary>
		public override void DrawResult ()
		{
				try {
						RandomResultPos ();
						RandomResult (CurGrade.DA);

						for (int i=0; i<CurGrade.DA; i++) {
								// _ResultNums[0] is the first missing part, so its card is the
								// demonstration start. If values repeat, the last match wins.
								if (TmpResultItem [i].ItemValue == _ResultNums [0].ToString ()) {
										CorrectSourcePos = TmpResultgridPoints [i];
								}
								this.DrawItem (TmpResultItem [i], TmpResultgridPoints [i], Props.ResultScale);
						}
				} catch (Exception ex) {
						Debug.LogError (ex.Message);
				}
		}
	
		/// <summary>
		/// 获取结果物件
		/// </summary>
		/// <returns>The selected result.</returns>
		public override ImgCBox GetSelectedResult ()
		{
				try {
						// Adds the fixed first part to each card placed in a slot. For example, a
						// shown 6 plus a placed 4 gives 10, the ZDS shown on TotalNum.
						tmpValue = Convert.ToInt32 (Props.TargetItem [0].ItemValue);
						for (int i=0,_Count=TmpResultItem.Length; i<_Count; i++) {
								if (TmpResultItem [i].MyTag.ToString () == "1")
										tmpValue += Convert.ToInt32 (TmpResultItem [i].ItemValue);
						}
						ResultNum.SetValue (tmpValue.ToString ());
						return ResultNum;
				} catch (Exception ex) {
						Debug.LogError (ex.Message);
						return null;
				}
		}
	
		/// <summary>
		/// 获取靶对象
		/// </summary>
		/// <returns>The selected target.</returns>
		public override ImgCBox GetSelectedTarget ()
		{
				try {
						for (int i=0,_Count=TmpResultItem.Length; i<_Count; i++) {
								if (TmpResultItem [i].SelectMode == enum_SelectMode.Select)
										return TmpResultItem [i];
						}
						return null;
				} catch (Exception ex) {
						Debug.LogError (ex.Message);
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
						for (int i=0,_Count=SZ.Length; i<_Count; i++) {
								// A card entering a slot is accepted only when the trigger counts
								// at most one object. It is then tagged 1 and takes the slot's
								// scale and position; otherwise it returns.
								if (SZ [i].CurMode == enum_SelectMode.Enter && SZ [i].TriggerObj == item.gameObject) {
										if (SZ [i].GetCount () <= 1) {
												result = 1;
												item.MyTag = "1";
												item.Trans.localScale = SZ [i].GetTrans ().localScale;
												SZ [i].CurMode = enum_SelectMode.Normal;
												return SZ [i].GetTrans ().anchoredPosition3D;
										} else {
												return Vector3.zero;
										}
								}
						}
			
						for (int i=0,_Count=SZ.Length; i<_Count; i++) {
								// A card leaving a slot moves to the first grid point for which
								// ExistsInPoint returns 0 or less and is tagged 0 again. If there
								// is no such point, the result stays 0.
								if (SZ [i].CurMode == enum_SelectMode.Exit && SZ [i].TriggerObj == item.gameObject) {
										for (int j=0,_Count2=TmpResultgridPoints.Length; j<_Count2; j++) {
												if (ItemTool.ExistsInPoint (TmpResultItem, TmpResultgridPoints [j], Props.ResultScale) <= 0) {
														result = 1;
														item.MyTag = "0";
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
		public override void ExitDraw ()
		{
				try {
						ShowCalBox (false);
				} catch (Exception ex) {
						Debug.LogError (ex.Message);
				}
		}
	
		/// <summary>
		/// 开始绘制
		/// </summary>
		public override void BeginDraw ()
		{
				try {
						// Slots are cleared before the grade is rebuilt so that no card from the
						// previous round stays counted.
						for (int i=0,_Count=SZ.Length; i<_Count; i++) {
								SZ [i].ClearItem ();
						}
						
						CurGrade.MakeGrade ();
						InitPlace ();

						// SplitNums must run after InitPlace and before showValue, which reads
						// _SplitNums and the target positions.
						_SplitNums = DataTool.SplitNums (CurGrade.ZDS, CurGrade.ZHK);
						TotalNum.SetCaption (CurGrade.ZDS.ToString ());
						TotalNum.SetValue (CurGrade.ZDS.ToString ());

						showValue ();

						DrawResult ();
				} catch (Exception ex) {
						Debug.LogError (ex.Message);
				}
		}

		/// <summary>
		/// 展示计算式子
		/// </summary>
		private void showValue ()
		{
				try {
						for (int i=0,_Count=SZ.Length; i<_Count; i++) {
								// Moves every slot off-screen, so the slots that ZHK does not use
								// stay hidden.
								SZ [i].GetTrans().anchoredPosition3D = new Vector3 (-9999, -9999, 0);
						}
						
						// A random order of the ZHK target positions decides where the fixed part
						// and each slot appear.
						_PointArr	= DataTool.RandomArrar (CurGrade.ZHK, 0, CurGrade.ZHK, false);

						Props.TargetItem[0].gameObject.SetActive(true);

						//展示第1个数
						Props.TargetItem [0].ItemCount = 1;
						Props.TargetItem [0].ShowMode = enum_ImageMode.NumAndItem;
						Props.TargetItem [0].SetCaption (_SplitNums [0].ToString ());
						Props.TargetItem [0].SetValue (_SplitNums [0].ToString ());
						Props.TargetItem[0].Trans.SetParent(ItemParent);
						Props.TargetItem[0].Trans.localScale=new Vector3(0.9f,0.9f,0);
						Props.TargetItem [0].Trans.anchoredPosition3D = TmpTargetgridPoints [_PointArr [0]];
						SetTargetSprite (Props.TargetItem [0], CurGrade.WJ);
				
						//目标器赋值
						for (int i=1,_Count=CurGrade.ZHK; i<_Count; i++) {
								// Slot i-1 takes the i-th chosen position, so SZ must hold at
								// least ZHK-1 triggers.
								SZ [i - 1].GetTrans().anchoredPosition3D = TmpTargetgridPoints [_PointArr [i]];
						}
				
						//纠正目标位置
						CorrectTargetPos = SZ [0].GetTrans().anchoredPosition3D;

						//绘制结果组
						_ResultNums = new int[CurGrade.DA];
						int[] tmp = new int[CurGrade.ZHK - 1];
						// The first ZHK-1 entries of _ResultNums are the missing parts. For
						// example, with ZHK 2 and parts 6 and 4, _ResultNums[0] is 4.
						Array.Copy (_SplitNums, 1, tmp, 0, tmp.Length);
						Array.Copy (tmp, 0, _ResultNums, 0, tmp.Length);
						// DA-ZHK+1 further numbers, from 1 up to the larger of ZDS and DA, fill
						// the rest. For example, DA 4 and ZHK 2 add three numbers starting at
						// index 1, for DA entries in total.
						tmp			= DataTool.RandomArrar (CurGrade.DA - CurGrade.ZHK + 1, 1, (CurGrade.ZDS >= CurGrade.DA ? CurGrade.ZDS : CurGrade.DA), tmp, true);
						Array.Copy (tmp, 0, _ResultNums, CurGrade.ZHK - 1, tmp.Length);
				} catch (Exception ex) {
						Debug.LogError (ex.Message);
				}
		}
	
		/// <summary>
		/// 展示计算框
		/// </summary>
		/// <param name="enter">动画进入和退出</param>
		public void ShowCalBox (bool enter)
		{
				try {
						if (enter)
								ItemTool.AutoMove (CalBoxMove, Vector3.zero, true, true, 0.1f, 0);
						else
								ItemTool.AutoMove (CalBoxMove, new Vector3 ((ImageTool.UIScreen.x + CalBoxRect.sizeDelta.x) * 0.5f, 0f, 0f), true, true, 0.1f, 0);
				} catch (Exception ex) {
						Debug.LogError (ex.Message);
				}
		}
}
