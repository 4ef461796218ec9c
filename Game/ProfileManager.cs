/*
 * Awake loads at once, so GameRunningData.m_pIns must already be set when this Awake runs. Fields
 * are chosen by reflection on every load and save, so a public field added to GameRunningData is
 * saved unless it is marked NonSerialized.
 */
using UnityEngine;
using System.Reflection;
using System.Text.Json;

/// <summary>
/// Keeps GameRunningData in PlayerPrefs under SaveFile, as JSON of its saved fields.
/// </summary>
public class ProfileManager : MonoBehaviour
{
	public static ProfileManager m_pIns = null;

	public const string SaveFile = "ZombieProfile";

	/// <summary>
	/// IncludeFields lets EquipNPC's public type field be written and read.
	/// </summary>
	static JsonSerializerOptions m_Options = new JsonSerializerOptions { IncludeFields = true };

	public static ProfileManager GetSingleton()
	{
		return m_pIns;
	}

	void Awake()
	{
		m_pIns = this;
		DontDestroyOnLoad(gameObject);
		Init();
	}

	/// <summary>
	/// Reads the profile back; a new profile starts at level 1 with the dog in the first slot.
	/// </summary>
	public void Init()
	{
		GameRunningData kData = GameRunningData.m_pIns;
		string kSave = PlayerPrefs.GetString(SaveFile, string.Empty);
		if (kSave == string.Empty)
		{
			foreach (FieldInfo kField in SavedFields())
			{
				// Resets every saved field first: zero or false for value types, null for
				// references.
				kField.SetValue(kData, kField.FieldType.IsValueType ? System.Activator.CreateInstance(kField.FieldType) : null);
			}
			kData.m_CurrentSelectLevel = 1;
			kData.m_CurrentSelectChapter = 1;
			kData.m_FinalLevel = 1;
			kData.m_LevelState = new int[64];
			kData.m_LevelState[0] = (int)LEVEL_STATE.OPEN;
			kData.m_LauncherType = 1;
			kData.m_FenceType = 1;
			kData.m_bMusicOn = true;
			kData.m_bSoundOn = true;
			kData.isFirstBuy = true;
			kData.isSurviveModeLocked = true;
			kData.m_EquipNPCs = new GameRunningData.EquipNPC[3];
			for (int i = 0; i < kData.m_EquipNPCs.Length; i++)
			{
				kData.m_EquipNPCs[i] = new GameRunningData.EquipNPC();
			}
			kData.m_EquipNPCs[0].type = NPC_TYPE.NPC_DOG;
			return;
		}

		// Only fields found in the save are set; a field absent from the JSON keeps its current
		// value, such as its initializer.
		using (JsonDocument kDoc = JsonDocument.Parse(kSave))
		{
			foreach (FieldInfo kField in SavedFields())
			{
				JsonElement kValue;
				if (kDoc.RootElement.TryGetProperty(kField.Name, out kValue))
				{
					kField.SetValue(kData, kValue.Deserialize(kField.FieldType, m_Options));
				}
			}
		}
	}

	public void SaveProfile()
	{
		System.Collections.Generic.Dictionary<string, object> kSave = new System.Collections.Generic.Dictionary<string, object>();
		foreach (FieldInfo kField in SavedFields())
		{
			kSave[kField.Name] = kField.GetValue(GameRunningData.m_pIns);
		}
		// PlayerPrefs.Save writes the stored string out right away.
		PlayerPrefs.SetString(SaveFile, JsonSerializer.Serialize(kSave, m_Options));
		PlayerPrefs.Save();
	}

	static System.Collections.Generic.IEnumerable<FieldInfo> SavedFields()
	{
		// DeclaredOnly leaves out inherited MonoBehaviour members, and Instance leaves out the
		// static m_pIns.
		foreach (FieldInfo kField in typeof(GameRunningData).GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
		{
			if (!System.Attribute.IsDefined(kField, typeof(System.NonSerializedAttribute)))
			{
				yield return kField;
			}
		}
	}
}
