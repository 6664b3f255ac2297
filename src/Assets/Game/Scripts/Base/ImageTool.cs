/*
 * Holds shared UI state that the other helpers read. Init finds the object named "Canvas", derives
 * the canvas-to-reference scale, the canvas-to-screen scale and the screen centre, and loads every
 * prefab under "Prefabs/Gameing", all only once. Prefab lookup, ImgCBox creation and placement
 * build on that state. The Move, Scale and Rotation helpers each take one interpolation step per
 * call and return true on arrival, so callers drive them every frame until they do.
 */
using UnityEngine;
using UnityEngine.UI;


public class ImageTool {

    /// <summary>
    /// Filled by Init; until then lookups return null.
    /// </summary>
    static GameObject[] _ImagePrefabs;

    static bool _IsInit;
    static RectTransform ImageRect;

    /// <summary>
    /// 设计屏幕分辨率
    /// </summary>
    public static Vector2 FixedScreen;
    /// <summary>
    /// UI分辨率
    /// </summary>
    public static Vector2 UIScreen;
    static Vector2 _scale;
    static Vector2 _UIScale;

    static GameObject _canvasRoot;
    static GameObject _GameRoot;
    static Vector2 _MZero;

    public static Vector2 Scale {
        get { return _scale; }
        set { _scale = value; }
    }

    public static Vector2 UIScale {
        get { return _UIScale; }
        set { _UIScale = value; }
    }

    public static GameObject CanvasRoot {
        get {
            // Cached after the first successful Find, and retried while still null.
            if (_canvasRoot == null) {
                _canvasRoot = GameObject.Find("Canvas");
            }
            return _canvasRoot;
        }
    }



    public static GameObject GameRoot {
        get {
            if (_GameRoot == null) {
                _GameRoot = GameObject.Find("GameRoot");
            }
            return _GameRoot;
        }
        set { _GameRoot = value; }
    }

    private static GameObject Backward {
        get {
            GameObject obj = GameObject.Find("Backward");
            return obj;
        }
    }

    private static GameObject Forward {
        get {
            GameObject obj = GameObject.Find("Forward");
            return obj;
        }
    }

    public static Vector2 MZero {
        get { return _MZero; }
        set { _MZero = value; }
    }

    public static GameObject GetTransfrom(string name) {
        // Linear search that returns the first prefab with a matching name. It returns null when
        // nothing is loaded or no name matches.
        if (_ImagePrefabs == null || _ImagePrefabs.Length <= 0) {
            return null;
        }
        for(int i=0;i< _ImagePrefabs.Length; i++) {
            if (_ImagePrefabs[i] != null) {
                if (_ImagePrefabs[i].name == name) {
                    return _ImagePrefabs[i];
                }
            }
            
        }
        return null;
    }

    public static void Init() {
        // Later calls return at once, so values derived from the screen size keep their first-call
        // results.
        if (_IsInit) {
            return;
        }
        ImageRect = CanvasRoot.GetComponent<RectTransform>();

        FixedScreen = ImageRect.GetComponent<CanvasScaler>().referenceResolution;
        UIScreen = ImageRect.sizeDelta;

        // Canvas size over the CanvasScaler reference resolution; a 1280x720 canvas against a
        // 1920x1080 reference gives about 0.667.
        _UIScale.x = UIScreen.x / FixedScreen.x;
        _UIScale.y = UIScreen.y / FixedScreen.y;

        // Canvas units per screen pixel, used by Screen2UI and UI2Screen.
        _scale.x = ImageRect.sizeDelta.x / Screen.width;
        _scale.y = ImageRect.sizeDelta.y / Screen.height;
        // Integer division: a 1081-pixel-high screen gives a centre y of 540, not 540.5.
        _MZero = new Vector2(Screen.width / 2, Screen.height / 2);
        _ImagePrefabs = Resources.LoadAll<GameObject>("Prefabs/Gameing");
        _IsInit = true;
    }

    /// <summary>
    /// 加载精灵
    /// </summary>
    /// <param name="spritepath">Resource下精灵图片</param>
    public static Sprite LoadSprite(string spritepath) {
        return Resources.Load<Sprite>(spritepath);
    }

    public static ImgCBox AddImgCBox(string name,string caption,string value, enum_ImageMode mode, Vector3 postion,Vector3 scale,bool isscreenpos,bool canselect) {
        // Clones the "ImgComBox1" prefab, or returns null if it is not loaded, including before
        // Init. The clone is activated, counted as one item, placed through SetUIPostion and
        // scaled.
        GameObject tmp = GetTransfrom("ImgComBox1");
        if (tmp != null) {
            GameObject tmpAddObj = MonoBehaviour.Instantiate(tmp);
            tmpAddObj.gameObject.SetActive(true);
            ImgCBox tmpItem = tmpAddObj.gameObject.GetComponent<ImgCBox>();
            tmpAddObj.name = name;
            tmpItem.CaptionItem.text = caption;
            tmpItem.ItemValue = value;
            tmpItem.ShowMode = mode;
            tmpItem.CanSelect = canselect;
            tmpItem.ItemCount = 1;
            SetUIPostion(tmpItem.Trans, postion, isscreenpos);
            tmpItem.Trans.localScale = scale;
            return tmpItem;
        }else {
            return null;
        }
    }

    /// <summary>
    /// 将物体置于指定位置
    /// </summary>
    /// <param name="rectF"></param>
    /// <param name="postion"></param>
    public static void SetUIPostion(RectTransform rectF, Vector3 postion,bool isScreenPos) {
        Vector3 LocalPosition = Vector3.zero;
        if (isScreenPos)
        {
            // A screen point is shifted to the canvas centre and scaled; a UI point is used as is.
            LocalPosition = CoordinateTool.Screen2UI(postion);
        }
        else {
            LocalPosition = postion;
        }
        rectF.anchoredPosition3D = LocalPosition;
    }

    public static void SetSilhouette(Transform trans, bool silhouette) {
        if (trans != null) {
            ImgCBox item = trans.GetComponent<ImgCBox>();
            if (item != null) {
                item.SetSilhouette(silhouette);
            }
        }
    }

    /// <summary>
    /// 移动图片
    /// </summary>
    /// <param name="rectF"></param>
    /// <param name="target"></param>
    /// <param name="t"></param>
    /// <returns>true达到目的地</returns>
    public static bool MoveImage(ref RectTransform rectF,Vector3 target,float t,bool isScreenPos = false)
    {
        if (isScreenPos)
        {
            target = CoordinateTool.Screen2UI(target);
        }
        float distance = Vector3.Distance(rectF.anchoredPosition3D, target);
        // Each call covers the fraction t of the remaining gap. With t=0.5, a 100-unit gap takes
        // seven calls to drop below 1, and the eighth snaps to the target and returns true. At
        // 0.01 or less it returns true without moving.
        if (distance > 1)
        {
            Vector3 tmp = Vector3.Lerp(rectF.anchoredPosition3D, target, t);
            SetUIPostion(rectF, tmp, false);
            return false;
        }
        else if (distance > 0.01f && distance <= 1)
        {
            ImageTool.SetUIPostion(rectF, target, false);
            return true;
        }
        return true;
    }

    /// <summary>
    /// 缩放图片
    /// </summary>
    /// <param name="rectF"></param>
    /// <param name="target"></param>
    /// <param name="t"></param>
    /// <returns>true达到目的地</returns>
    public static bool ScaleImage(RectTransform rectF, Vector3 target, float t)
    {
        // Never snaps, so the final scale can differ from target by up to 0.01.
        if (Vector3.Distance(rectF.localScale, target) > 0.01f)
        {
            Vector3 tmp = Vector3.Lerp(rectF.localScale, target, t);
            rectF.localScale = tmp;
            return false;
        }
        return true;
    }

    /// <summary>
    /// 翻转图片
    /// </summary>
    /// <param name="rectF"></param>
    /// <param name="target"></param>
    /// <param name="t"></param>
    /// <returns>true达到目的地</returns>
    public static bool RotationImage(RectTransform rectF,ref Vector3 source, Vector3 target, float t)
    {
        // The caller keeps the current Euler angles in source, so each step interpolates those
        // angles instead of values read back from the rotation.
        if (Vector3.Distance(source, target) > 0.01f)
        {
            Vector3 tmp = Vector3.Lerp(source, target, t);
            source = tmp;
            rectF.localRotation = Quaternion.Euler(tmp);
            return false;
        }
        return true;
    }

    public static Sprite GetNumSprite(int NumType, Sprite[] spritesW, Sprite[] spritesB, string n) {
        // Only the first ten entries are checked, so the chosen array needs at least ten sprites.
        // NumberType.IntPositive selects spritesW, any other type selects spritesB, and null means
        // no name matched.
        for (int i = 0; i < 10; i++) {
            if (NumType == NumberType.IntPositive) {
                if (spritesW[i].name == n) {
                    return spritesW[i];
                }
            }
            else {
                if (spritesB[i].name == n) {
                    return spritesB[i];
                }
            }
        }
        return null;
    }
}
