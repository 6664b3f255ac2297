/*
 * When a 2D collider enters this trigger, ItemTool turns off its ImgCBox body, the object is
 * hidden and JYBGameX counts a success.
 */
using UnityEngine;
using System;

public class BoxTrigger : MonoBehaviour {

    public JYBGame JYBGameX;

    void OnTriggerEnter2D(Collider2D other) {
        try {
            if (other.gameObject != null) {
                ItemTool.SetItemBody2D(other.gameObject.GetComponent<ImgCBox>(), false, other.gameObject.GetComponent<RectTransform>().localScale);
                other.gameObject.SetActive(false);
                JYBGameX.SetSucessNum();
            }
        }
        catch (Exception ex) {
            Debug.LogError(ex.Message);
        }
    }
}
