/*
 * Tracks a score for the current game and a random play order for three sub-games. GetScore reads
 * the current game from Global and adds the Start values of that game's three grade records,
 * skipping any that are null; an unrecognised game yields 0. RefreshGame resets CurGameIndex to 0
 * and rebuilds GameSort as three distinct values drawn from DataTool.Random. If too many draws are
 * needed, or anything throws, it falls back to the fixed order 0, 1, 2.
 */
using UnityEngine;

public class GameInfo : MonoBehaviour{
    public int[] GameSort;
    int _CurGameIndex;
    public int CurGameIndex{
        get{
            return _CurGameIndex;
        }
        set{
            _CurGameIndex = value;
        }
    }
    void Start(){
    }

    public int GetScore(){
        int ret = 0;
        // Each record is fetched twice, once for the null check and once to read Start, so
        // GetUserGrade must return the same result both times.
        switch(Global.instance.CurGame){
        case enum_Game.MFD:
            {
                if(Global.instance.GetUserGrade(enum_GameItem.MfdJM)!=null){
                    ret += Global.instance.GetUserGrade(enum_GameItem.MfdJM).Start;
                }
                if(Global.instance.GetUserGrade(enum_GameItem.MfdDBC)!=null){
                    ret += Global.instance.GetUserGrade(enum_GameItem.MfdDBC).Start;
                }
                if(Global.instance.GetUserGrade(enum_GameItem.MfdXHC)!=null){
                    ret += Global.instance.GetUserGrade(enum_GameItem.MfdXHC).Start;
                }
            }
            break;
        case enum_Game.DFC:
            {
                if(Global.instance.GetUserGrade(enum_GameItem.DfcQQB)!=null){
                    ret += Global.instance.GetUserGrade(enum_GameItem.DfcQQB).Start;
                }
                if(Global.instance.GetUserGrade(enum_GameItem.DfcMTT)!=null){
                    ret += Global.instance.GetUserGrade(enum_GameItem.DfcMTT).Start;
                }
                if(Global.instance.GetUserGrade(enum_GameItem.DfcTLQ)!=null){
                    ret += Global.instance.GetUserGrade(enum_GameItem.DfcTLQ).Start;
                }
            }
            break;
            
        case enum_Game.KLD:
            {
                if(Global.instance.GetUserGrade(enum_GameItem.KldKLXW)!=null){
                    ret += Global.instance.GetUserGrade(enum_GameItem.KldKLXW).Start;
                }
                if(Global.instance.GetUserGrade(enum_GameItem.KldZMC)!=null){
                    ret += Global.instance.GetUserGrade(enum_GameItem.KldZMC).Start;
                }
                if(Global.instance.GetUserGrade(enum_GameItem.KldFP)!=null){
                    ret += Global.instance.GetUserGrade(enum_GameItem.KldFP).Start;
                }
            }
            break;
            
        case enum_Game.SZJL:
            {
                if(Global.instance.GetUserGrade(enum_GameItem.SzjlSZJJF)!=null){
                    ret += Global.instance.GetUserGrade(enum_GameItem.SzjlSZJJF).Start;
                }
                if(Global.instance.GetUserGrade(enum_GameItem.SzjlSZTK)!=null){
                    ret += Global.instance.GetUserGrade(enum_GameItem.SzjlSZTK).Start;
                }
                if(Global.instance.GetUserGrade(enum_GameItem.SzjlSZZH)!=null){
                    ret += Global.instance.GetUserGrade(enum_GameItem.SzjlSZZH).Start;
                }
            }
            break;
        }
        return ret;
    }
    public void RefreshGame(){
        try{
            _CurGameIndex = 0;
            // Slots start at -1 so that unfilled entries do not match a drawn 0, 1 or 2 in the
            // Exists check; a default 0 would stop 0 from ever being accepted.
            GameSort = new int[3]{-1,-1,-1};
            int getNum = 0;
            int n = 100;
            // Loops until slots 0, 1 and 2 are filled, discarding any repeated draw. For example,
            // draws 2, 2, 0, 1 give GameSort {2, 0, 1} after four passes.
            while(getNum <= 2){
                int r = DataTool.Random(0,2,true);
                if(!System.Array.Exists(GameSort,(element)=>{return element == r;})){
                    GameSort[getNum] = r;
                    getNum ++;;
                }
                // n counts every draw, successful or not, so after 100 draws the loop gives up and
                // uses the fixed order.
                n --;
                if(n <= 0){
                    GameSort = new int[3]{0,1,2}; 
                    break;
                }
            }
        }catch(System.Exception ex){
            GameSort = new int[3]{0,1,2}; 
            Debug.LogError(ex.Message);
        }
    }
}
