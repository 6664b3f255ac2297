/*
 * Turns an ImgCBox through the Euler angles in TargetRotation in order, starting from
 * SourceRotation once DelayTime runs out. BegeinTrun arms it. LateUpdate then steps
 * ImageTool.RotationImage with RotationSpeed as the lerp fraction. Each reached angle advances
 * _Index and sets the face parts' visibility to IsFront. After the last angle, the object's active
 * state becomes EndShow, IsOk becomes true and the component disables itself.
 */
using UnityEngine;

public class TurnAuto : MonoBehaviour {

    public Vector3 SourceRotation;

    public Vector3[] TargetRotation;

    public float RotationSpeed;

    public float DelayTime;

    public bool IsFront;

    public bool EndShow;

    public bool IsOk;

    private ImgCBox _ImgCBox;
    private bool _Rotation;
    private int _Index;
    private Vector3 tmpRotationsource;
    private Vector3 tmpRotationtarget;

    // Use this for initialization
    void Start()
    {
        _ImgCBox = GetComponent<ImgCBox>();
    }

    void LateUpdate()
    {
        if (_Rotation == false) {
            return;
        }

        // DelayTime is used up in place, and BegeinTrun does not restore it.
        DelayTime -= Time.deltaTime;

        if (DelayTime > 0) {
            return;
        }
        IsOk = rotation();
    }

    private bool rotation() {
        if (ImageTool.RotationImage(_ImgCBox.Trans, ref tmpRotationsource, tmpRotationtarget, RotationSpeed)) {
            _Index += 1;
            if (_Index >= TargetRotation.Length)
            {
                gameObject.SetActive(EndShow);
                _Rotation = false;
                this.enabled = false;
                return true;
            }
            tmpRotationsource = tmpRotationtarget;
            tmpRotationtarget = TargetRotation[_Index];
            _ImgCBox.Item1.enabled = IsFront;
            _ImgCBox.Item2.enabled = IsFront;
            _ImgCBox.Item3.enabled = IsFront;
            _ImgCBox.Item4.enabled = IsFront;
            _ImgCBox.Item5.enabled = IsFront;
            _ImgCBox.CaptionItem.enabled = IsFront;
            _ImgCBox.Num.Show(IsFront);
        }
        return false;
    }

    /// <summary>
    /// 开始翻转
    /// </summary>
    public void BegeinTrun() {
        try {
            if (_ImgCBox == null) {
                _ImgCBox = GetComponent<ImgCBox>();
            }
            _ImgCBox.Trans.rotation = Quaternion.Euler(SourceRotation);
            _Index = 0;
            IsOk = false;
            tmpRotationsource = SourceRotation;
            // An empty TargetRotation throws here; the catch logs it and the turn never starts.
            tmpRotationtarget = TargetRotation[0];
            _Rotation = true;
            this.enabled = true;
        } catch(System.Exception ex) {
            Debug.LogError(ex.Message);
        }
    }
}
