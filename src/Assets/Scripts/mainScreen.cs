/*
 * Click handlers for the main screen. ShowQuestion toggles the question panel, and ShowScore
 * clears IsPlaying and refreshes the game info before loading the GameScore scene.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// 游戏主界面
/// </summary>
public class mainScreen : MonoBehaviour
{
    /// <summary>
    /// 主界面的问题窗口
    /// </summary>
    public QuestionUI Questionwin;

    /// <summary>
    /// 显示问题窗口（内容未购买时）
    /// </summary>
    public void ShowQuestion(int n)
    {
        try
        {
            // Any positive n shows a fresh question; zero or a negative value hides the panel.
            Questionwin.SetQuestion(n > 0);
        }
        catch (Exception ex)
        {
            Debug.LogError(ex.Message);
        }
    }

    /// <summary>
    /// 查看成绩（不在游戏中）：各世界的游戏、等级和成就
    /// </summary>
    public void ShowScore()
    {
        try
        {
            Global.instance.IsPlaying = false;
            Global.instance.Gameinfo.RefreshGame();
            SceneManager.LoadScene("GameScore");
        }
        catch (Exception ex)
        {
            Debug.LogError(ex.Message);
        }
    }
}
