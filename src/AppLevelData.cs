using UnityEngine;

/// <summary>
/// The game's shared state: the choices of the level-selection screen and the saved-settings keys and
/// values.
/// </summary>
[System.Serializable]
public class AppLevelData {
	public enum GameMode { CAREER, TIME_TRIAL, FREESTYLE }
	public enum DayNightMode { DAY, NIGHT }

	public static readonly AppLevelData Instance = new AppLevelData();

	public static GameMode Game_Mode = GameMode.CAREER;
	public static DayNightMode DayNight_Mode = DayNightMode.DAY;
	public static int SelectedLevelInd = 1;
	public static int SelectedVehicleInd = 0;
	public static bool DustEnabled = true;
	public static bool GameStart;

	public const string CONTROL_TYPE_KEY = "ControlType";
	public const string STEERING_VALUE = "Steering";
	public const string ARROWS_VALUE = "Arrows";
	public const string ACCELEROMETER_VALUE = "Accelerometer";
	public const string AUDIO_VOLUME_KEY = "AudioVolume";
	public const string TREES_ENABLED_KEY = "TreesEnabled";
	public const string GRASS_ENABLED_KEY = "GrassEnabled";
	public const string DUST_ENABLED_KEY = "DustEnabled";
	public const string GRAPHICS_QUALITY_KEY = "GraphicsQuality";
	public const string DIFFICULTY_MODE_KEY = "DifficultyMode";
	public const string EASY_MODE_VALUE = "Easy";
	public const string HARD_MODE_VALUE = "Hard";
	public const string UNLOCKED_LEVELS = "UnlockedLevels";
	public const string UNLOCKED_MAPS = "UnlockedMaps";

	// Terrain heightmap pixel errors: a lower quality is a larger error.
	public const int QUALITY_LOWEST_VALUE = 50;
	public const int QUALITY_LOW_VALUE = 25;
	public const int QUALITY_MEDIUM_VALUE = 10;
	public const int QUALITY_HIGH_VALUE = 5;
	public const int QUALITY_HIGHEST_VALUE = 1;

	/// <summary>
	/// Minutes and two-digit seconds, so 310 gives 5:10.
	/// </summary>
	public static string FormatTime(int seconds) {
		return (seconds / 60) + ":" + (seconds % 60).ToString("00");
	}
}
