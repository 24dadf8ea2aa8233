using UnityEngine;

/// <summary>
/// System save data: ranking name and flags.
/// </summary>
public class SystemSaveDataClass : DataClassBase
{
	/// <summary>Ranking user name.</summary>
	public string UserName;
	/// <summary>Set once name entry has been offered.</summary>
	public bool RegisterFlag;
	/// <summary>Score to send to the ranking (not saved).</summary>
	public int CurrentRankingPoint;
}

/// <summary>
/// Saved data, kept in PlayerPrefs under keys that begin with the save version.
/// </summary>
public static class SaveData
{
	private static SystemSaveDataClass _systemSaveData = null;

	/// <summary>System save data, loaded on first use.</summary>
	public static SystemSaveDataClass SystemSaveData
	{
		get
		{
			if (_systemSaveData == null)
			{
				_systemSaveData = ScriptableObject.CreateInstance<SystemSaveDataClass>();
				_systemSaveData.UserName	= PlayerPrefs.GetString(Property.SaveVersion() + "UserName", "");
				_systemSaveData.RegisterFlag	= PlayerPrefs.GetInt(Property.SaveVersion() + "RegisterFlag", 0) == 1;
			}
			return _systemSaveData;
		}
	}

	/// <summary>Writes the system save data.</summary>
	public static void Save()
	{
		PlayerPrefs.SetString(Property.SaveVersion() + "UserName", SystemSaveData.UserName);
		PlayerPrefs.SetInt(Property.SaveVersion() + "RegisterFlag", SystemSaveData.RegisterFlag ? 1 : 0);
		PlayerPrefs.Save();
	}
}
