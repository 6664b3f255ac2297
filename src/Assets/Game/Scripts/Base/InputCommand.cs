using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 触摸与按键转为输入命令；手指按下的 BaseItem 被选中（Select），抬起后恢复（Normal）
/// </summary>
public static class InputCommand
{
    /// <summary>
    /// Starts empty, so reads before the first UpdateCommand see no inputs.
    /// </summary>
    public static InputParams[] Inputs = new InputParams[0];

    /// <summary>
    /// Items selected by each finger, keyed by Touch.fingerId.
    /// </summary>
    static readonly Dictionary<int, List<BaseItem>> _Selected = new Dictionary<int, List<BaseItem>>();
    static readonly List<int> _Lifted = new List<int>();

    /// <summary>
    /// 安卓返回键，当前帧
    /// </summary>
    public static InputParams Andriod
    {
        get
        {
            // A new object on each read. GetKeyDown is true only in the frame Escape is pressed.
            return new InputParams() { InputFlag = Input.GetKeyDown(KeyCode.Escape) ? enum_InputCommand.Cancel : enum_InputCommand.None };
        }
    }

    /// <summary>
    /// 每帧刷新 Inputs
    /// </summary>
    public static void UpdateCommand()
    {
        // Release is delayed by one frame. A finger lifted this frame still reports PressUp while
        // its items stay Select, so handlers can see what was under it. Those items return to
        // Normal at the start of the next call.
        for (int i = 0; i < _Lifted.Count; i++)
        {
            if (!_Selected.ContainsKey(_Lifted[i])) continue;
            foreach (BaseItem item in _Selected[_Lifted[i]])
            {
                if (item != null)
                {
                    item.SelectMode = enum_SelectMode.Normal;
                }
            }
            _Selected.Remove(_Lifted[i]);
        }
        _Lifted.Clear();
        // Replaced on every call, so keep no references across frames. Only touches are read here.
        Inputs = new InputParams[Input.touchCount];
        for (int i = 0; i < Inputs.Length; i++)
        {
            Touch touch = Input.GetTouch(i);
            Inputs[i] = new InputParams() { FingerId = touch.fingerId, InputPostion = touch.position, MoveDelta = touch.deltaPosition };
            switch (touch.phase)
            {
                case TouchPhase.Began:
                    Inputs[i].InputFlag = enum_InputCommand.PressDown;
                    selectAt(touch);
                    break;
                case TouchPhase.Ended:
                case TouchPhase.Canceled:
                    Inputs[i].InputFlag = enum_InputCommand.PressUp;
                    _Lifted.Add(touch.fingerId);
                    break;
                default:
                    Inputs[i].InputFlag = enum_InputCommand.PressMove;
                    break;
            }
        }
    }

    static void selectAt(Touch touch)
    {
        List<BaseItem> items = new List<BaseItem>();
        // Without a main camera, the screen position is used as the world point. Every BaseItem
        // under the point is selected, not only the topmost.
        foreach (Collider2D col in Physics2D.OverlapPointAll(Camera.main == null ? (Vector3)touch.position : Camera.main.ScreenToWorldPoint(touch.position)))
        {
            BaseItem item = col.GetComponent<BaseItem>();
            if (item != null)
            {
                item.SelectMode = enum_SelectMode.Select;
                items.Add(item);
            }
        }
        _Selected[touch.fingerId] = items;
    }
}
