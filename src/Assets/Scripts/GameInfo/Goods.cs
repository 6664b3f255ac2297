/*
 * A plain serializable data holder of three public fields, with no behaviour.
 */
using System;

/// <summary>
/// 背包里的物品（抽奖得到的奖品）
/// </summary>
[Serializable]
public class Goods
{
    public string Name;
    public string GoodType;
    public int Count;
}
