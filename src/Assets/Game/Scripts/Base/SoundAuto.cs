/*
 * Plays a named sound through Global's SoundControl once a delay passes. PlaySound arms it, and
 * LateUpdate adds frame time, plays once and disables the component.
 */
using UnityEngine;
using System;

public class SoundAuto : MonoBehaviour {

    private bool _BeginPlay;
    private float _DelayTime;
    private string _SoundName;
    private bool _Loop;

    private float _CurTime;

    void LateUpdate() {
        if (!_BeginPlay) {
            return;
        }
        _CurTime += Time.deltaTime;
        // The comparison is strict, so a delay of 0 plays on the first frame with positive
        // deltaTime.
        if (_CurTime > _DelayTime) {
            Global.instance.SoundControl.PlaySound(_SoundName, _Loop, 0);
            this.enabled = false;
            _BeginPlay = false;
        }
    }

    public void PlaySound(string soundName,bool loop,float delayTime) {
        try {
            _CurTime = 0;
            _SoundName = soundName;
            _Loop = loop;
            _DelayTime = delayTime;
            _BeginPlay = true;
            this.enabled = true;
        } catch(Exception ex) {
            Debug.LogError(ex.Message);
        }
    }
}
