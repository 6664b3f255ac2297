/*
 * Unity component that holds an assigned sprite array and returns it whole, by index or by sprite
 * name.
 */
using System;
using UnityEngine;

public class GameSprites : MonoBehaviour
{
    public Sprite[] GameSpriteList;
    public Int32 SpriteNum
    {
        get
        {
            // Returns 0 when the array is null or empty, so callers can use it as an exclusive
            // upper bound for an index.
            if (this.GameSpriteList != null && this.GameSpriteList.Length > 0)
            {
                return this.GameSpriteList.Length;
            }
            return 0;
        }
    }

    public Sprite[] GetSprites()
    {
        return this.GameSpriteList;
    }
    public Sprite GetSprite(int n)
    {
        return this.GameSpriteList[n];
    }
    /// <summary>
    /// 通过sprite名称返回
    /// </summary>
    /// <param name="s"></param>
    /// <returns></returns>
    public Sprite GetSprite(string s)
    {
        // Linear scan that returns the first sprite whose name equals s, or null; unlike SpriteNum
        // it needs a non-null array.
        for (int i = 0, count = this.GameSpriteList.Length; i < count; i++)
        {
            if (this.GameSpriteList[i].name == s)
            {
                return this.GameSpriteList[i];
            }
        }
        return null;
    }
}
