/*
 * Runs a prize wheel: init lays out lcount hidden item boxes on a circle, BeginLottery fills them
 * and picks a target slot, and Update eases the arrow to that slot, records the prize, shows the
 * tip and plays a sound, then loads a scene two seconds later. Slots listed by
 * DataTool.RandomArrar are blanked and are where a loss lands; a win lands on a slot outside that
 * list, and that slot's sprite name becomes the scene to load. _TaskId orders the stages: 0
 * spinning, 1 waiting, 2 done.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Lottery : MonoBehaviour
{
    public ScoreTip TipInfo;
    public string WinSound;
    public string LostSound;
    public Int32 lcount = 6;
    public Vector3 ItemScale = new Vector3(0.4f, 0.4f, 1f);
    public float R = 200;
    public GameSprites LotterySprite;
    public RectTransform Turntable;
    public RectTransform Arrow;
    public RectTransform ItemParent;
    public Sprite nullSprite;
    private ImgCBox[] lItems;
    private float angle;
    private Vector3 point;
    /// <summary>
    /// Start value of the spin, four full turns clockwise; makeLottery resets it and adds the slot
    /// offset.
    /// </summary>
    private float turnAngle = -1440;
    bool begin = false;
    float curAngle;
    PicSource lotterFruit;
    PicSource lotterAnimal;
    string winGameName = string.Empty;
    string wingoodsType = string.Empty;
    bool win = false;
    void Start()
    {
        try
        {
            init();
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message);
        }
    }
    int _TaskId = 0;
    private float _CurTime = 0;
    void Update()
    {
        try
        {
            _CurTime += Time.deltaTime;
            if (this._TaskId == 0)
            {
                if (begin)
                {
                    // Lerp with t = deltaTime closes a fixed share of the remaining angle per
                    // frame: at 60 fps about 1/60 of it, so shrinking a 1440-degree gap below 1
                    // degree takes about 430 frames, roughly seven seconds.
                    curAngle = Mathf.Lerp(curAngle, turnAngle, Time.deltaTime);
                    // Both angles are negative and curAngle approaches turnAngle from above, so
                    // the difference rises toward 0; passing -1 means the arrow is within one
                    // degree.
                    if (turnAngle - curAngle > -1)
                    {
                        begin = false;
                        turnaround(turnAngle);
                        saveLottery();
                        TipInfo.SetTipInfo(win);
                        if (win)
                        {
                            Global.instance.SoundControl.PlaySound(WinSound);
                        }
                        else
                        {
                            Global.instance.SoundControl.PlaySound(LostSound);
                        }
                        this._CurTime = 0;
                        this._TaskId += 1;
                    }
                    turnaround(curAngle);
                }
            }
            else if (this._TaskId == 1)
            {
                if (_CurTime > 2f)
                {
                    if (win)
                    {
                        SceneManager.LoadScene(winGameName);
                    }
                    else
                    {
                        SceneManager.LoadScene("main");
                    }
                    this._TaskId++;
                    this._CurTime = 0;
                }
            }
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message);
        }
    }
    public void BeginLottery(Int32 score, bool achievement)
    {
        try
        {
            makeLottery(score, achievement);
            // begin is set only if makeLottery did not throw; otherwise the exception is logged
            // and the wheel stays still.
            begin = true;
            this._TaskId = 0;
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message);
        }
    }
    void LateUpdate()
    {
    }
    void init()
    {
        this.Arrow.gameObject.SetActive(false);
        this.Turntable.gameObject.SetActive(false);
        angle = -360f / lcount;

        lItems = new ImgCBox[lcount];
        for (int i = 0; i < lcount; i++)
        {
            // Slot i sits at i*angle on a circle of radius R; e.g. R 200, lcount 6, i 1 gives
            // about (100, -173).
            point.x = R * Mathf.Cos(i * angle * Mathf.PI / 180);
            point.y = R * Mathf.Sin(i * angle * Mathf.PI / 180);
            lItems[i] = ImageTool.AddImgCBox(i.ToString(), string.Empty, string.Empty, enum_ImageMode.OnlyItem, 
                point, Vector3.one, false, true);
            lItems[i].ItemCount = 1;
            lItems[i].transform.SetParent(ItemParent);
            lItems[i].gameObject.SetActive(false);
            lItems[i].Trans.localScale = this.ItemScale;
            ImageTool.SetUIPostion(lItems[i].Trans, point, false);
        }
    }
    /// <summary>
    /// 转盘角度
    /// </summary>

    private void turnaround(float perangle)
    {
        this.Arrow.localRotation = Quaternion.Euler(new Vector3(0, 0, perangle));
    }

    private void makeLottery(Int32 score, bool achievement)
    {
        curAngle = 0;
        turnaround(curAngle);
        turnAngle = -1440;
        this.Arrow.gameObject.SetActive(true);
        this.Turntable.gameObject.SetActive(true);
        // Win chance rises with score: the draw wins when DataTool.Random() is at most score/9,
        // e.g. about 0.33 for score 3.
        win = DataTool.Random() <= score / 9f;
        // The requested count of blank slots is 9 - score, capped at lcount - 1; with lcount 6,
        // score 6 asks for 3 and score 0 for 5.
        Int32[] wins = DataTool.RandomArrar(Math.Min(9 - score, lcount - 1), 0, lcount);
        Int32 winIndex = 0;
        Sprite s = null;
        string goodsType = string.Empty;
        winGameName = string.Empty;
        if (win)
        {
            // Redraws until the index is not one of wins; the cap asks RandomArrar for fewer
            // indexes than there are slots.
            while (true)
            {
                winIndex = DataTool.Random(0, lcount);
                if (!Array.Exists(wins, e => { return e == winIndex; }))
                {
                    break;
                }
            }
        }
        else
        {
            winIndex = wins[DataTool.Random(0, wins.Length)];
        }
        // Uses the same step as init's slot positions, past four turns; e.g. winIndex 2 with angle
        // -60 gives -1560, which is -120 degrees.
        turnAngle = turnAngle + winIndex * angle;
        for (int i = 0; i < lcount; i++)
        {
          
                // Each slot draws its own sprite index from LotterySprite; on a win, the sprite
                // drawn for the chosen slot supplies the scene name.
                s = LotterySprite.GetSprite(DataTool.Random(0,LotterySprite.SpriteNum));
                goodsType = string.Empty;
         

            if (win && i == winIndex)
            {
                winGameName = s.name;
                wingoodsType = goodsType;
            }
            if (Array.Exists(wins, e => { return e == i; }))
            {
                lItems[i].Item1.sprite = nullSprite;
                lItems[i].gameObject.SetActive(false);
            }
            else
            {
                lItems[i].Item1.sprite = s;
                lItems[i].gameObject.SetActive(true);
            }
        }
    }
    void saveLottery()
    {
        if (win)
        {
            if (!string.IsNullOrEmpty(winGameName))
            {
                Global.instance.SetGoods(winGameName, wingoodsType, 1);
            }
        }
    }
}
