/*
 * Data holder for a grade, its achievements and an icon.
 */
using UnityEngine;

/// <summary>
/// 成绩界面上的一个游戏：等级、成就与图标
/// </summary>
public class GameItem
{
    public Grade GradeInfo = new Grade();
    public AchievementItem[] Achs;
    public Sprite GIco;
}
