/*
 * Redraws a button for its selection state. Normal clears the material and restores NormalSprite,
 * while Select shows HighlightSprite and applies the HighLight material. The current sprite stays
 * when the relevant sprite is unassigned, and any other mode is ignored.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonItem : BaseItem {
    public Material HighLight;
    public Image ButtonImg;
    public Sprite NormalSprite;
    public Sprite HighlightSprite;
    public Sprite DisableSprite;

    public override void SelectItem(enum_SelectMode e){
        switch(e){
        case enum_SelectMode.Normal:
            ButtonImg.material = null;
            if(NormalSprite != null){
                ButtonImg.sprite = NormalSprite;
            }
            break;
        case enum_SelectMode.Select:
            if(HighlightSprite != null){
                ButtonImg.sprite = HighlightSprite;
            }
            ButtonImg.material = HighLight;
            break;
        }
    }
}
