using UnityEngine;

/// <summary>
/// データ構造の基底クラス
/// </summary>
public class DataClassBase : ScriptableObject
{
	// バージョン情報
    public int  DATA_VERSION;
}
