using UnityEngine;

/// <summary>
/// Values are matched by name in GameStage, so reordering is safe only without stored integers.
/// </summary>
public enum GameStageType {
	Start,
	Pause,
	Play,
	NextLevel,
}
