using System;
using UnityEngine;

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
            Questionwin.SetQuestion(n > 0);
        }
        catch (Exception ex)
        {
            Debug.LogError(ex.Message);
        }
    }
}
