/*
 * Displays one tile that can show up to five images, a background, a caption text or a digit
 * display, in the combination chosen by ShowMode and BoxMode. Setting ItemCount, ShowMode or
 * BoxMode stores the value and reruns InitShow. InitShow first hides every optional part and then
 * turns back on what the mode needs, calling showItem to size the tile and place the images.
 * SetCaption sends text to the digit display in number modes and to the caption text otherwise.
 * SetSilhouette and SelectItem swap materials, and Reset clears the tile's data and stops its
 * animation controllers.
 */
using UnityEngine;
using UnityEngine.UI;

public class ImgCBox : BaseItem {
    //静止图片
    public Material SilhouetteMat;
    /// <summary>
    /// Assigned to the background's material when SelectItem receives Select, but only while
    /// CanSelect is true.
    /// </summary>
    public Material HighLight;
    //物理属性
    public Rigidbody2D Body2D;
    public CircleCollider2D Circle2D;
    /// <summary>
    /// Receives the caption in SetCaption whenever ShowMode is one of the four number modes.
    /// </summary>
    public NumItem Num;
    /// <summary>
    /// MoveControl, SoundControl and ScaleControl are switched off by Reset, and InitShow also
    /// switches SoundControl off each time it runs.
    /// </summary>
    public MoveAuto MoveControl;
    public SoundAuto SoundControl;
    public ScaleAuto ScaleControl;
    public TurnAuto TurnControl;


    // 背景
    public Image BackGround;
    /// <summary>
    /// Activated by InitShow only in the Num, OnlyNum, NumAndItem and NumBkAndItem modes.
    /// </summary>
    public GameObject NumObj;

    //item 1
    public Image Item1;
    public RectTransform Item1Trans;
    //item 2
    public Image Item2;
    public RectTransform Item2Trans;
    //item 3
    public Image Item3;
    public RectTransform Item3Trans;
    //item 4
    public Image Item4;
    public RectTransform Item4Trans;
    //item 5
    public Image Item5;
    public RectTransform Item5Trans;

    /// <summary>
    /// Shown only in OnlyText and TextAndItem; showItem resizes its rect to match the tile.
    /// </summary>
    public Text CaptionItem;
    public RectTransform CaptionTrans;

    /// <summary>
    /// Hidden again by every InitShow run.
    /// </summary>
    public Image SelectImg;
    public RectTransform SelectTrans;
    /// <summary>
    /// When false, SelectItem returns at once, so the background keeps whatever material it already
    /// has.
    /// </summary>
    public bool CanSelect = false;

    /// <summary>
    /// Only the values 1 to 5 show any image, so the default 0 leaves all five slots hidden.
    /// </summary>
    private int _ItemCount = 0;
    private enum_ImageMode _ShowMode = enum_ImageMode.Normal;
    private enum_ImgCBoxMode _BoxMode;


    /// <summary>
    /// Each of the three setters stores its value and reruns InitShow. Setting them one after
    /// another therefore rebuilds the layout each time, and the last call reflects all three
    /// values.
    /// </summary>
    public int ItemCount {
        get { return _ItemCount; }
        set {
            _ItemCount = value;
            InitShow();
        }
    }
    public enum_ImageMode ShowMode {
        get { return _ShowMode; }
        set {
            _ShowMode = value;
            InitShow();
        }
    }

    public enum_ImgCBoxMode BoxMode
    {
        get { return _BoxMode; }
        set
        {
            _BoxMode = value;
            InitShow();
        }
    }

    /// <summary>
    /// 初始化， 开关的组合
    /// </summary>
    public void InitShow()
    {
        // Every optional part is switched off first, so a change of mode never leaves parts of the
        // previous mode visible; the switch below then turns on only what the current ShowMode
        // needs.
        SoundControl.enabled = false;
        BackGround.enabled = false;
        NumObj.SetActive(false);

        // 关闭时，最大有五张图
        Item1.gameObject.SetActive(false);
        Item2.gameObject.SetActive(false);
        Item3.gameObject.SetActive(false);
        Item4.gameObject.SetActive(false);
        Item5.gameObject.SetActive(false);

        SelectImg.gameObject.SetActive(false);
        CaptionItem.gameObject.SetActive(false);

        // The background is on in Normal, OnlyText, Num and NumBkAndItem. Images are laid out in
        // Normal, OnlyItem, TextAndItem, NumAndItem and NumBkAndItem. A ShowMode value not listed
        // here leaves everything hidden.
        switch (ShowMode)
        {
            case enum_ImageMode.Normal:
                BackGround.enabled = true;
                showItem();
                break;
            case enum_ImageMode.OnlyText:
                BackGround.enabled = true;
                CaptionItem.gameObject.SetActive(true);
                break;
            case enum_ImageMode.OnlyItem:
                showItem();
                break;
            case enum_ImageMode.TextAndItem:
                CaptionItem.gameObject.SetActive(true);
                showItem();
                break;
            case enum_ImageMode.NumAndItem:
                NumObj.SetActive(true);
                showItem();
                break;
            case enum_ImageMode.Num:
                BackGround.enabled = true;
                NumObj.SetActive(true);
                break;
            case enum_ImageMode.NumBkAndItem:
                BackGround.enabled = true;
                showItem();
                NumObj.SetActive(true);
                break;
            case enum_ImageMode.OnlyNum:
                NumObj.SetActive(true);
                break;
        }
    }

    /// <summary>
    /// Sizes the tile and places the active images according to BoxMode and ItemCount. A count
    /// outside 1 to 5 activates no image, but the tile size is still set.
    /// </summary>
    void showItem()
    {
        switch (_BoxMode)
        {
            case enum_ImgCBoxMode.Normal:
                // Normal mode keeps the tile square. Images shrink as the count grows, while their
                // offsets stay fixed at 50 units from the centre. For example, if ItemSize were
                // 200, two images would each be 100 wide at x -50 and 50 and would meet at the
                // centre.
                Trans.sizeDelta = new Vector2(ItemSize, ItemSize);

                if (_ItemCount == 1)
                {
                    Item1.gameObject.SetActive(true);
                    Item1Trans.anchoredPosition3D = new Vector3(0, 0, 0);
                    Item1Trans.sizeDelta = new Vector2(ItemSize, ItemSize);


                }
                else if (_ItemCount == 2)
                {
                    Item1.gameObject.SetActive(true);
                    Item1Trans.anchoredPosition3D = new Vector3(-50, 0, 0);
                    Item1Trans.sizeDelta = new Vector2(ItemSize * 0.5f, ItemSize * 0.5f);
                    Item2.gameObject.SetActive(true);
                    Item2Trans.anchoredPosition3D = new Vector3(50, 0, 0);
                    Item2Trans.sizeDelta = new Vector2(ItemSize * 0.5f, ItemSize * 0.5f);
                }
                else if (_ItemCount == 3)
                {
                    // Three images: two on the lower row at y -50 and one centred on the upper row
                    // at y 50.
                    Item1.gameObject.SetActive(true);
                    Item1Trans.anchoredPosition3D = new Vector3(-50, -50, 0);
                    Item1Trans.sizeDelta = new Vector2(ItemSize * 0.5f, ItemSize * 0.5f);
                    Item2.gameObject.SetActive(true);
                    Item2Trans.anchoredPosition3D = new Vector3(50, -50, 0);
                    Item2Trans.sizeDelta = new Vector2(ItemSize * 0.5f, ItemSize * 0.5f);
                    Item3.gameObject.SetActive(true);
                    Item3Trans.anchoredPosition3D = new Vector3(0, 50, 0);
                    Item3Trans.sizeDelta = new Vector2(ItemSize * 0.5f, ItemSize * 0.5f);
                }
                else if (_ItemCount == 4)
                {
                    // Four images form a 2 by 2 grid, top row first at y 50, with left placed
                    // before right.
                    Item1.gameObject.SetActive(true);
                    Item1Trans.anchoredPosition3D = new Vector3(-50, 50, 0);
                    Item1Trans.sizeDelta = new Vector2(ItemSize * 0.5f, ItemSize * 0.5f);
                    Item2.gameObject.SetActive(true);
                    Item2Trans.anchoredPosition3D = new Vector3(50, 50, 0);
                    Item2Trans.sizeDelta = new Vector2(ItemSize * 0.5f, ItemSize * 0.5f);
                    Item3.gameObject.SetActive(true);
                    Item3Trans.anchoredPosition3D = new Vector3(-50, -50, 0);
                    Item3Trans.sizeDelta = new Vector2(ItemSize * 0.5f, ItemSize * 0.5f);
                    Item4.gameObject.SetActive(true);
                    Item4Trans.anchoredPosition3D = new Vector3(50, -50, 0);
                    Item4Trans.sizeDelta = new Vector2(ItemSize * 0.5f, ItemSize * 0.5f);
                }
                else if (_ItemCount == 5)
                {
                    // Five images are each 0.33 of ItemSize: the four corners of the 2 by 2 grid,
                    // plus Item5 at the centre.
                    Item1.gameObject.SetActive(true);
                    Item1Trans.anchoredPosition3D = new Vector3(-50, 50, 0);
                    Item1Trans.sizeDelta = new Vector2(ItemSize * 0.33f, ItemSize * 0.33f);
                    Item2.gameObject.SetActive(true);
                    Item2Trans.anchoredPosition3D = new Vector3(50, 50, 0);
                    Item2Trans.sizeDelta = new Vector2(ItemSize * 0.33f, ItemSize * 0.33f);
                    Item3.gameObject.SetActive(true);
                    Item3Trans.anchoredPosition3D = new Vector3(-50, -50, 0);
                    Item3Trans.sizeDelta = new Vector2(ItemSize * 0.33f, ItemSize * 0.33f);
                    Item4.gameObject.SetActive(true);
                    Item4Trans.anchoredPosition3D = new Vector3(50, -50, 0);
                    Item4Trans.sizeDelta = new Vector2(ItemSize * 0.33f, ItemSize * 0.33f);
                    Item5.gameObject.SetActive(true);
                    Item5Trans.anchoredPosition3D = new Vector3(0, 0, 0);
                    Item5Trans.sizeDelta = new Vector2(ItemSize * 0.33f, ItemSize * 0.33f);
                }
                break;
            case enum_ImgCBoxMode.Expand:
                // Expand mode widens the tile to ItemCount times ItemSize and keeps every image
                // full size in one row. Centres are 256 apart and symmetric about 0, following x =
                // (i - (n - 1) / 2) * 256 for slot i counted from 0; for n = 4 this gives -384,
                // -128, 128 and 384. The images fill the widened tile edge to edge only when
                // ItemSize is 256.
                Trans.sizeDelta = new Vector2(ItemSize * _ItemCount, ItemSize);

                if (_ItemCount == 1)
                {
                    Item1.gameObject.SetActive(true);
                    Item1Trans.anchoredPosition3D = new Vector3(0, 0, 0);
                    Item1Trans.sizeDelta = new Vector2(ItemSize, ItemSize);
                }
                else if (_ItemCount == 2)
                {
                    Item1.gameObject.SetActive(true);
                    Item1Trans.anchoredPosition3D = new Vector3(-128, 0, 0);
                    Item1Trans.sizeDelta = new Vector2(ItemSize, ItemSize);
                    Item2.gameObject.SetActive(true);
                    Item2Trans.anchoredPosition3D = new Vector3(128, 0, 0);
                    Item2Trans.sizeDelta = new Vector2(ItemSize, ItemSize);
                }
                else if (_ItemCount == 3)
                {
                    Item1.gameObject.SetActive(true);
                    Item1Trans.anchoredPosition3D = new Vector3(-256, 0, 0);
                    Item1Trans.sizeDelta = new Vector2(ItemSize, ItemSize);
                    Item2.gameObject.SetActive(true);
                    Item2Trans.anchoredPosition3D = new Vector3(0, 0, 0);
                    Item2Trans.sizeDelta = new Vector2(ItemSize, ItemSize);
                    Item3.gameObject.SetActive(true);
                    Item3Trans.anchoredPosition3D = new Vector3(256, 0, 0);
                    Item3Trans.sizeDelta = new Vector2(ItemSize, ItemSize);
                }
                else if (_ItemCount == 4)
                {
                    Item1.gameObject.SetActive(true);
                    Item1Trans.anchoredPosition3D = new Vector3(-384, 0, 0);
                    Item1Trans.sizeDelta = new Vector2(ItemSize, ItemSize);
                    Item2.gameObject.SetActive(true);
                    Item2Trans.anchoredPosition3D = new Vector3(-128, 0, 0);
                    Item2Trans.sizeDelta = new Vector2(ItemSize, ItemSize);
                    Item3.gameObject.SetActive(true);
                    Item3Trans.anchoredPosition3D = new Vector3(128, 0, 0);
                    Item3Trans.sizeDelta = new Vector2(ItemSize, ItemSize);
                    Item4.gameObject.SetActive(true);
                    Item4Trans.anchoredPosition3D = new Vector3(384, 0, 0);
                    Item4Trans.sizeDelta = new Vector2(ItemSize, ItemSize);
                }
                else if (_ItemCount == 5)
                {
                    Item1.gameObject.SetActive(true);
                    Item1Trans.anchoredPosition3D = new Vector3(-512, 0, 0);
                    Item1Trans.sizeDelta = new Vector2(ItemSize, ItemSize);
                    Item2.gameObject.SetActive(true);
                    Item2Trans.anchoredPosition3D = new Vector3(-256, 0, 0);
                    Item2Trans.sizeDelta = new Vector2(ItemSize, ItemSize);
                    Item3.gameObject.SetActive(true);
                    Item3Trans.anchoredPosition3D = new Vector3(0, 0, 0);
                    Item3Trans.sizeDelta = new Vector2(ItemSize, ItemSize);
                    Item4.gameObject.SetActive(true);
                    Item4Trans.anchoredPosition3D = new Vector3(256, 0, 0);
                    Item4Trans.sizeDelta = new Vector2(ItemSize, ItemSize);
                    Item5.gameObject.SetActive(true);
                    Item5Trans.anchoredPosition3D = new Vector3(512, 0, 0);
                    Item5Trans.sizeDelta = new Vector2(ItemSize, ItemSize);
                }
                break;
        }

        // The caption rect follows the tile size just computed. In OnlyText, Num and OnlyNum,
        // showItem does not run, so the caption keeps its previous size.
        CaptionTrans.sizeDelta = Trans.sizeDelta;
    }

    public override void SelectItem(enum_SelectMode e)
    {   
        // Selection changes only the background material. A null material makes the Image fall
        // back to its default material, and other enum_SelectMode values change nothing.
        if (!CanSelect)
            return;

        switch (e)
        {
            case enum_SelectMode.Normal:
                BackGround.material = null;
                break;
            case enum_SelectMode.Select:
                BackGround.material = HighLight;
                break;
        }
    }


    public override void SetCaption(string s)
    {
        base.SetCaption(s);

        // In the four number modes, NumItem.SetNum parses the caption with Convert.ToInt32, so the
        // caption must then be a whole-number string; an empty string simply hides the digits.
        if (ShowMode == enum_ImageMode.NumAndItem
            || ShowMode == enum_ImageMode.Num
             || ShowMode == enum_ImageMode.NumBkAndItem
            || ShowMode == enum_ImageMode.OnlyNum)
        {
            Num.SetNum(s);
        }        
        else
        {
            CaptionItem.text = s;
        }
    }


    public override void SetValue(string v)
    {
        // Adds nothing to the base behaviour.
        base.SetValue(v);        
    }

    /// <summary>
    /// 页面元素 静止化
    /// </summary>
    public void SetSilhouette(bool silhouette)
    {
        // Only the first three slots are affected, and slots without a sprite are skipped, so
        // empty slots keep their current material. Setting null returns an image to its default UI
        // material.
        if (silhouette)
        {
            if (Item1 != null && Item1.sprite != null)
            {
                Item1.material = SilhouetteMat;
            }
            if (Item2 != null && Item2.sprite != null)
            {
                Item2.material = SilhouetteMat;
            }
            if (Item3 != null && Item3.sprite != null)
            {
                Item3.material = SilhouetteMat;
            }
        }
        else
        {
            if (Item1 != null && Item1.sprite != null)
            {
                Item1.material = null;
            }
            if (Item2 != null && Item2.sprite != null)
            {
                Item2.material = null;
            }
            if (Item3 != null && Item3.sprite != null)
            {
                Item3.material = null;
            }
        }
    }

    /// <summary>
    /// 获取页面图片
    /// </summary>
    /// <returns></returns>
    public Sprite[] GetItemSprite()
    {
        // Returns the sprites of the first three slots in order, with null for an empty slot;
        // Item4 and Item5 are not included.
        return new Sprite[] { Item1.sprite, Item2.sprite, Item3.sprite };
    }

    public void Reset()
    {
        // Clears the tile's data and all five sprites, and disables the move, sound and scale
        // controllers; TurnControl is left as it is. If a step throws, the error is logged and all
        // later steps are skipped.
        try
        {
            MyTag = string.Empty;
            ItemValue = string.Empty;
            Caption = string.Empty;
            Item1.sprite = null;
            Item2.sprite = null;
            Item3.sprite = null;
            Item4.sprite = null;
            Item5.sprite = null;
            SelectMode = enum_SelectMode.Normal;
            MoveControl.enabled = false;
            SoundControl.enabled = false;
            ScaleControl.enabled = false;
        }
        catch (System.Exception e)
        {
            Debug.LogError(e.Message);
        }
    }
}
