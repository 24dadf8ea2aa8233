/*
 * Static settings that last for the whole process; the static constructor calls init before first
 * use, and in release init switches the save version, analytics, debug flags, API endpoint and,
 * for the English binary, the bundle identifier.
 */
using UnityEngine;

/*
 * 各種プロパティクラス
 * シーンが切り替わっても値が残るもの
 */
public static class Property
{
	// グローバルプロパティ
	public static string BundleIdentifier	= "jp.example.endokiswim";					// バンドルID
	public static bool enBinary				= false;									// 英語用バイナリ
	public static string enIdentifier		= "jp.example.endokiswim";					// 英語用バンドルID
	
	public static string DEVELOPMENT_API_URL = "https://stg.api.example/"; 				// 開発用API
	public static string PRODUCTION_API_URL  = "https://api.example/";     				// 本番用API
	
	public static string SAVE_VERSION		= "10011";									// セーブバージョン
	
	public static bool release				= true;										// true で本番環境、false で開発環境
	public static SystemLanguage language	= SystemLanguage.English;					// デバイスの言語（基本的に変わる事はない）
	public static SystemLanguage targetLanguage = SystemLanguage.English;				// 言語
	public static int LanguageIndex			= 1;										// 言語
	public static bool analytics			= false;									// アナリティクスを送るかどうか					
	public static bool debugMax				= false;									// QAランキング用
	public static bool debugLog				= true;										// Debug.Logを有効にするかどうか
	
	// スクリーンの論理値
	public static Vector3 screen			= new Vector3(480, 800, 0);
	
	/// <summary>
	/// Static field initializers run in text order before the static constructor, so this starts as
	/// the development endpoint and init replaces it when release is true.
	/// </summary>
	public static string ApiUrl				= DEVELOPMENT_API_URL;						// API接続先

	static Property()
	{
		init();
	}
	
	/// <summary>
	/// Appends an underscore to SAVE_VERSION as it stands after init.
	/// </summary>
	public static string SaveVersion()
	{
		return SAVE_VERSION + "_";
	}
	
	public static void init()
	{
		if (release)
		{
			SAVE_VERSION		= "9999";
			analytics	= true;
			debugMax	= false;
			debugLog	= false;
			ApiUrl		= PRODUCTION_API_URL;
			
			if (enBinary)
				BundleIdentifier = enIdentifier;
		}
	}
}
