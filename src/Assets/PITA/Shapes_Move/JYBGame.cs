/*
 * Counts successes; each SetSucessNum call adds one to the public counter.
 */
using UnityEngine;

/// <summary>
/// 进入盒子（BoxTrigger）的物体计数
/// </summary>
public class JYBGame : MonoBehaviour
{
    public int SucessNum;

    public void SetSucessNum()
    {
        SucessNum++;
    }
}
