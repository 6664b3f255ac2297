/*
 * Start runs as a coroutine that yields one frame at a time until Global has system info, grade
 * and achievement info and at least two language entries. It then loads the User scene.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// 第一个场景的启动：初始化界面工具，启动 Global（系统配置、游戏配置、声音、广告），配置读完后进入用户场景
/// </summary>
public class GameStart : MonoBehaviour
{
    IEnumerator Start()
    {
        ImageTool.Init();
        Global global = Global.instance;
        while (global.Sysinfo == null || global.Sysinfo.Gamesztk == null || global.Sysinfo.Gamesztk.GradeInfo == null
            || global.Sysinfo.Gamesztk.AchInfo == null || global.Sysinfo.SysCfg.LanguageInfoList.Count < 2)
        {
            yield return null;
        }
        SceneManager.LoadScene("User");
    }
}
