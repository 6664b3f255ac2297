/*
 * Places the game-type tiles in a column inside a given rect, and switches the current game when
 * one of them is chosen by name. ShowGame moves the highlight background onto the matching tile,
 * sets the global current game, resets progress to the first sub-game and has ScoreInfo rebuild
 * its item list.
 */
using System;
using UnityEngine;

public class GameTypeInfo : BaseItem
{
    public RectTransform[] Game;
    public RectTransform CurBackground;
    public ScoreInfo ScoreInfoX;
    private Vector2 _ItemSize;
    private Vector3[] _ItemPoints;
    public void ShowGame(string game)
    {
        try
        {
            for (int i = 0, length = Game.Length; i < length; i++)
            {
                // Names are compared after trimming, but Enum.Parse below receives the untrimmed
                // string.
                if (game.Trim() == Game[i].name.Trim())
                {
                    CurBackground.anchoredPosition3D = Game[i].anchoredPosition3D;
                    Global.instance.CurGame = (enum_Game)Enum.Parse(typeof(enum_Game), game);
                    // Picking a game restarts its progress at the first of its sub-games.
                    Global.instance.Gameinfo.CurGameIndex = 0;
                    ScoreInfoX.SetGame();
                }
            }
        }
        catch (Exception err)
        {
            Debug.LogError(err.Message);
        }
    }

    /// <summary>
    /// 位置初始化
    /// </summary>
    /// <param name="rect"></param>
    public void InitPlace(RectTransform rect)
    {
        try
        {
            // Tiles are square, at 90% of a quarter of the rect's height: a height of 800 gives
            // 180 by 180.
            _ItemSize = new Vector2(rect.sizeDelta.y * 0.25f * 0.9f, rect.sizeDelta.y * 0.25f * 0.9f);
            _ItemPoints = CoordinateTool.GetPoints(new Vector3((rect.sizeDelta.x - _ItemSize.x) * 0.5f, 0), rect.rect, 4, 1, Vector2.one);
            CurBackground.sizeDelta = _ItemSize;
            CurBackground.anchoredPosition3D = _ItemPoints[0];
            for (int i = 0, length = Game.Length; i < length; i++)
            {
                Game[i].sizeDelta = _ItemSize;
                // Tile i takes point i, so Game cannot have more entries than GetPoints returns.
                Game[i].anchoredPosition3D = _ItemPoints[i];
            }
        }
        catch (Exception err)
        {
            Debug.LogError(err.Message);
        }
    }
}
