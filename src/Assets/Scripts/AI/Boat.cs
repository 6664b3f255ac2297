/*
 * Moves a boat panel across the UI through a MoveAuto component. Start places it at a top-left
 * spawn point, Enter slides it from there to DockedPos at top centre, and Exit slides it out past
 * the right edge. InitSize switches between a short and a tall hull layout by resizing the middle
 * piece and moving the top and bottom pieces to match.
 */
using UnityEngine;

public class Boat : MonoBehaviour {
    public RectTransform BoatRect;
    public MoveAuto MoveObj;
    public Vector3 DockedPos;
    public RectTransform BoatTop;
    public RectTransform BoatMiddle;
    public RectTransform BoatBottom;

    Vector3 bornPos;
    Vector3 exitPos;
    void Start(){
        // The rect height is used for both offsets. With a 1920x1080 UI screen and height 200,
        // bornPos is (-860, 440) and DockedPos is (0, 440).
        bornPos.x = -(ImageTool.UIScreen.x * 0.5f - BoatRect.sizeDelta.y * 0.5f);
        bornPos.y = (ImageTool.UIScreen.y * 0.5f - BoatRect.sizeDelta.y * 0.5f);
        BoatRect.anchoredPosition3D = bornPos;
        DockedPos = new Vector3(0,bornPos.y,0);
    }
    void Update(){
    }
    public void InitSize(int zhk){
        try{
            if(zhk == 1){
                BoatMiddle.sizeDelta = new Vector2(1024,380);
                BoatMiddle.anchoredPosition3D = new Vector3(0,0,0);
                BoatTop.anchoredPosition3D = new Vector3(0,254,0);
                BoatBottom.anchoredPosition3D = new Vector3(0,-290,0);
            }else{
                BoatMiddle.sizeDelta = new Vector2(1024,650);
                BoatMiddle.anchoredPosition3D = new Vector3(0,0,0);
                BoatTop.anchoredPosition3D = new Vector3(0,389,0);
                BoatBottom.anchoredPosition3D = new Vector3(0,-428,0);
            }
        }catch(System.Exception ex){
            Debug.LogError(ex.Message);
        }
    }
    
    public void Enter(){
        try{
            // Snapping back to bornPos first means every Enter starts from the spawn point,
            // wherever the boat currently is.
            BoatRect.anchoredPosition3D = bornPos;
            MoveObj.TargetPoints = new Vector3[1]{DockedPos};
            MoveObj.EndShow = true;
            MoveObj.MoveDelta = 0.05f;
            MoveObj.Uniform = true;
            MoveObj.BeginMove();
        }catch(System.Exception ex){
            Debug.LogError(ex.Message);
        }
    }
    public void Exit(){
        try{
            // Computed at call time, so it follows the current screen and rect size. With the
            // numbers above, x = 960 + 200 = 1160 and the target is (1160, 440).
            exitPos.x = ImageTool.UIScreen.x * 0.5f + BoatRect.sizeDelta.y;
            exitPos.y = (ImageTool.UIScreen.y * 0.5f - BoatRect.sizeDelta.y * 0.5f);
            MoveObj.TargetPoints = new Vector3[1]{exitPos};
            MoveObj.EndShow = true;
            MoveObj.MoveDelta = 0.02f;
            MoveObj.Uniform = true;
            MoveObj.BeginMove();
        }catch(System.Exception ex){
            Debug.LogError(ex.Message);
        }
    }
}
