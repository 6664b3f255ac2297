/// <summary>
/// NumItem.NumType 的取值
/// </summary>
public static class NumberType
{
    /// <summary>
    /// 正整数，白色数字图片
    /// </summary>
    public const int IntPositive = 0;
}
