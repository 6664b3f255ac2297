using System;

/// <summary>
/// 图片资源（SysInfo.PList、Lottery 声明它，没有成员被调用）
/// </summary>
[Serializable]
public class PicSource
{
}
