/*
 * Tracks the objects whose colliders are inside this 2D trigger area and records the latest enter
 * or exit event. Unity calls the two trigger callbacks, which update the private list and then
 * store the object and mode. The mode is also copied to a BaseItem on the same object when one
 * exists.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 放置区域：记录进入或离开的物体（TriggerObj）、状态（CurMode）和区域内的数量，区域的 BaseItem 同步 SelectMode
/// </summary>
public class ItemTrigger : MonoBehaviour
{
    public GameObject TriggerObj;

    public enum_SelectMode CurMode = enum_SelectMode.Normal;

    private List<GameObject> _Items = new List<GameObject>();

    void OnTriggerEnter2D(Collider2D other)
    {
        try
        {
            // The check counts a repeated enter only once, so GetCount stays a count of distinct
            // objects.
            if (!_Items.Contains(other.gameObject))
            {
                _Items.Add(other.gameObject);
            }
            setMode(other.gameObject, enum_SelectMode.Enter);
        }
        catch (Exception ex)
        {
            Debug.LogError(ex.Message);
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        try
        {
            // Remove does nothing for an object that was never listed, but the Exit mode is still
            // recorded.
            _Items.Remove(other.gameObject);
            setMode(other.gameObject, enum_SelectMode.Exit);
        }
        catch (Exception ex)
        {
            Debug.LogError(ex.Message);
        }
    }

    private void setMode(GameObject obj, enum_SelectMode mode)
    {
        TriggerObj = obj;
        CurMode = mode;
        BaseItem item = GetComponent<BaseItem>();
        if (item != null)
        {
            item.SelectMode = mode;
        }
    }

    /// <summary>
    /// 区域内物体的数量
    /// </summary>
    public int GetCount()
    {
        return _Items.Count;
    }

    public RectTransform GetTrans()
    {
        return GetComponent<RectTransform>();
    }

    /// <summary>
    /// 清空区域内的物体
    /// </summary>
    public void ClearItem()
    {
        _Items.Clear();
    }
}
