/*
 * Runs the score screen shown around play sessions. On start it lays out the header, score panel,
 * game-type pane and item box in one of two layouts, chosen by whether a session is playing.
 * SetGame then fills the item box with the current game's three sub-games, in the saved order and
 * with the user's grades. While playing, Update runs a small task sequence: show the achievements
 * of the item just played, wait five seconds, animate the marker toward the next item's slot, then
 * load that item's scene. Once three sub-games are done, it hides the score box and starts the
 * lottery instead. Shared state lives on Global.instance: CurGame, CurGameItem,
 * Gameinfo.CurGameIndex and GameSort.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ScoreInfo : MonoBehaviour
{
    public Sprite[] GameIco;//游戏图标资源 
    public Lottery lottery;
    public RectTransform UserRect;//用户名 
    public Text UserText;//用户文本
    public RectTransform GameTypeRect;
    public RectTransform GameItemBoxRect;
    public RectTransform GameScoreBox;
    public RectTransform HomeRect;
    public RectTransform AnimationObj;
    public PlayAimation AnimationPlay;
    public MoveAuto AnimationMove;
    public GameItemBox GameItemBoxs;
    public GameTypeInfo GameTypeInfoX;
    public GameObject GameType;
    public GameObject GameItem;
    public GameObject AchItem;

    public RectTransform BackGround;
    public RectTransform TopL;
    public RectTransform TopM;
    public RectTransform TopR;
    public RectTransform ScoreBack;

    /// <summary>
    /// Sub-game at the current progress index; its enum name is used as the scene name by
    /// enterGame.
    /// </summary>
    private enum_GameItem _curGameType;

    /// <summary>
    /// Target slot position returned by GameItemBoxs.SetData, where the marker animation moves to.
    /// </summary>
    private Vector3 _AnimationCurPos;

    /// <summary>
    /// Starting position of the marker: the previous item's slot, or 300 units left of the first
    /// slot.
    /// </summary>
    private Vector3 _AnimationSoucePos;

    private Grade _CurGrade;

    //具体游戏 
    private enum_GameItem[] curItems;

    /// <summary>
    /// Each game has exactly three sub-games; GameSort indexes into these arrays and CurGameIndex
    /// counts up to 3.
    /// </summary>
    private enum_GameItem[] gameMfd = new enum_GameItem[3] { enum_GameItem.MfdJM, enum_GameItem.MfdDBC, enum_GameItem.MfdXHC};
    private enum_GameItem[] gameKld = new enum_GameItem[3] { enum_GameItem.KldKLXW,  enum_GameItem.KldZMC, enum_GameItem.KldFP };
    private enum_GameItem[] gameDfc = new enum_GameItem[3] { enum_GameItem.DfcQQB, enum_GameItem.DfcMTT, enum_GameItem.DfcTLQ };
    private enum_GameItem[] gameSzjl = new enum_GameItem[3] { enum_GameItem.SzjlSZJJF, enum_GameItem.SzjlSZTK, enum_GameItem.SzjlSZZH };

    private string gameItem;

    /// <summary>
    /// Set once a scene load or the lottery has been triggered, so the polling in tasks 3 and 4
    /// fires only once.
    /// </summary>
    private bool moveOk;
    /// <summary>
    /// InitPlace must run before SetGame, because GameItemBoxs.InitPlace sizes the box that SetData
    /// then fills.
    /// </summary>
    void Start()
    {
        try
        {
            InitPlace();
            SetGame();
        }
        catch (Exception err)
        {
            Debug.LogError(err.Message);
        }
    }

    private float _CurTime;
    /// <summary>
    /// Task step: 0 show achievements, 1 wait, 2 start the move animation, 3 enter the next game, 4
    /// enter the lottery.
    /// </summary>
    private int _TaskId;

    // Update is called once per frame
    void Update()
    {
        try
        {
            if (!Global.instance.IsPlaying)
            {
                // Outside a session the user may pick items, and the task sequence does not
                // advance.
                GameItemBoxs.CanSelect = true;
                return;
            }
            _CurTime += Time.deltaTime;
            GameItemBoxs.CanSelect = false;
            if (_TaskId == 0)//展示成就 
            {
                if (Global.instance.CurGameItem == enum_GameItem.None)
                {
                    // With no item just played, the achievement display and the five-second wait
                    // are skipped.
                    _TaskId = 2;
                    return;
                }
                GameItemBoxs.ShowAch(Global.instance.CurGameItem, Global.instance.Achtable);
                _TaskId++;
                // Restarts the clock so task 1 measures five seconds from when the achievements
                // appear.
                _CurTime = 0;
            }
            else if (_TaskId == 1)
            {
                if (_CurTime > 5f)
                {
                    _TaskId++;
                }
            }
            else if (_TaskId == 2)
            {
                // Task 2 runs for a single frame: it starts the animation and the move, then picks
                // the next task.
                AnimationPlay.DeltaTime = 0.02f;
                AnimationPlay.Play();
                ItemTool.AutoMove(AnimationMove, _AnimationCurPos, true, false, 0.02f, 0);
                if (Global.instance.Gameinfo.CurGameIndex >= 3)//所有游戏结束 进入到抽奖界面 
                {
                    GameScoreBox.gameObject.SetActive(false);
                    _TaskId = 4;
                }
                else
                {
                    _TaskId = 3;
                }
            }
            else if (_TaskId == 3)
            {
                // Called each frame until the move reports it has finished.
                enterGame();
            }
            else if (_TaskId == 4)
            {
                enterLottery();
            }
        }
        catch (Exception err)
        {
            Debug.LogError(err.Message);
        }

    }
    public void Home()
    {
        try
        {
            SceneManager.LoadScene("main");
        }
        catch (Exception err)
        {
            Debug.LogError(err.Message);
        }
    }
    /// <summary>
    /// 初始化位置  
    /// </summary>
    public void InitPlace()
    {
        try
        {
            // Positions are offsets from the screen centre, so (screen - size) * 0.5 places a rect
            // against an edge; TopL sits 10 in from the left and 15 down from the top.
            TopL.anchoredPosition3D = new Vector3(-(ImageTool.UIScreen.x - TopL.sizeDelta.x) * 0.5f + 10f, (ImageTool.UIScreen.y - TopL.sizeDelta.y) * 0.5f - 15);
            // The middle bar fills the width left between TopL and TopR, minus 20 for the margins,
            // at a fixed height of 118.
            TopM.sizeDelta = new Vector2(ImageTool.UIScreen.x - TopL.sizeDelta.x - TopR.sizeDelta.x - 20f, 118);
            TopM.anchoredPosition3D = new Vector3(0, (ImageTool.UIScreen.y - TopM.sizeDelta.y) * 0.5f - 15);
            TopR.anchoredPosition3D = new Vector3((ImageTool.UIScreen.x - TopR.sizeDelta.x) * 0.5f - 10f, (ImageTool.UIScreen.y - TopR.sizeDelta.y) * 0.5f - 15);
            BackGround.sizeDelta = ImageTool.UIScreen;
            if (!Global.instance.IsPlaying)
            {
                UserRect.gameObject.SetActive(true);
                AnimationObj.gameObject.SetActive(false);
                GameType.SetActive(true);
                UserRect.sizeDelta = new Vector2(ImageTool.UIScreen.x - 128, 128);
                UserRect.anchoredPosition3D = new Vector3(0, (ImageTool.UIScreen.y - UserRect.sizeDelta.y) * 0.5f - 10);
                UserText.text = string.Format("{0} {1}", Global.instance.UserName, Global.instance.GetLanguageValue("101005")); 

                // In the idle layout the score panel takes 85% of the width minus 20 on the right,
                // leaving the left strip for the game-type pane.
                ScoreBack.sizeDelta = new Vector2(ImageTool.UIScreen.x - ImageTool.UIScreen.x * 0.15f-20f, ImageTool.UIScreen.y - TopL.sizeDelta.y - 40);
                ScoreBack.anchoredPosition3D = new Vector3((ImageTool.UIScreen.x - ScoreBack.sizeDelta.x) * 0.5f - 10, -(ImageTool.UIScreen.y - ScoreBack.sizeDelta.y) * 0.5f + 10f);

                GameTypeRect.sizeDelta = new Vector2(ImageTool.UIScreen.x - ScoreBack.sizeDelta.x-20f, ScoreBack.sizeDelta.y - 40f);
                GameTypeRect.anchoredPosition3D = new Vector3(-ScoreBack.sizeDelta.x * 0.5f + ScoreBack.anchoredPosition3D.x-GameTypeRect.sizeDelta.x*.5f+13f, -(ImageTool.UIScreen.y - GameTypeRect.sizeDelta.y) * 0.5f + 20f);

                GameItemBoxRect.sizeDelta = new Vector2(ScoreBack.sizeDelta.x - 20, ScoreBack.sizeDelta.y * 0.25f);
                GameItemBoxRect.anchoredPosition3D = new Vector3(ScoreBack.anchoredPosition3D.x, ImageTool.UIScreen.y * 0.5f - TopL.sizeDelta.y - 40 - GameItemBoxRect.sizeDelta.y * 0.5f);

                // The score box takes the panel height left under the item box, which uses a
                // quarter of it, less 30 for spacing.
                GameScoreBox.sizeDelta = new Vector2(ScoreBack.sizeDelta.x - 20, ScoreBack.sizeDelta.y - GameItemBoxRect.sizeDelta.y-30);
                GameScoreBox.anchoredPosition3D = new Vector3(ScoreBack.anchoredPosition3D.x, -(ImageTool.UIScreen.y - GameScoreBox.sizeDelta.y) * 0.5f + 25);
                GameTypeInfoX.InitPlace(GameTypeRect);
            }
            else
            {
                UserRect.gameObject.SetActive(false);
                AnimationObj.gameObject.SetActive(true);
                GameType.SetActive(false);
                // While playing, the game-type pane is hidden and the score panel spans the full
                // width minus 20.
                ScoreBack.sizeDelta = new Vector2(ImageTool.UIScreen.x - 20f, ImageTool.UIScreen.y - TopL.sizeDelta.y - 40);
                ScoreBack.anchoredPosition3D = new Vector3(0, -(ImageTool.UIScreen.y - ScoreBack.sizeDelta.y) * 0.5f + 10f);
                
                GameItemBoxRect.sizeDelta = new Vector2(ScoreBack.sizeDelta.x - 20, ScoreBack.sizeDelta.y * 0.25f);
                GameItemBoxRect.anchoredPosition3D = new Vector3(ScoreBack.anchoredPosition3D.x, ImageTool.UIScreen.y * 0.5f - TopL.sizeDelta.y - 40 - GameItemBoxRect.sizeDelta.y * 0.5f);

                GameScoreBox.sizeDelta = new Vector2(ScoreBack.sizeDelta.x - 20, ScoreBack.sizeDelta.y - GameItemBoxRect.sizeDelta.y - 30);
                GameScoreBox.anchoredPosition3D = new Vector3(ScoreBack.anchoredPosition3D.x, -(ImageTool.UIScreen.y - GameScoreBox.sizeDelta.y) * 0.5f + 25);
            }
            HomeRect.anchoredPosition3D = new Vector3(-(ImageTool.UIScreen.x - HomeRect.sizeDelta.x) * 0.5f, (ImageTool.UIScreen.y - HomeRect.sizeDelta.y) * 0.5f);

            GameItemBoxs.InitPlace(GameItemBoxRect);
        }
        catch (Exception err)
        {
            Debug.LogError(err.Message);
        }
    }

    /// <summary>
    /// 设置游戏
    /// </summary>
    public void SetGame()
    {
        switch (Global.instance.CurGame)
        {
            case enum_Game.MFD:
                curItems = gameMfd;
                break;
            case enum_Game.DFC:
                curItems = gameDfc;
                break;
            case enum_Game.KLD:
                curItems = gameKld;
                break;
            case enum_Game.SZJL:
                curItems = gameSzjl;
                break;
            default:
                curItems = gameMfd;
                break;
        }

        GameItem[] infos = new GameItem[curItems.Length];
        for (int i = 0, length = curItems.Length; i < length; i++)
        {
            // GameSort maps display slot to array index: with MFD and GameSort {2,0,1}, the slots
            // show MfdXHC, MfdJM, MfdDBC.
            enum_GameItem temp = curItems[Global.instance.Gameinfo.GameSort[i]];//根据游戏中保存的游戏的顺序想显示 
            infos[i] = new GameItem();
            _CurGrade = Global.instance.GetUserGrade(temp);
            if (_CurGrade != null)
            {
                infos[i].GradeInfo.Score = _CurGrade.Score;
                infos[i].GradeInfo.CurGrade = _CurGrade.CurGrade;
                infos[i].GradeInfo.GradeType = curItems[Global.instance.Gameinfo.GameSort[i]];
                infos[i].GIco = getGameIco(infos[i].GradeInfo.GradeType);
            }
            else
            {
                // A sub-game with no stored grade is shown with score 0 at grade 1.
                infos[i].GradeInfo.Score = 0;
                infos[i].GradeInfo.CurGrade = 1;
                infos[i].GradeInfo.GradeType = curItems[Global.instance.Gameinfo.GameSort[i]];
                infos[i].GIco = getGameIco(infos[i].GradeInfo.GradeType);
            }

            //进入到游戏中正在显示的游戏项 当前已经玩了多少个游戏等 
            if (i == Global.instance.Gameinfo.CurGameIndex)
            {
                _curGameType = curItems[Global.instance.Gameinfo.GameSort[i]];
            }
        }
        GameItemBoxs.SetData(infos, Global.instance.Gameinfo.CurGameIndex, out _AnimationCurPos);//关于显示就是显示当前游戏的分数 
        // After the first game the marker starts at the slot just finished; before it, it comes in
        // from 300 units left of slot 0.
        if (Global.instance.Gameinfo.CurGameIndex > 0)
        {
            _AnimationSoucePos = GameItemBoxs.GetItemPos(Global.instance.Gameinfo.CurGameIndex - 1);
        }
        else
        {
            _AnimationSoucePos = GameItemBoxs.GetItemPos(Global.instance.Gameinfo.CurGameIndex);
            _AnimationSoucePos.x -= 300f;
        }

        AnimationObj.anchoredPosition3D = _AnimationSoucePos;
    }

    private Sprite getGameIco(enum_GameItem e)
    {
        try
        {
            // Icons are matched by sprite name equal to the enum member name; null if none
            // matches.
            gameItem = Enum.GetName(typeof(enum_GameItem), e);
            for (int i = 0, length = GameIco.Length; i < length; i++)
            {
                if (GameIco[i].name == gameItem)
                {
                    return GameIco[i];
                }
            }
            return null;
        }
        catch (Exception err)
        {
            Debug.LogError(err.Message);
            return null;
        }
    }

    private void enterGame()
    {
        try
        {
            // Guards against loading a scene once all three sub-games are done; the lottery path
            // handles that case.
            if (Global.instance.Gameinfo.CurGameIndex >= 3)
            {
                return;
            }
            if (moveOk)
            {
                return;
            }
            if (AnimationMove.IsOk)
            {
                moveOk = true;
                // The scene to load is named exactly like the enum member of the current sub-game.
                SceneManager.LoadScene(Enum.GetName(typeof(enum_GameItem), _curGameType));
            }
        }
        catch (Exception err)
        {
            Debug.LogError(err.Message);
        }
    }

    private void enterLottery()
    {
        try
        {
            if (moveOk)
            {
                return;
            }
            if (AnimationMove.IsOk)
            {
                moveOk = true;
                // Passes the accumulated score from Gameinfo into the lottery.
                lottery.BeginLottery(Global.instance.Gameinfo.GetScore(), true);
            }
        }
        catch (Exception err)
        {
            Debug.LogError(err.Message);
        }
    }
}
