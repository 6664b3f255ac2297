/*
 * Random helpers and number splitting that share one System.Random instance; SplitNum and
 * SplitNums draw their values through the int Random overload.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 随机数与数字拆分
/// </summary>
public static class DataTool
{
    static readonly System.Random _random = new System.Random();

    /// <summary>
    /// [0,1) 之间的随机数
    /// </summary>
    public static float Random()
    {
        return (float)_random.NextDouble();
    }

    /// <summary>
    /// [min,max) 之间的随机整数，inclMax 时包含 max
    /// </summary>
    public static int Random(int min, int max, bool inclMax = false)
    {
        // Random(1,5,true) sets top to 6, so 5 can be drawn; when top is not above min, min is
        // returned without calling Next.
        int top = inclMax ? max + 1 : max;
        return top <= min ? min : _random.Next(min, top);
    }

    /// <summary>
    /// [min,max) 之间 count 个不同的随机整数（不够时取全部）
    /// </summary>
    public static int[] RandomArrar(int count, int min, int max, bool inclMax = false)
    {
        return RandomArrar(count, min, max, new int[0], inclMax);
    }

    /// <summary>
    /// 同上，并且不取 exclude 中的数
    /// </summary>
    public static int[] RandomArrar(int count, int min, int max, int[] exclude, bool inclMax)
    {
        List<int> pool = new List<int>();
        // The pool is min..max-1, or min..max with inclMax, minus excluded values; e.g. min 1, max
        // 4, exclude {2} gives {1,3}.
        for (int i = min, top = inclMax ? max : max - 1; i <= top; i++)
        {
            if (Array.IndexOf(exclude, i) < 0)
            {
                pool.Add(i);
            }
        }
        // The length is clipped to the pool size and never below zero, so a negative count gives
        // an empty array.
        int[] result = new int[Math.Max(0, Math.Min(count, pool.Count))];
        for (int i = 0; i < result.Length; i++)
        {
            int n = _random.Next(pool.Count);
            result[i] = pool[n];
            // Removing each drawn value keeps the picks distinct.
            pool.RemoveAt(n);
        }
        return result;
    }

    /// <summary>
    /// 把 total 拆成两个数，两数之和为 total；第一个数不小于第二个（MakeJM 只限制第一个框的个数）；canZero 时可以有 0
    /// </summary>
    public static void SplitNum(int total, enum_Calculation op, bool canZero, out int[] nums)
    {
        // With total 5 and canZero false, low is 1 and first is drawn from 1..4; a draw of 2 gives
        // {2,3}, which is reversed to {3,2}.
        int low = canZero || total < 2 ? 0 : 1;
        int first = Random(low, total - low, true);
        nums = new int[] { first, total - first };
        if (nums[0] < nums[1])
        {
            Array.Reverse(nums);
        }
    }

    /// <summary>
    /// 把 total 拆成 parts 个正整数（total 不够时有 0），和为 total
    /// </summary>
    public static int[] SplitNums(int total, int parts)
    {
        int[] nums = new int[parts];
        int left = total;
        for (int i = 0; i < parts - 1; i++)
        {
            // keep reserves one unit for each later part; e.g. total 5 and parts 3 draw the first
            // value from 1..3, say 2, and the second from 1..2, say 1, leaving 2 as the last
            // value.
            int keep = Math.Max(0, parts - 1 - i);
            nums[i] = left - keep >= 1 ? Random(1, left - keep, true) : 0;
            left -= nums[i];
        }
        nums[parts - 1] = left;
        return nums;
    }

    /// <summary>
    /// 数字的每一位
    /// </summary>
    public static string[] NumToStr(int n)
    {
        string s = n.ToString();
        string[] result = new string[s.Length];
        for (int i = 0; i < s.Length; i++)
        {
            result[i] = s.Substring(i, 1);
        }
        return result;
    }
}
