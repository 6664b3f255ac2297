/*
 * Provides static helpers for placing tiles on a board and for starting their animation
 * controllers. The position helpers hit-test items, snap a dropped position to the nearest grid
 * point within a scaled limit, count active items near a point, and detect duplicates by value or
 * by position. The animation helpers copy their arguments onto a Move, Scale, Rotation, Turn or
 * Num controller and then call its start method, each single-target overload wrapping its target
 * in a one-element array. SetItemBody2D switches an ImgCBox between a physics-driven state and a
 * trigger-only state.
 */
using UnityEngine;

public class ItemTool {

    /// <summary>
    /// 物件最大吸附距离
    /// </summary>
    public static float MaxDistance = 256f;

    /// <summary>
    /// 根据坐标，寻找对应物件
    /// </summary>
    /// <param name="items"></param>
    /// <param name="postion"></param>
    /// <returns></returns>
    public static BaseItem FindItemByPostion(BaseItem[] items, Vector3 postion)
    {
        // Returns the first item, in array order, whose anchored position is less than 10 units
        // from the given position; inactive items are included. Returns null when no item is that
        // close or the array is empty.
        for (int i = 0, max = items.Length; i < max; i++)
        {
            if (Vector3.Distance(items[i].Trans.anchoredPosition3D, postion) < 10f)
            {
                return items[i];
            }
        }
        return null;
    }

    /// <summary>
    /// 放入时，寻找最近的，可用的网格点
    /// </summary>
    /// <param name="GridPoints"></param>
    /// <param name="itemPos"></param>
    /// <param name="gridPos"></param>
    /// <returns></returns>
    public static bool GetNearPointInGrid(Vector3[] GridPoints, Vector3 itemPos, float scale, out Vector3 gridPos)
    {
        // gridPos stays zero and the result stays false unless some point lies within range.
        gridPos = Vector3.zero;

        bool result = false;
        float MinValue = float.MaxValue;
        float tempDelta = 0f;

        for (int i = 0; i < GridPoints.Length; i++)
        {
            tempDelta = Vector3.Distance(itemPos, GridPoints[i]);

            // Only a new strict minimum is checked against the limit, so the chosen point is the
            // nearest one overall, and ties keep the earlier point. Example with a limit of 256:
            // distances 300, 100, 150 first give a minimum of 300 (rejected), then 100 (accepted),
            // and 150 is not smaller, so the second point is returned with true.
            if (tempDelta < MinValue)
            {
                MinValue = tempDelta;
                // 判断距离是否符合规范
                if (MinValue <= scale * MaxDistance)
                {
                    gridPos = GridPoints[i];
                    result = true;
                }
            }
        }
        return result;
    }

    /// <summary>
    /// 接近已存点的最大范围
    /// </summary>
    /// <param name="items"></param>
    /// <param name="itemPos"></param>
    /// <returns></returns>
    public static int ExistsInPoint(BaseItem[] items, Vector3 itemPos, Vector3 scale)
    {
        // Counts active items whose centre is closer than one hundredth of ItemSize, scaled by
        // scale.x, so only items lying almost exactly on the point are counted. Only the x
        // component of scale is used.
        int n = 0;

        for (int i = 0; i < items.Length; i++)
        {
            if (!items[i].gameObject.activeSelf)
                continue;

            if (Vector3.Distance(itemPos, items[i].Trans.anchoredPosition3D) < scale.x * BaseItem.ItemSize * 0.01f)
            {
                n++;
            }
        }
        return n;
    }

    /// <summary>
    /// 此点，是否已存在图块
    /// </summary>
    /// <param name="items"></param>
    /// <param name="itemPos"></param>
    /// <returns></returns>
    public static int ExistsNearPoint(BaseItem[] items, Vector3 itemPos, Vector3 scale)
    {
        // Counts active items within half an ItemSize, scaled by scale.x; the y and z components
        // of scale are ignored.
        int n = 0;
        
        for (int i = 0; i < items.Length; i++)
        {
            if (!items[i].gameObject.activeSelf)
                continue;

            if (Vector3.Distance(itemPos, items[i].Trans.anchoredPosition3D) < scale.x * BaseItem.ItemSize * 0.5f)
            {
                n++;
            }
        }
        return n;
    }

    /// <summary>
    /// 此点，是否已存在图块 排除
    /// </summary>
    /// <param name="items"></param>
    /// <param name="Excludeitem"></param>
    /// <param name="itemPos"></param>
    /// <param name="scale"></param>
    /// <returns></returns>
    public static int ExistsNearPoint(BaseItem[] items, string Excludeitem, Vector3 itemPos, Vector3 scale)
    {
        // Same count as the overload above, but skips every item whose GameObject name equals
        // Excludeitem, so a caller can leave one named item out.
        int n = 0;

        for (int i = 0; i < items.Length; i++)
        {
            if (!items[i].gameObject.activeSelf || items[i].name == Excludeitem)
                continue;

            if (Vector3.Distance(itemPos, items[i].Trans.anchoredPosition3D) < scale.x * BaseItem.ItemSize * 0.5f)
            {
                n++;
            }
        }
        return n;
    }



    /// <summary>
    /// 是否已存在该图片
    /// </summary>
    /// <param name="tlist"></param>
    /// <param name="t"></param>
    /// <returns></returns>
    public static bool IsExistsItem(ImgCBox[] tlist, ImgCBox t)
    {
        // Duplicates are judged by ItemValue, not by reference. A null or empty list or a null t
        // returns false, and null entries are skipped.
        if (tlist == null || tlist.Length <= 0)
            return false;

        if (t == null)
            return false;

        for (int i = 0; i < tlist.Length; i++)
        {
            if (tlist[i] != null && tlist[i].ItemValue == t.ItemValue)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Discards the index and keeps only the found flag.
    /// </summary>
    public static bool IsExistsPos(Vector3[] tlist, Vector3 v) {
        int index = -1;
        return IsExistsPos(tlist, v, out index);
    }

    /// <summary>
    /// 是否已存在该位置
    /// </summary>
    /// <param name="tlist"></param>
    /// <param name="v"></param>
    /// <returns></returns>
    public static bool IsExistsPos(Vector3[] tlist, Vector3 v, out int index)
    {
        // Unity's Vector3 == treats vectors whose difference is within about 1e-5 as equal, so
        // near-identical positions count as the same. index receives the first match, or stays -1.
        index = -1;

        if (tlist == null || tlist.Length <= 0)
            return false;

        for (int i = 0; i < tlist.Length; i++)
        {
            if (tlist[i] == v)
            {                
                index = i;
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 图片自动移动
    /// </summary>
    /// <param name="moveControl"></param>
    /// <param name="targetPoint"></param>
    /// <param name="show"></param>
    /// <param name="speed"></param>
    /// <param name="delaytime"></param>
    public static void AutoMove(MoveAuto moveControl, Vector3 targetPoint, bool uniform, bool show, float speed, float delaytime = 0)
    {
        AutoMove(moveControl, new Vector3[1] { targetPoint }, uniform, show, speed, delaytime);
    }

    public static void AutoMove(MoveAuto moveControl, Vector3[] targetPoints, bool uniform, bool show, float speed, float delaytime = 0)
    {
        // All settings are written before BeginMove, so the move starts with them; the scale,
        // rotation, turn and number helpers below follow the same set-then-start order.
        moveControl.MoveDelta = speed;
        moveControl.EndShow = show;
        moveControl.Uniform = uniform;
        moveControl.TargetPoints = targetPoints;
        moveControl.DelayTime = delaytime;

        moveControl.BeginMove();
    }

    public static void AutoSound(SoundAuto soundControl, string SoundName, bool loop, float delaytime)
    {
        soundControl.PlaySound(SoundName, loop, delaytime);
    }

    public static void AutoScale(ScaleAuto scaleControl, Vector3 sourcescale, Vector3 targetScale, bool endshow, float speed, float delaytime = 0)
    {
        ItemTool.AutoScale(scaleControl, sourcescale, new Vector3[1] { targetScale }, endshow, speed, delaytime);
    }

    public static void AutoScale(ScaleAuto scaleControl, Vector3 sourcescale, Vector3[] targetScale, bool endshow, float speed, float delaytime = 0)
    {
        scaleControl.SourceScale = sourcescale;
        scaleControl.ScaleSpeed = speed;
        scaleControl.EndShow = endshow;
        scaleControl.TargetScale = targetScale;
        scaleControl.DelayTime = delaytime;
        scaleControl.BegeinScale();
    }

    public static void AutoRotation(RotationAuto rotationControl, Vector3 source, Vector3 target,
                        bool endshow, float speed, float delaytime)
    {
        AutoRotation(rotationControl, source, new Vector3[1] { target }, endshow, speed, delaytime);
    }

    public static void AutoRotation(RotationAuto rotationControl, Vector3 source, Vector3[] target,
                        bool endshow, float speed, float delaytime)
    {
        rotationControl.SourceRotation = source;
        rotationControl.RotationSpeed = speed;
        rotationControl.EndShow = endshow;
        rotationControl.TargetRotation = target;
        rotationControl.DelayTime = delaytime;

        rotationControl.BegeinRotation();
    }

    public static void AutoTrun(TurnAuto turnControl, Vector3 source, Vector3 target, bool isFront,
                            bool endshow, float speed, float delaytime)
    {
        AutoTrun(turnControl, source, new Vector3[1] { target }, isFront, endshow, speed, delaytime);
    }

    public static void AutoTrun(TurnAuto turnControl, Vector3 source, Vector3[] target, bool isFront,
                        bool endshow, float speed, float delaytime)
    {
        turnControl.SourceRotation = source;
        turnControl.RotationSpeed = speed;
        // IsFront is passed straight to the turn controller; apart from that field, this matches
        // AutoRotation.
        turnControl.IsFront = isFront;
        turnControl.EndShow = endshow;
        turnControl.TargetRotation = target;
        turnControl.DelayTime = delaytime;

        turnControl.BegeinTrun();
    }

    public static void AutoShowNum(NumAuto numControl, int start, int end, int step, bool endshow, float changetime,float delaytime = 0) {
        numControl.StartValue = start;
        numControl.EndValue = end;
        numControl.StepValue = step;
        numControl.EndShow = endshow;
        numControl.ChangeTime = changetime;
        numControl.DelayTime = delaytime;
        
        numControl.BegeinShowValue();
    }

    public static void SetItemBody2D(ImgCBox item, bool use2D, Vector3 scale)
    {
        try
        {
            // With use2D true, the body is dynamic with a solid collider of radius 130, so it
            // falls under gravity scale 1 and collides with other bodies. With use2D false, it is
            // kinematic with a trigger of radius 2, so it only reports overlaps. The scale is
            // applied in both cases, and an exception is logged and stops the remaining steps.
            item.Body2D.gravityScale = 1;
            item.Body2D.isKinematic = !use2D;
            item.Trans.localScale = scale;
            item.Circle2D.isTrigger = !use2D;

            if (use2D)
            {
                item.Circle2D.radius = 130f;
            }
            else
            {
                item.Circle2D.radius = 2f;
            }
        }
        catch (System.Exception e)
        {
            Debug.LogError(e.Message);
        }
    }
}
