/*
 * Builds a scrolling list of achievement rows for one game item, then scrolls to and animates each
 * highlighted row one second apart, with a sound for each. SetAchInfo stores the item and creates
 * a fixed pool of MaxAchcount row objects the first time it runs. ShowAchInfo hides every pooled
 * row, lays the list out again and fills the first rows from the item's achievements. The overload
 * that takes a Hashtable also finds the rows whose ID matches each key and starts the timed
 * sequence that LateUpdate plays. The pool must exist before ShowAchInfo fills rows.
 */
using System;
using System.Collections;
using UnityEngine;


public class GameScoreBox : MonoBehaviour
{
    /// <summary>
    /// Pooled row objects, created once by initAchlist and reused by hiding and re-showing them.
    /// </summary>
    private GameObject[] achList;
    public GameObject AchItem;
    public RectTransform AchListBox;
    public string AchSound;
    public MoveAuto AchBoxMove;
    public int MaxAchcount = 30;     //最大的成就数 


    private RectTransform _AchRect;
    private AchItemUI achitemInfo;
    private GameItem _GameItem;

    /// <summary>
    /// Rows still to be highlighted, trimmed to those actually found, stepped through by
    /// _highLightIndex.
    /// </summary>
    private AchItemUI[] _highLightAchs;
    private int _highLightIndex;
    private bool _ShowHighlight;
    private float deltaTime;
    private string _tempStr;

    /// <summary>
    /// Plays one highlight step per second while _ShowHighlight is set, and stops itself once the
    /// index passes the last row.
    /// </summary>
    void LateUpdate()
    {
        try
        {
            if (!_ShowHighlight)
            {
                return;
            }
            if (_highLightAchs == null || _highLightIndex >= _highLightAchs.Length)
            {
                _ShowHighlight = false;
                return;
            }
            deltaTime += Time.deltaTime;
            if (deltaTime < 1f)
            {
                return;
            }
            // Scrolls so the row sits near the top of the box: with 3 achievements the box is 800
            // high, the second row is at y=100, and the target y is 400 - 100 - 100 = 200.
            AchBoxMove.TargetPoints = new Vector3[] { new Vector3(AchListBox.anchoredPosition3D.x, AchListBox.sizeDelta.y * 0.5f - _highLightAchs[_highLightIndex].AchRect.anchoredPosition3D.y - 100) };
            AchBoxMove.BeginMove();
            _highLightAchs[_highLightIndex].ScaleItem();
            Global.instance.SoundControl.PlaySound(AchSound, false, 0);
            // Resetting the timer makes the next highlight wait a full second after this one.
            deltaTime = 0;
            _highLightIndex++;
        }
        catch (Exception err)
        {
            Debug.LogError(err.Message);
        }

    }
    //得到数据实例化成就项
    public void SetAchInfo(GameItem item)
    {
        try
        {
            if (item == null)
            {
                return;
            }
            _GameItem = item;
            initAchlist();
        }
        catch (Exception err)
        {
            Debug.LogError(err.Message);
        }
    }

    //实时更新成就
    public void ShowAchInfo()
    {
        try
        {
            if (_GameItem == null)
            {
                return;
            }
            makeAchlist(_GameItem);
        }
        catch (Exception err)
        {
            Debug.LogError(err.Message);
        }
    }
    //显示成就项
    public void ShowAchInfo(Hashtable highlights)
    {
        try
        {
            // Must run first: findachItem only matches active rows, and this call activates the
            // rows for the current achievements.
            ShowAchInfo();
            if (highlights == null || highlights.Count <= 0)
            {
                return;
            }
            _highLightAchs = new AchItemUI[highlights.Count];
            int index = 0;
            foreach (DictionaryEntry de in highlights)
            {
                // Keys with no matching visible row are skipped, so the array can end up shorter
                // than the Hashtable.
                achitemInfo = findachItem(de.Key.ToString());
                if (achitemInfo != null)
                {
                    _highLightAchs[index] = achitemInfo;
                    index++;
                }

            }
            Array.Resize(ref _highLightAchs, index);
            _ShowHighlight = true;
            _highLightIndex = 0;
            // Starting at 1 makes the first highlight fire on the next LateUpdate, with no
            // one-second wait.
            deltaTime = 1f;
        }
        catch (Exception err)
        {
            Debug.LogError(err.Message);
        }

    }
    //初始化：一次性
    private void initAchlist()
    {
        // Runs once: later calls keep the existing pool, even if MaxAchcount has changed.
        if (achList != null && achList.Length > 0)
        {
            return;
        }
        achList = new GameObject[MaxAchcount];
        for (int i = 0; i < MaxAchcount; i++)
        {
            achList[i] = GameObject.Instantiate(AchItem) as GameObject;
            achList[i].transform.SetParent(AchListBox);
            achList[i].GetComponent<RectTransform>().localScale = new Vector3(ImageTool.UIScale.x, ImageTool.UIScale.x, 1);
        }
    }
    private void clearAchInfo()
    {
        if (achList == null || achList.Length <= 0)
        {
            return;
        }
        for (int i = 0, length = achList.Length; i < length; i++)
        {
            achList[i].SetActive(false);
        }
    }
    //更新的时候实时更新数据 
    private void makeAchlist(GameItem item)
    {
        clearAchInfo();
        if (item == null || item.Achs == null || item.Achs.Length < 0)
        {
            return;
        }
        // Resets the scroll offset so each new showing starts at the top.
        AchListBox.anchoredPosition3D = Vector3.zero;//在弹出的时候需要设置下默认位置 
        // Height is one 200-unit slot per achievement plus one spare: 3 achievements give 800,
        // StartPos.y = 300, and rows sit at 300, 100 and -100.
        AchListBox.sizeDelta = new Vector2(-200, (item.Achs.Length + 1) * 200);
        Vector2 StartPos = new Vector2(0, AchListBox.sizeDelta.y * 0.5f - 100);
        for (int i = 0, length = item.Achs.Length; i < length; i++)
        {
            achList[i].SetActive(true);
            _AchRect = achList[i].GetComponent<RectTransform>();
            _AchRect.anchoredPosition3D = new Vector3(StartPos.x, StartPos.y - i * 200, 0);
            _AchRect.localScale = new Vector3(ImageTool.UIScale.x, ImageTool.UIScale.x, 1);
            achitemInfo = achList[i].GetComponent<AchItemUI>();
            _tempStr = Global.instance.GetLanguageValue(item.Achs[i].AcName);
            // Only localized text with a brace placeholder is formatted, with AcJS filling it in.
            if (_tempStr.Contains("{"))
            {
                _tempStr = string.Format(_tempStr, item.Achs[i].AcJS);
            }
            achitemInfo.SetAch(item.Achs[i].AcID, _tempStr, item.Achs[i].AcSuccess);
        }
    }
    private AchItemUI findachItem(string name)
    {
        if (achList == null || achList.Length <= 0)
        {
            return null;
        }
        for (int i = 0, length = achList.Length; i < length; i++)
        {
            if (achList[i] != null && achList[i].activeSelf)
            {
                achitemInfo = achList[i].GetComponent<AchItemUI>();
                // Compares the trimmed key against the row ID as it stands.
                if (achitemInfo.ID == name.Trim())
                {
                    return achitemInfo;
                }
            }
        }
        return null;
    }
}
