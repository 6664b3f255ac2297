/*
 * Blinks the OK button by swapping its material between Hilhlight and none every half second. On
 * Start it puts the number box into numbers-only mode and shows it only when ShowNum is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class Bell : MonoBehaviour {
    public bool ShowNum;
    public ImgCBox Num;
    public Image OkBtn;
    public Material Hilhlight;
    float deltaTime = 0;
    bool isHigh;
    // Update is called once per frame
    void Update () {
        try{
            deltaTime += Time.deltaTime;
            if(deltaTime > 0.5f){
                // Resetting to zero drops the overshoot, so each interval lasts at least 0.5 s and
                // runs slightly longer on slow frames.
                deltaTime = 0f;
                if(isHigh){
                    OkBtn.material = Hilhlight;
                    isHigh = false;
                }else{
                    OkBtn.material = null;
                    isHigh = true;
                }
            }
        }catch(System.Exception ex){
            Debug.LogError(ex.Message);
        }
	}
    void Start () {
        try{
            if(Num != null){
                Num.ShowMode = enum_ImageMode.OnlyNum;
                Num.gameObject.SetActive(ShowNum);
            }
        }catch(System.Exception ex){
            Debug.LogError(ex.Message);
        }
    }
}
