/*
 * Shows a number string as a row of digit images, one slot per character, taking each sprite from
 * ImageTool.GetNumSprite using the NumW and NumB sprite sets and NumType. SetNum also stores the
 * parsed integer, which GetValue returns.
 */
using UnityEngine;
using UnityEngine.UI;

public class NumItem : MonoBehaviour {

    public Image[] NumImg;
    public RectTransform[] NumRect;
    public GameSprites NumW;
    public GameSprites NumB;
    public int NumType = NumberType.IntPositive;

    private int _CurValue = 0;

    /// <summary>
    /// 设定编号
    /// </summary>
    /// <param name="num"></param>
    public void SetNum(string num)
    {
        for (int i = 0; i < NumImg.Length; i++)
        {
            // All slots are hidden first, so a shorter number leaves no digits from the previous
            // one. A null or empty string stops here with every slot hidden and the stored value
            // unchanged.
            NumImg[i].enabled = false;
        }

        if (string.IsNullOrEmpty(num))
            return;

        // Convert.ToInt32 throws on text that is not a whole number, and NumImg must hold at least
        // as many slots as the string has characters.
        _CurValue = System.Convert.ToInt32(num);

        for (int i = 0; i < num.Length; i++)
        {
            NumImg[i].enabled = true;
            NumImg[i].sprite = ImageTool.GetNumSprite(NumType, NumW.GetSprites(), NumB.GetSprites(), num.Substring(i, 1));
        }

        // The layout follows the parsed value: one digit is centred, two digits sit at -40 and 40,
        // and three sit at -80, 0 and 80. Values of 1000 or more leave the positions unchanged.
        if (_CurValue < 10)
        {
            NumRect[0].anchoredPosition3D = Vector3.zero;
        }
        else if (_CurValue >= 10 && _CurValue < 100)
        {
            NumRect[0].anchoredPosition3D = new Vector3(-40, 0, 0);
            NumRect[1].anchoredPosition3D = new Vector3(40, 0, 0);
        }
        else if (_CurValue >= 100 && _CurValue < 1000)
        {
            NumRect[0].anchoredPosition3D = new Vector3(-80, 0, 0);
            NumRect[1].anchoredPosition3D = Vector3.zero;
            NumRect[2].anchoredPosition3D = new Vector3(80, 0, 0);
        }
    }

    public int GetValue()
    {
        return _CurValue;
    }

    public void Show(bool isShow)
    {
        try
        {
            for (int i = 0; i < NumImg.Length; i++)
            {
                // Sets every slot, including slots that SetNum left hidden.
                NumImg[i].enabled = isShow;
            }
        }
        catch (System.Exception e)
        {
            Debug.LogError(e.Message);
        }
    }
}
