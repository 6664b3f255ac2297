/*
 * Builds a dinosaur out of UI image boxes, with a tail, a row of body segments and a head, then
 * slides it on and off screen and uses the body segments as slots for a puzzle. InitDragon must
 * run first: it creates the segment array that every other method reads. Enter and Exit only
 * animate the body container through BMove. InitbodyData fills a centred window of segments from
 * source boxes and reports where the empty "KQ" slots are, in scaled coordinates. SetBodyCaption
 * maps such a point back to a slot to write an answer into it. ClearData resets the segments
 * between rounds.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class Dragon : MonoBehaviour {

    public float HeadW = 697;
    public float HeadH = 738;
    public float BodyW = 189;
    public float BodyH = 738;
    public float TailW = 697;
    public float TailH = 738;

    public Sprite HeadSprite;
    public Sprite BodySprite;
    public Sprite BodyNumKQSprite;
    public Sprite BodyNumGDSprite;
    public Sprite BodyNumCurSprite;
    public Sprite TailSprite;



    /// <summary>
    /// 恐龙头容器
    /// </summary>
    public GameObject HeadObj;

    public RectTransform HeadTrans;

    /// <summary>
    /// 恐龙身体容器
    /// </summary>
    public GameObject BodyObj;

    public RectTransform BodyTrans;

    /// <summary>
    /// 恐龙尾巴容器
    /// </summary>
    public GameObject TailObj;

    public RectTransform TailTrans;

    public Vector3 HeadPos, HeadAngle;
    public Vector3 BodyPos, BodyAngle;
    public Vector3 TailPos, TailAngle;


    public MoveAuto HMove, BMove, TMove;

    public int BodyLen;

    /// <summary>
    /// Index 0 is the tail, the last index is the head, and every index in between is a body
    /// segment, with BodyLen as the centre.
    /// </summary>
    private ImgCBox[] bodys;

    public void InitDragon()
    {
        bodys = initdragon(BodyObj.transform);
        // Parks the body far off screen so it stays hidden until Enter places it.
        BodyTrans.anchoredPosition3D = new Vector3(-99999, 0);
    }


    public void Enter()
    {
        // Starts the body fully left of the screen: all segments, the head, half the screen width
        // and a 200 margin. BodyPos.y sits 10% of the screen height below the centre, because 0.5
        // * 0.2 = 0.1.
        BodyPos.x = -(BodyLen * BodyW + HeadW + ImageTool.UIScreen.x * 0.5f + 200);
        BodyPos.y = -(ImageTool.UIScreen.y * 0.5f * 0.2f);
        BodyTrans.anchoredPosition3D = BodyPos;
        BodyTrans.rotation = Quaternion.Euler(BodyAngle);

        // Only x is reset to 0, so the body glides in along a level line. BodyPos keeps this y,
        // which the other methods rely on for their offset.
        BodyPos.x = 0f;
        BMove.TargetPoints = new Vector3[] { BodyPos };
        BMove.MoveDelta = 0.02f;
        BMove.DelayTime = 0.5f;
        BMove.Uniform = true;
        BMove.BeginMove();
    }

    public void Exit()
    {
        // Sends the body 7000 units right of wherever it is now, keeping its height.
        BMove.TargetPoints = new Vector3[] { new Vector3(BodyTrans.anchoredPosition3D.x + 7000, BodyTrans.anchoredPosition3D.y) };
        BMove.Uniform = true;
        BMove.MoveDelta = 0.02f;
        BMove.BeginMove();
    }

    public Vector3[] GetResultPos(int len)
    {
        Vector3[] rs = new Vector3[len];
        // Integer division centres the window on the middle segment. With BodyLen 3 and len 3,
        // start is 2, so segments 2, 3 and 4 are used. With len 2 it is segments 2 and 3, which
        // leans right.
        int start = (BodyLen - len / 2);
        for (int i = 0; i < len; i++)
        {
            rs[i] = bodys[start + i].Trans.anchoredPosition3D + new Vector3(0, BodyPos.y);
        }

        return rs;
    }


    public void InitbodyData(ImgCBox[] sourceValue, ref Vector3[] kqpoints)
    {
        int i = 0;
        // Uses the same centred window as GetResultPos, so result positions line up with the slots
        // filled here.
        int start = (BodyLen - sourceValue.Length / 2);
        for (int j = 0; j < sourceValue.Length; j++)
        {
            bodys[start + j].SetValue(sourceValue[j].ItemValue);
            bodys[start + j].MyTag = sourceValue[j].MyTag;
            // An "R" slot shows its value as a caption on the GD sprite. A "KQ" slot is an empty,
            // selectable bubble. Any other tag only copies the value and tag.
            if (sourceValue[j].MyTag.ToString() == "R")
            {
                bodys[start + j].Num.NumType = 1;
                bodys[start + j].ShowMode = enum_ImageMode.NumAndItem;
                bodys[start + j].SetCaption(sourceValue[j].ItemValue);
                bodys[start + j].Item1.sprite = BodyNumGDSprite;
            }
            else if (sourceValue[j].MyTag.ToString() == "KQ")
            {
                bodys[start + j].Item1.sprite = BodyNumKQSprite;
                bodys[start + j].CanSelect = true;

                bodys[start + j].SelectImg.sprite = BodyNumCurSprite;
                bodys[start + j].SelectTrans.anchoredPosition3D = bodys[start + j].Item1Trans.anchoredPosition3D;
                bodys[start + j].SelectTrans.localScale = bodys[start + j].Item1Trans.localScale;

                // kqpoints needs one entry per "KQ" source, filled in source order. Each point is
                // the segment position plus the body's vertical offset, scaled by this object's
                // localScale.
                kqpoints[i] = bodys[start + j].Trans.anchoredPosition3D + new Vector3(0, BodyPos.y);
                kqpoints[i].x *= this.transform.localScale.x;
                kqpoints[i].y *= this.transform.localScale.y;
                i++;
            }
        }
    }


    public void SetBodyCaption(Vector3 pos, string caption)
    {
        // Undoes the scaling and offset that InitbodyData applied to kqpoints. BodyPos.x is 0
        // after Enter, so subtracting it matches the x that was never offset.
        pos.y = pos.y / this.transform.localScale.y - BodyPos.y;
        pos.x = pos.x / this.transform.localScale.x - BodyPos.x;
        int len = bodys.Length;
        for (int i = 0; i < len; i++)
        {
            if (bodys[i].MyTag == null)
                continue;

            if (bodys[i].MyTag.ToString() == "KQ")//空泡
            {
                // A 10-unit tolerance absorbs float error from the scale round trip. Only the
                // first matching "KQ" slot gets the caption.
                if (Vector3.Distance(bodys[i].Trans.anchoredPosition3D, pos) < 10)
                {
                    bodys[i].ShowMode = enum_ImageMode.NumAndItem;
                    bodys[i].Num.NumType = NumberType.IntPositive;
                    bodys[i].SetCaption(caption);
                    return;
                }
            }
        }        
    }

    public void ShowBodyData(ImgCBox item, bool show)
    {
        item.NumObj.SetActive(show);
    }

    public ImgCBox GetSelectBody()
    {
        int len = bodys.Length;
        for (int i = 0; i < len; i++)
        {
            if (bodys[i].MyTag == null)
                continue;

            // Returns the first selected empty bubble, or null if none is selected.
            if (bodys[i].MyTag.ToString() == "KQ" && bodys[i].SelectMode == enum_SelectMode.Select)//空泡
            {
                return bodys[i];
            }
        }

        return null;
    }

    public ImgCBox[] GetBody()
    {    
        return bodys;
    }


    public void HighlightBody(ImgCBox item)
    {
        try
        {
            if (item == null)
                return;

            // Marks the slot by swapping in the "current" sprite; a null item is ignored.
            item.Item1.sprite = BodyNumCurSprite;
        }
        catch (Exception ex)
        {
            Debug.LogError(ex.Message);
        }
    }

    public void ClearData()
    {
        int end = bodys.Length - 1;
        // Skips index 0 and the last index, so the tail and head keep their sprites. Tags become
        // empty rather than null, so the tag checks in other methods still run but match nothing.
        for (int j = 1; j < end; j++)
        {
            bodys[j].MyTag = string.Empty;
            bodys[j].SetCaption(string.Empty);
            bodys[j].SetValue(string.Empty);
            bodys[j].ShowMode = enum_ImageMode.OnlyItem;
            bodys[j].Item1.sprite = BodySprite;
            bodys[j].CanSelect = false;
            bodys[j].CaptionItem.color = Color.black;
            bodys[j].CaptionItem.enabled = true;
        }
    }


    void Start()
    {

    }

    void Update()
    {

    }

    /// <summary>
    /// 初始化恐龙图片
    /// </summary>
    ImgCBox[] initdragon(Transform parent)
    {
        // With BodyLen 3 the array holds 7 entries: segments 1 to 5 sit at x = -2W to +2W around
        // the middle at 0. The tail goes at 0 and the head at 6.
        ImgCBox[] parts = new ImgCBox[BodyLen * 2 + 1];
        ImgCBox bodymid = addItem("body" + BodyLen.ToString(), "-1", "-1", enum_ImageMode.OnlyItem, BodySprite,  parent, new Vector3(0, 0), new Vector3(BodyW / BaseItem.ItemSize, BodyH / BaseItem.ItemSize));
        parts[BodyLen] = bodymid;

        // Starts at 1 because the middle segment is already placed. Each pass adds one segment on
        // each side, so there are 2 * BodyLen - 1 segments in total.
        for (int j = 1; j < BodyLen; j++)
        {
            ImgCBox bodyimg = addItem("body" + (BodyLen - j).ToString(), "-1", "-1", enum_ImageMode.OnlyItem, BodySprite, parent, new Vector3(-j * BodyW, 0), new Vector3(BodyW / BaseItem.ItemSize, BodyH / BaseItem.ItemSize));
            parts[BodyLen - j] = bodyimg;

            ImgCBox bodyimg2 = addItem("body" + (BodyLen + j).ToString(), "-1", "-1", enum_ImageMode.OnlyItem, BodySprite, parent, new Vector3(j * BodyW, 0), new Vector3(BodyW / BaseItem.ItemSize, BodyH / BaseItem.ItemSize));
            parts[BodyLen + j] = bodyimg2;
        }

      
        // Puts the tail's centre half a body width plus half a tail width left of the outermost
        // left segment. With the default sizes and BodyLen 3 that is -378 - 443 = -821.
        ImgCBox tail = addItem("Tail", "-1", "-1", enum_ImageMode.OnlyItem, TailSprite, parent, new Vector3(parts[1].Trans.anchoredPosition3D.x - (BodyW + TailW) * 0.5f, 0), new Vector3(TailW / BaseItem.ItemSize, TailH / BaseItem.ItemSize));
        parts[0] = tail;

        ImgCBox head = addItem("Head", "-1", "-1", enum_ImageMode.OnlyItem, HeadSprite, parent, new Vector3(parts[parts.Length - 2].Trans.anchoredPosition3D.x + (BodyW + HeadW) * 0.5f, 0), new Vector3(HeadW / BaseItem.ItemSize, HeadH / BaseItem.ItemSize));
        parts[parts.Length - 1] = head;


        return parts;
    }

    ImgCBox addItem(string name, string caption, string value, enum_ImageMode e, Sprite s, Transform parent, Vector3 pos, Vector3 scale)
    {
        // Items scale their image by size / BaseItem.ItemSize. The root scale is reset to one
        // after reparenting, so only Item1Trans carries the size.
        ImgCBox item = ImageTool.AddImgCBox(name, caption, value, e, Vector3.zero, Vector3.one, false, false);
        item.MoveControl.enabled = false;
        item.ItemCount = 1;
        item.Item1.sprite = s;

        item.gameObject.SetActive(true);
        item.transform.SetParent(parent);
        item.Trans.localScale = Vector3.one;
        item.Item1Trans.localScale = scale;
        item.Trans.anchoredPosition3D = pos;

        return item;
    }
}
