/*
 * Serves as the base component for selectable UI items, holding a caption, name, numeric ID,
 * string value, position and a free-form tag behind plain properties. Setting SelectMode stores
 * the mode and then calls the virtual SelectItem, so subclasses redraw on every assignment, even
 * when the mode is unchanged. SetName also renames the GameObject's transform, and GetName falls
 * back to that transform name while no name is stored. GetScreenPos refreshes the position through
 * GetUIPos before converting it with CoordinateTool.UI2Screen.
 */
using UnityEngine;

public class BaseItem : MonoBehaviour {
    public static float ItemSize = 256;
    public RectTransform Trans;
    string _Caption;
    string _ItemName;
    int _ItemID;
    string _ItemValue;
    enum_SelectMode _SelectMode;
    Vector3 _ItemPos;
    object _MyTag = string.Empty;

    public bool Enable = true;
    public object MyTag{
        get{
            return _MyTag;
        }
        set{
            _MyTag = value;
        }
    }

    public string Caption{
        get{
            return _Caption;
        }
        set{
            _Caption = value;
        }
    }
    public string ItemName{
        get{
            return _ItemName;
        }
        set{
            _ItemName = value;
        }
    }
    public int ItemID{
        get{
            return _ItemID;
        }
        set{
            _ItemID = value;
        }
    }
    public string ItemValue{
        get{
            return _ItemValue;
        }
        set{
            _ItemValue = value;
        }
    }
    public enum_SelectMode SelectMode{
        get{
            return _SelectMode;
        }
        set{
            _SelectMode = value;
            // The hook runs after the field is stored, so an override that reads SelectMode
            // already sees the new value.
            SelectItem(_SelectMode);
        }
    }
    public Vector3 ItemPos{
        get{
            return _ItemPos;
        }
        set{
            _ItemPos = value;
        }
    }
    public virtual void SelectItem(enum_SelectMode e){
    }
    public virtual string GetValue(){
        return ItemValue;
    }
    public virtual void SetValue(string v){
        ItemValue = v;
    }
    public virtual void SetCaption(string s){
        _Caption = s;
    }
    public virtual string GetCaption(){
        return _Caption;
    }
    public virtual void SetName(string s){
        // Null or empty names are ignored, leaving both the stored name and the transform name as
        // they were.
        if(string.IsNullOrEmpty(s)){
            return;
        }
        _ItemName = s;
        this.transform.name = _ItemName;
    }
    public virtual string GetName(){
        if(string.IsNullOrEmpty(_ItemName)){
            return this.transform.name;
        }
        return _ItemName;
    }
    public virtual int GetID(){
        // Returns the transform's instance ID, not the ItemID property, so the two can differ.
        return this.transform.GetInstanceID();
    }
    public virtual Vector3 GetUIPos(){
        RectTransform trans = this.GetComponent<RectTransform>();
        // Without a RectTransform the cached _ItemPos is returned unchanged: whatever ItemPos was
        // last set to, or Vector3.zero if it was never set.
        if(trans != null){
            _ItemPos = trans.anchoredPosition3D;
        }
        return _ItemPos;
    }
    public virtual Vector3 GetScreenPos(){
        Vector3 ret = GetUIPos();
        return CoordinateTool.UI2Screen(ret);
    }
}
