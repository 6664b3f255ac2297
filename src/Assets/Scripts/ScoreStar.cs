/*
 * Turns an error count into a star score: SetScore clears the star materials, marks lost stars
 * with SilhouetteMat, stores the count through Global.instance.SetGrade and plays Sound.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ScoreStar : MonoBehaviour
{
    public string Sound;
    public Material SilhouetteMat;
    public Int32 Score;
    public Grade CurGrade;
    public string GoLevelName;
    public Image Star1;
    public Image Star2;
    public Image Star3;
    public Image[] Stars;
    int startcount = 0;
    public void SetScore(enum_GameItem e, Int32 errcnt)
    {
        this.Star1.material = null;
        this.Star2.material = null;
        this.Star3.material = null;
        startcount = 3;
        // For an integer this branch means errcnt == 1, giving 2 stars; 2 or more gives 1 star,
        // and 0 or less keeps 3.
        if (errcnt > 0 && errcnt <= 1)
        {
            this.Star3.material = SilhouetteMat;
            startcount = 2;
        }
        else if (errcnt > 1)
        {
            this.Star2.material = SilhouetteMat;
            this.Star3.material = SilhouetteMat;
            startcount = 1;
        }
        Global.instance.SetGrade(e, startcount);
        Global.instance.SoundControl.PlaySound(Sound);
    }
    public void OK()
    {
    }
}
