/*
 * Gathers the game's shared compile-time constants and read-only tables in one place: purchase
 * product identifiers, cloud storage names, keys for saved settings and player data, sound and
 * music clip names, level counts, star layout offsets and achievement identifiers. The class has
 * no behaviour of its own. Other classes read these values by name, so editing a string changes
 * which key or clip those lookups use.
 */
using UnityEngine;

public class GameConstant {

    /// <summary>
    /// Code that looks up products or stored values by these strings stops matching anything saved
    /// or registered under an old value once the string changes.
    /// </summary>
    public const string CONSUMABLE_PRODUCT_ID = "com.fenvivan.runner.consumable";
    public const string NONCONSUMABLE_PRODUCT_ID = "com.fenvivan.runner.nonconsumable";
    public const string CONSUMABLE_CONTINUE_CHECK_POINT_ID = "com.fenvivan.runner.continue_check_point";
    public const string CONSUMABLE_IDLE_STOCK_ID = "com.fenvivan.runner.consumable_idle_stock";
    public const string NONCONSUMABLE_REMOVE_ADS_ID = "com.fenvivan.runner.remove_ads";

    public const string CLOUD_STORAGE_NAME = "Runner_Data_1";
    public const string CLOUD_STORAGE_LEVEL_NAME = "Runner_Level_1";
    public const string CLOUD_STORAGE_MARATHON_NAME = "Runner_Marathon_1";

    /// <summary>
    /// These keys name stored settings and player data, so renaming one leaves values saved under
    /// the previous key unread by lookups that use the new one.
    /// </summary>
    public const string KEY_SOUND_ENABLE = "isSoundEnabled";
    public const string KEY_SOUND_EFFECT_ENABLE = "isSoundFxEnabled";
    public const string KEY_TUTORIAL_ENABLE = "isEnableTutorial";
    public const string KEY_NOTIFICATION_ENABLE = "isEnableNotification";
    public const string KEY_DO_RECIEVE_INCENTIVE = "doReceivedIncentive";

    public const string KEY_PLAYER_SETTING_IS_NO_ADS = "playerDataIsNoAds";
    public const string KEY_PLAYER_DATA_STATE= "playerDataState";

    public const string KEY_PLAYER_DATA_LAST_LEVEL_COMPLETED = "playerLastLevelCompleted";
    public const string KEY_PLAYER_DATA_LAST_MARATHON_COMPLETED = "playerLastMarathonCompleted";

    public const string KEY_PLAYER_DATA_LEVEL = "playerDataLevel";
    public const string KEY_PLAYER_DATA_LEVEL_MARATHON = "playerDataLevelMarathon";
    public const string KEY_PLAYER_CURRENT_CHARACTER_USED = "currentCharacterUsed";
    public const string KEY_PLAYER_PROGRESS_BAR_DURATION = "progressBarDuration";
    public const string KEY_PLAYER_REFILLBAR = "playerRefillBar";
    public const string KEY_PLAYER_COIN = "playerCoin";
    public const string KEY_PLAYER_TUTORIALLEVEL = "tutorialLevel";
    public const string KEY_PLAYER_IS_HIDE_TUTORIAL = "isHideTutorail";

    public const int STOCK_MAX_AMOUNT = 5;
    public const int STOCK_VIDEO_BONUS_AMOUNT = 1;

    public const string SOUND_IDLE_BALL_COLLECTED = "ball";
    public const string SOUND_CHECKPOINT = "checkpoint";
    public const string SOUND_COIN = "coin";
    public const string SOUND_DIE = "die";
    public const string SOUND_HAMMER = "hammer";
    public const string SOUND_JUMP_01 = "jump_01";
    public const string SOUND_JUMP_02 = "jump_02";
    public const string SOUND_MENU = "menu";
    public const string SOUND_PISTON = "piston";
    public const string SOUND_RUN_01 = "run_01";
    public const string SOUND_RUN_02 = "run_02";
    public const string SOUND_STAR_COLLECTED = "stars_collected";
    public const string SOUND_WIN = "win";
    /// <summary>
    /// The star-win sound plays the clip named "slide", not a clip named after the constant. Any
    /// lookup goes by this string value.
    /// </summary>
    public const string SOUND_STAR_WIN = "slide";

    public const string MUSIC_HOME_MAP = "music_home_map";
    public const string MUSIC_PLAYGROUND = "music_playground";

	/// <summary>
	/// These counts match the explicit sizes of the level achievement array (29), the marathon
	/// achievement array (5) and LevelWithTutorial (7). Changing the number of levels means
	/// updating the count, the array size and its entries together.
	/// </summary>
	public const int levels = 29;
    public const int marathons = 5;
	public const int tutorials = 7;

    public const string KEY_LEADERBOARD_TOP_LEVEL = "YOUR_LEADERBOARD_TOP_LEVEL_ID";

    public const float BarDuration = 3.0f;

    /// <summary>
    /// These are offsets for showing one, two or three stars. Each array's length equals its star
    /// count, and the outer x offsets are mirrored, for example -15 and 15 for two stars.
    /// </summary>
    public static readonly Vector2 STAR_1_POSITION = new Vector2(0f, -10);
    public static readonly Vector2[] STAR_2_POSITION = new Vector2[2] { new Vector2(-15, -5), new Vector2(15, -5) };
    public static readonly Vector2[] STAR_3_POSITION = new Vector2[3] { new Vector2(-25, -0.5f), new Vector2(0, -10), new Vector2(25, -.5f) };

    /// <summary>
    /// Three heights in ascending order, one per map area.
    /// </summary>
    public static readonly float[] mapAreaHeight = new float[3] { 1630, 3450, 4900 };

	/// <summary>
	/// Level numbers start at 1 here, the same numbering the level platforms use. The seven entries
	/// agree with the tutorials count.
	/// </summary>
	public static readonly int[] LevelWithTutorial = new int[7]{1, 5, 8, 11, 16, 17, 22};

	/// <summary>
	/// The entries are ordered so that index 0 holds the entry labelled 01 and index 28 holds the
	/// entry labelled 29, so level n is read at index n - 1.
	/// </summary>
	public static readonly string[] ARRAY_KEY_ACHIEVEMENT_UNLOCK_LEVEL = new string[29]{
		"YOUR_ACHIEVEMENT_LEVEL_01_ID",
		"YOUR_ACHIEVEMENT_LEVEL_02_ID",
		"YOUR_ACHIEVEMENT_LEVEL_03_ID",
		"YOUR_ACHIEVEMENT_LEVEL_04_ID",
		"YOUR_ACHIEVEMENT_LEVEL_05_ID",
		"YOUR_ACHIEVEMENT_LEVEL_06_ID",
		"YOUR_ACHIEVEMENT_LEVEL_07_ID",
		"YOUR_ACHIEVEMENT_LEVEL_08_ID",
		"YOUR_ACHIEVEMENT_LEVEL_09_ID",
		"YOUR_ACHIEVEMENT_LEVEL_10_ID",
		"YOUR_ACHIEVEMENT_LEVEL_11_ID",
		"YOUR_ACHIEVEMENT_LEVEL_12_ID",
		"YOUR_ACHIEVEMENT_LEVEL_13_ID",
		"YOUR_ACHIEVEMENT_LEVEL_14_ID",
		"YOUR_ACHIEVEMENT_LEVEL_15_ID",
		"YOUR_ACHIEVEMENT_LEVEL_16_ID",
		"YOUR_ACHIEVEMENT_LEVEL_17_ID",
		"YOUR_ACHIEVEMENT_LEVEL_18_ID",
		"YOUR_ACHIEVEMENT_LEVEL_19_ID",
		"YOUR_ACHIEVEMENT_LEVEL_20_ID",
		"YOUR_ACHIEVEMENT_LEVEL_21_ID",
		"YOUR_ACHIEVEMENT_LEVEL_22_ID",
		"YOUR_ACHIEVEMENT_LEVEL_23_ID",
		"YOUR_ACHIEVEMENT_LEVEL_24_ID",
		"YOUR_ACHIEVEMENT_LEVEL_25_ID",
		"YOUR_ACHIEVEMENT_LEVEL_26_ID",
		"YOUR_ACHIEVEMENT_LEVEL_27_ID",
		"YOUR_ACHIEVEMENT_LEVEL_28_ID",
		"YOUR_ACHIEVEMENT_LEVEL_29_ID"

	};

    /// <summary>
    /// The name is spelled UNLCOK and must be referenced exactly that way. Index n - 1 holds the
    /// entry for marathon n.
    /// </summary>
    public static readonly string[] ARRAY_KEY_ACHIEVEMENT_UNLCOK_MARATHON = new string[5]
    {
		"YOUR_ACHIEVEMENT_MARATHON_01_ID",
		"YOUR_ACHIEVEMENT_MARATHON_02_ID",
		"YOUR_ACHIEVEMENT_MARATHON_03_ID",
		"YOUR_ACHIEVEMENT_MARATHON_04_ID",
		"YOUR_ACHIEVEMENT_MARATHON_05_ID"
    };
}
