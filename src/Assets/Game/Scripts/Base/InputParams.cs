using UnityEngine;

/// <summary>
/// 一个手指（或按键）在当前帧的输入
/// </summary>
public class InputParams
{
    /// <summary>
    /// Same value as Touch.fingerId.
    /// </summary>
    public int FingerId;
    public enum_InputCommand InputFlag = enum_InputCommand.None;
    /// <summary>
    /// 屏幕坐标
    /// </summary>
    public Vector3 InputPostion;
    /// <summary>
    /// Movement since the last frame, in screen pixels.
    /// </summary>
    public Vector2 MoveDelta;
}
