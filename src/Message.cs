/// <summary>
/// Keys of the texts in Resources/Message.txt.
/// </summary>
public class Message
{
	/// <summary>Texts of this game.</summary>
	public enum Game_msg
	{
		GAME_TITLE, ANDROID_URL, COMMON_SNS_MSG, SNS_HASH_TAG,
		RESULT_SNS_00_MSG, RESULT_SNS_01_MSG, RESULT_SNS_02_MSG,
		RANK_0, RANK_1, RANK_2, RANK_3, RANK_4, RANK_5, RANK_6, RANK_7, RANK_8, RANK_9,
		RANK_10, RANK_11, RANK_12, RANK_13, RANK_14, RANK_15, RANK_16, RANK_17, RANK_18, RANK_19,
		RANK_20, RANK_21, RANK_22, RANK_23, RANK_24, RANK_25, RANK_26, RANK_27, RANK_28, RANK_29,
	}

	/// <summary>Texts shared by all games.</summary>
	public enum Common_msg
	{
		LINE_FEED, RANKING_NETWORK_ERROR_TITLE, RANKING_NETWORK_ERROR_MESSAGE, RANKING_USER_NAME_ERROR_BUTTONCAPTION,
	}
}
