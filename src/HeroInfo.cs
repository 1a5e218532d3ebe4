/*
 * Static game state that outlives scenes: health, score, level and the invulnerability flag used
 * after a hit. Init resets them for a new game and returns GameStage to Start.
 */
using UnityEngine;
using UnityEngine.UI;

public static class HeroInfo
{
    private static bool isReborn = false;
    private static int heath;
    private static int score = 0;
    private static int level = 0;

    public static bool IsReborn
    {
        get
        {
            return isReborn;
        }
        set
        {
            isReborn = value;
        }
    }

    /// <summary>
    /// Health and score are stored one higher than their public value: the setter adds 1 and the
    /// getter subtracts it, so Heath = 10 stores 11 and reads 10.
    /// </summary>
    public static int Heath
    {
        get
        {
            return heath-1;
        }
        set
        {
            heath = value+1;
        }
    }

    public static int Score
    {
        get
        {
            return score-1;
        }
        set
        {
            score = value + 1;
        }
    }

    public static void Init()
    {
        IsReborn = false;
        Heath = 10;
        Score = 0;
        GameStage.Type = GameStageType.Start;
    }

    public static int Level
    {
        get
        {
            return level;
        }
        set
        {
            level = value;
        }
    }
}
