/*
 * Holds the game's current stage in one static field that any script can read or set; IsPlaying is
 * true only in Play.
 */
using System;
using UnityEngine;

public enum GameStageType
{
    Idel,
    Start,
    Play,
    Pause,
    NextLevel,
    GameOver
}


public static class GameStage
{
    static GameStageType type;

    public static GameStageType Type
    {
        get
        {
            return type;
        }
        set
        {
            type = value;
        }
    }

    public static Boolean IsPlaying()
    {
        return type == GameStageType.Play;
    }
}
