/*
 * Runs one round of a pick-the-answer grid game, with most steps virtual so scenes can override
 * them. Start lays out the UI, picks random target sprites, fills MakeUI with target and result
 * items and restarts the music; MakeUI is not serialized, so it must be set before Start. In touch
 * handling, a press calls Submit, which compares the selected result's value with ResultValue. A
 * match sets IsSame and GameOver, after which LateUpdate steps Taskid on CurTime until the score
 * shows and "GameScore" loads.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ShowObjInGrid : MonoBehaviour {

    public string MusicName;

    public RectTransform TopParent;

    public RectTransform SourceParent;

    public GameSprites GameSpriteX;

    public GameObject ScoreObj;

    public RectTransform ScoreRect;

    public ScoreStar ScoreStar;

    public ScoreTip Tip;

    public RectTransform TipRect;

    public RectTransform ReturnRect;

    /// <summary>
    /// Stage counter for ScoreAnimation; Submit resets it to 0 on a correct answer.
    /// </summary>
    [NonSerialized]
    public int Taskid;

    [NonSerialized]
    public bool GameOver;

    /// <summary>
    /// Counts correct answers; once it reaches Global.instance.PerUpdateCount, LateUpdate runs the
    /// score stages instead of NextGameAnimation.
    /// </summary>
    [NonSerialized]
    public int GameIndex;

    /// <summary>
    /// True after a correct answer; it blocks further presses and drives LateUpdate.
    /// </summary>
    [NonSerialized]
    public bool IsSame;

    [NonSerialized]
    public float CurTime;

    public string DownSound = "Down1";

    public string UpSound = "Up1";

    public string OkSound = "Ok1";

    /// <summary>
    /// 共通的任务阶段数
    /// </summary>
    public int CommonTaskNum;

    public HandTest Hand;

    /// <summary>
    /// Counts submits that found a selected result, whether right or wrong.
    /// </summary>
    [NonSerialized]
    public int DoCount;

    [NonSerialized]
    public MakeObjInGrid MakeUI;

    [NonSerialized]
    public AchievementItem TmpAchItem;

    [NonSerialized]
    public AchievementItem CurAchItem;

    [NonSerialized]
    public ImgCBox CurItem;

    [NonSerialized]
    public int ResultValue;

    /// <summary>
    /// Anchored position of the picked target from before it was moved under TopParent.
    /// </summary>
    [NonSerialized]
    public Vector3 OldPos;

    [NonSerialized]
    public int FingerId;

    /// <summary>
    /// -9999 marks that no value was read.
    /// </summary>
    private int _CurValue;

    private string _msg;

    private GUIStyle labelStyle;

    //目标可选的随机材质
    private Sprite[] _TargetSprites;

    private ImgCBox _ResultItem;

    private Grade _CurGrade;

    private string _tmpStr;

    // Use this for initialization
    void Start(){
        init();
    }

    // Update is called once per frame
    void Update() {
        try {
            if (GameOver) {
                return;
            }
            InputCommand.UpdateCommand();
            // Windows uses touch handling with mouse input and key handling otherwise, and Android
            // TV uses keys. Every other device uses touch; on Android a Cancel command first
            // returns to "main", and touch handling still runs in that frame.
            if (Global.instance.deviceType == DeviceType.Win) {
                if (Global.instance.InputType == enum_InputType.Mouse) {
                    OnTouchOpration();
                }
                else {
                    OnKeyOpration();
                }
            }
            else if (Global.instance.deviceType == DeviceType.AndriodTV) {
                OnKeyOpration();
            }
            else {
                if (Global.instance.deviceType == DeviceType.Andriod && InputCommand.Andriod.InputFlag == enum_InputCommand.Cancel) {
                    Return();
                }
                OnTouchOpration();
            }
        }
        catch (Exception ex) {
            Debug.LogError(ex.Message);
        }
    }

    void LateUpdate() {
        try {
            if (IsSame) {
                // Time since the correct answer or since the last stage change.
                CurTime += Time.deltaTime;
                if (GameIndex >= Global.instance.PerUpdateCount) { //表示得到分数动画
                    ScoreAnimation();
                }
                else {
                    NextGameAnimation();
                }
            }
        }
        catch (Exception ex) {
            Debug.LogError(ex.Message);
        }
    }

    void OnGUI() {
        try {
            if (!Global.instance.ShowGradeInfo) {
                return;
            }
            ShowDebugMsg();
        }
        catch (Exception ex) {
            Debug.LogError(ex.Message);
        }
    }

    #region 自定义方法区
    /// <summary>
    /// 初始化
    /// </summary>
    private void init() {
        try {
            labelStyle = new GUIStyle();
            labelStyle.fontSize = 15;
            labelStyle.normal.textColor = Color.black;
            SetPos();
            InitData();
            MakeUI.Props.UseScreenPos = false;
            // A fresh achievement table each round, filled by GetResult.
            Global.instance.Achtable = new System.Collections.Hashtable();
            Global.instance.SoundControl.StopMusic();
            Global.instance.SoundControl.PlayMusic(MusicName, true, 0);
        } catch(Exception ex) {
            Debug.LogError(ex.Message);
        }
    }

    /// <summary>
    /// 获取移动物体
    /// </summary>
    public virtual void GetTargetItem(InputParams p) {
        try {
            if (MakeUI != null) {
                // The selected target is remembered in place, raised under TopParent, and tagged
                // with the finger that grabbed it.
                CurItem = MakeUI.GetSelectedTarget();
                if (CurItem != null) {
                    Global.instance.SoundControl.PlaySound(DownSound, false, 0);
                    OldPos = CurItem.Trans.anchoredPosition3D;
                    CurItem.Trans.SetParent(TopParent);
                    FingerId = p.FingerId;
                }
            }
        } catch (Exception ex) {
            Debug.LogError(ex.Message);
        }

    }

    /// <summary>
    /// 获取结果
    /// </summary>
    public virtual void GetResult() {
        try {
            if (MakeUI == null) {
                return;
            }
            IsSame = false;
            _CurValue = -9999;
            Global.instance.SoundControl.PlaySound(DownSound, false, 0);
            _ResultItem = MakeUI.GetSelectedResult();
            // ItemValue must be numeric text; anything else throws, and the catch logs it with
            // IsSame still false.
            if (_ResultItem != null && _ResultItem.ItemValue != null) {
                _CurValue = Convert.ToInt32(_ResultItem.ItemValue);
                DoCount += 1;
            }
            // A selection without a value leaves _CurValue at -9999, so it matches only if
            // ResultValue is also -9999.
            if (_CurValue == ResultValue) {
                _CurValue = -9999;
                IsSame = true;
                GameIndex += 1;
            }
            TmpAchItem = Global.instance.SetUserAchievementItem(Global.instance.CurGameItem, CurAchItem, IsSame);
            //存储最后的信息
            if (IsSame && TmpAchItem != null) {
                // Only on a correct answer: AcSuccess is stored under AcID, replacing any earlier
                // value.
                if (Global.instance.Achtable.ContainsKey(TmpAchItem.AcID)) {
                    Global.instance.Achtable[TmpAchItem.AcID] = TmpAchItem.AcSuccess;
                }
                else {
                    Global.instance.Achtable.Add(TmpAchItem.AcID, TmpAchItem.AcSuccess);
                }
            }
        } catch (Exception ex) {
            Debug.LogError(ex.Message);
        }
    }

    /// <summary>
    /// 设置坐标
    /// </summary>
    public virtual void SetPos() {
        // Insets the return button 50 units from the top-left canvas corner. A 1280x720 canvas and
        // a 100x100 button give x = -(640 - 50) + 50 = -540 and y = 360 - 50 - 50 = 260.
        ReturnRect.anchoredPosition3D = new Vector3(-(ImageTool.UIScreen.x * 0.5f - ReturnRect.sizeDelta.x * 0.5f) + 50, ImageTool.UIScreen.y * 0.5f - ReturnRect.sizeDelta.y * 0.5f - 50);
        ScoreRect.anchoredPosition3D = Vector3.zero;
        // The offsets sizeDelta times UIScale.x times 0.5 equal the tip's shown width and height
        // after the scale set next. Both axes use UIScale.x, so the tip keeps its aspect.
        TipRect.anchoredPosition3D = new Vector3(ReturnRect.anchoredPosition3D.x + TipRect.sizeDelta.x * ImageTool.UIScale.x * 0.5f, ImageTool.UIScreen.y * 0.5f - TipRect.sizeDelta.y * ImageTool.UIScale.x * 0.5f);
        TipRect.localScale = new Vector3(ImageTool.UIScale.x*0.5f, ImageTool.UIScale.x * 0.5f, 1);
    } 

    /// <summary>
    /// 初始化数据
    /// </summary>
    public virtual void InitData() {
        try {
            getTargetSprite();
            // Targets are named T0, T1 and so on, and results R0, R1 and so on, with counts from
            // MakeUI.Props. MakeUI.InitItem then builds them.
            MakeUI.Props.TargetSource = new PicItem[MakeUI.Props.TargetCount];
            for (int i = 0; i < MakeUI.Props.TargetCount; i++) {
                MakeUI.Props.TargetSource[i] = new PicItem() { Name = "T" + i.ToString(), ImgMode = enum_ImageMode.Normal };
            }
            MakeUI.Props.ResultSource = new PicItem[MakeUI.Props.ResultCount];
            for (int i = 0; i < MakeUI.Props.ResultCount; i++) {
                MakeUI.Props.ResultSource[i] = new PicItem() { Name = "R" + i.ToString(), ImgMode = enum_ImageMode.Normal };
            }
            MakeUI.InitItem();
        } catch (Exception ex) {
            Debug.LogError(ex.Message);
        }
    }

    public virtual void OnTouchOpration() {
        try {
            int InputNum = InputCommand.Inputs.Length;
            for (int i = 0; i < InputNum; i++) {
                // At most one submit per frame, and none while a correct answer is animating.
                if (InputCommand.Inputs[i].InputFlag == enum_InputCommand.PressDown && !IsSame) {
                    Submit();
                    break;
                }
            }
        } catch (Exception ex) {
            Debug.LogError(ex.Message);
        }
    }

    public virtual void OnKeyOpration() {

    }

    public virtual void NextGameAnimation() {
        
    }

    public virtual void ScoreAnimation() {
        try {
            CommAnimation();
            // The code shown raises Taskid only inside these two stages, so earlier stages depend
            // on CommAnimation overrides. With CommonTaskNum = 0, the score shows two seconds
            // after the answer, and two seconds later "GameScore" loads; at Taskid 2 neither
            // branch runs.
            if (Taskid == CommonTaskNum) {
                if (CurTime >= 2) {
                    ShowScore();
                    CurTime = 0;
                    Taskid += 1;
                }
            }
            else if (Taskid == CommonTaskNum + 1) {
                if (CurTime >= 2) {
                    SceneManager.LoadScene("GameScore");
                    CurTime = 0;
                    Taskid += 1;
                }
            }
        } catch (Exception ex) {
            Debug.LogError(ex.Message);
        }

    }

    public virtual void CommAnimation() {
        
    }

    /// <summary>
    /// 继续画
    /// </summary>
    public virtual void DrawNext() {
        
    }

    public virtual void Submit() {
        try {
            if (GameOver) {
                return;
            }
            // A submit plays this OkSound and also the DownSound in GetResult.
            Global.instance.SoundControl.PlaySound(OkSound, false, 0);
            GetResult();
            // A correct answer stops input and starts the stage timer. A wrong answer shows the
            // negative tip only if something was selected.
            if (IsSame) {
                GameOver = true;
                CurTime = 0;
                Taskid = 0;
                Tip.SetTipInfo(true);
            }
            else {
                if (_ResultItem != null) {
                    Tip.SetTipInfo(false);
                }
            }
            // Cleared so the next submit does not see this selection.
            _ResultItem = null;
        }
        catch (Exception ex) {
            Debug.LogError(ex.Message);
        }
    }

    public virtual void ShowDebugMsg() {
        try {
            _msg = string.Format("Touch is:{0}", InputCommand.Inputs.Length);
            if (CurAchItem != null) {
                _msg += string.Format("1成就类型【{0}】,基数【{1}】,算法【{2}】", CurAchItem.AcType, CurAchItem.AcJS, CurAchItem.AcSF) + "\r\n";
            }
            if (TmpAchItem != null) {
                _tmpStr = Global.instance.GetLanguageValue(TmpAchItem.AcName);
                // Language strings with a placeholder are filled with AcJS.
                if (_tmpStr.Contains("{")) {
                    _tmpStr = string.Format(_tmpStr, TmpAchItem.AcJS);
                }
                _msg += string.Format("2成就类型【{0}】,成就名称【{1}】,基数【{2}】,算法【{3}】,次数【{4}】", TmpAchItem.AcType, _tmpStr, TmpAchItem.AcJS, TmpAchItem.AcSF, TmpAchItem.AcSuccess);
            }
            GUI.Label(new Rect(100, 0, 500, 400), _msg, labelStyle);
        }
        catch (Exception ex) {
            Debug.LogError(ex.Message);
        }
    }

    public virtual void Demonstration() {
        try {
            if (Hand == null) {
                return;
            }
            _CurGrade = MakeUI.GetCurGrade();
            if (_CurGrade != null) {
                // The hand hint shows only at grade 1 before any correct answer.
                if (_CurGrade.CurGrade == 1 && GameIndex == 0) {
                    Hand.BeginShow();
                }
            }
        }
        catch (Exception ex) {
            Debug.LogError(ex.Message);
        }
    }

    /// <summary>
    /// 显示评价
    /// </summary>
    public void ShowScore() {
        try {
            ScoreObj.SetActive(true);
            // Passes attempts beyond PerUpdateCount; for example, DoCount 5 with PerUpdateCount 3
            // gives 2.
            ScoreStar.SetScore(Global.instance.CurGameItem, DoCount - Global.instance.PerUpdateCount);
            Global.instance.Gameinfo.CurGameIndex += 1;
            CurTime = 0;
        }
        catch (Exception ex) {
            Debug.LogError(ex.Message);
        }
    }

    /// <summary>
    /// 返回上级场景
    /// </summary>
    public void Return() {
        try {
            // Unity loads the scene after the current frame, so the resets below still take effect
            // here.
            SceneManager.LoadScene("main");
            IsSame = false;
            CurTime = 0;
        }
        catch (Exception ex) {
            Debug.LogError(ex.Message);
        }
    }

    private void getTargetSprite() {
        try {
            if (GameSpriteX == null) {
                return;
            }
            // Holds four sprites, chosen by the indices from DataTool.RandomArrar. If GameSpriteX
            // is null, the method returns earlier and TargetSprites is left as it was.
            MakeUI.TargetSprites = new Sprite[4];
            _TargetSprites = GameSpriteX.GetSprites();
            int[] RandomIndex = DataTool.RandomArrar(4, 0, _TargetSprites.Length, false);
            for (int i = 0; i < RandomIndex.Length; i++) {
                MakeUI.TargetSprites[i] = _TargetSprites[RandomIndex[i]];
            }
        }
        catch (Exception ex) {
            Debug.LogError(ex.Message);
        }
    }
    #endregion
}
