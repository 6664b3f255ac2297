using UnityEngine;

/// <summary>
/// 图片池中的一项
/// </summary>
public class SpriteItem
{
    /// <summary>
    /// Name that identifies this sprite among the entries of the sprite pool.
    /// </summary>
    public string SpriteName;
    /// <summary>
    /// Image returned for SpriteName when the pool is searched.
    /// </summary>
    public Sprite SpriteSource;
}
