/*
 * SetQuestion(true) draws a new sum, keeps its answer in _Answer and clears Result before showing
 * the panel. IsCorrect checks the typed text against that _Answer, so it is meaningful only after
 * SetQuestion(true) has run.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 家长问题：新建或删除用户前，回答一道算式
/// </summary>
public class QuestionUI : MonoBehaviour
{
    public Text QuestionText;
    /// <summary>
    /// 答案输入框（UserUI.Result）
    /// </summary>
    public InputField Result;

    private int _Answer;

    /// <summary>
    /// show 时出一道新题并显示，否则隐藏
    /// </summary>
    public void SetQuestion(bool show)
    {
        try
        {
            if (show)
            {
                int num1 = DataTool.Random(2, 9, true);
                int num2 = DataTool.Random(2, 9, true);
                int num3 = DataTool.Random(10, 99, true);
                // Example: num1 3, num2 7 and num3 45 give _Answer 66, shown as "3 × 7 + 45 = ?".
                _Answer = num1 * num2 + num3;
                QuestionText.text = string.Format("{0} × {1} + {2} = ?", num1, num2, num3);
                Result.text = string.Empty;
            }
            this.gameObject.SetActive(show);
        }
        catch (Exception ex)
        {
            Debug.LogError(ex.Message);
        }
    }

    public bool IsCorrect()
    {
        int value;
        // Surrounding spaces are ignored; empty or non-numeric text fails TryParse and counts as
        // wrong.
        return int.TryParse(Result.text.Trim(), out value) && value == _Answer;
    }
}
