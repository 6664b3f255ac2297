/*
 * Keeps named sprites loaded from Resources in a fixed array. Each add fills the first free slot,
 * and lookups search by name.
 */
using UnityEngine;

/// <summary>
/// 图片池
/// </summary>
public class ImgPool {

    private SpriteItem[] SpritePool;

    public int MaxSprite = 100;

    public ImgPool() {
        // The length is fixed here from MaxSprite's initial value of 100.
        SpritePool = new SpriteItem[MaxSprite];
    }

    public void AddSprite2Pool(string name,string spritepath) {
        if (string.IsNullOrEmpty(spritepath)) {
            return;
        }
        // Uses the first empty slot; a failed load leaves it empty, and a full pool drops the
        // sprite.
        for(int i=0;i< MaxSprite; i++) {
            if (SpritePool[i] == null) {
                Sprite tmpSprite = ImageTool.LoadSprite(spritepath);
                if (tmpSprite != null) {
                    SpritePool[i] = new SpriteItem() { SpriteName = name, SpriteSource = tmpSprite };
                }
                break;
            }
        }
    }

    public SpriteItem FindSprite(string name) {
        // With duplicate names, the lowest slot wins.
        for (int i = 0; i < MaxSprite; i++) {
            if (SpritePool[i] != null) {
                if (SpritePool[i].SpriteName == name) {
                    return SpritePool[i];
                }
            }
        }
        return null;
    }
}
