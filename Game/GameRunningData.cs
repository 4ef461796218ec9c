/*
 * Other scripts read and write its public fields directly through m_pIns. The fields marked
 * NonSerialized start from their initial values on each launch, since ProfileManager skips them.
 */
using UnityEngine;

/// <summary>
/// The game's state, one instance for the whole run. ProfileManager saves the fields that are not
/// marked NonSerialized.
/// </summary>
public class GameRunningData : MonoBehaviour
{
	public static GameRunningData m_pIns = null;

	public class EquipNPC
	{
		public NPC_TYPE type = NPC_TYPE.NPC_NONE;
	}

	public int m_CurrentSelectLevel = 1;
	public int m_CurrentSelectChapter = 1;
	public int m_FinalLevel = 1;
	/// <summary>
	/// Sixty-four level slots; IsUnlockAllEnemy reads only the last one.
	/// </summary>
	public int[] m_LevelState = new int[64];
	public int m_GlobleMoney;
	public int m_GlobleGem;
	public int m_LauncherType = 1;
	public int m_FenceType = 1;
	public bool m_AlreadyRemoveAD;
	public bool m_bMusicOn = true;
	public bool m_bSoundOn = true;
	/// <summary>
	/// Holds three null slots until ProfileManager fills them from a new profile or the save.
	/// </summary>
	public EquipNPC[] m_EquipNPCs = new EquipNPC[3];

	public int ItemBombNum;
	public int ItemIceNum;
	public int ItemAwakeNum;
	public int ItemScarecrowNum;
	public int ItemVaccineNum;
	public int ItemWindNum;

	public int levelDog;
	public int levelBird;
	public int levelHedgehog;
	public int levelTurtle;
	public int levelWolf;
	public int levelRhino;
	public int levelCow;
	public int levelLion;
	public int levelBear;
	public int levelSkunk;
	public int levelElephant;

	public bool m_bActived_Item_Bomb;
	public bool m_bActived_Item_Ice;
	public bool m_bActived_Item_Awake;
	public bool m_bActived_Item_Scarecrow;
	public bool m_bActived_Item_Vaccine;
	public bool m_bActived_Item_Wind;
	public bool m_bActived_Launcher;

	public bool m_bUnlock_Pumpkin;
	public bool m_bUnlock_Onion;
	public bool m_bUnlock_Chili;
	public bool m_bUnlock_Peas;
	public bool m_bUnlock_Garlic;
	public bool m_bUnlock_Potato;
	public bool m_bUnlock_Bamboo;
	public bool m_bUnlock_Chestnut;
	public bool m_bUnlock_NPC_TEACH_4;
	public bool m_bUnlock_NPC_TEACH_5;
	public bool m_bUnlock_NPC_TEACH_7;

	public int highScoreSurvive;
	public bool isFirstBuy = true;
	public bool isSurviveModeLocked = true;

	// What lasts only for this run.
	[System.NonSerialized] public int m_SurviveScore;
	[System.NonSerialized] public int m_whereIntoShop;
	[System.NonSerialized] public bool surviveJudge;
	[System.NonSerialized] public bool isGaming;
	[System.NonSerialized] public bool m_bTeachStopGame;
	[System.NonSerialized] public bool m_CurrentMissingShoot;
	/// <summary>
	/// The name LoadScene leaves here before it opens LoaderScene.
	/// </summary>
	[System.NonSerialized] public string m_WillBeLoadSceneName = string.Empty;

	void Awake()
	{
		m_pIns = this;
		// Kept across scenes, so LoadScene and LoadSceneDirectly keep the same data.
		DontDestroyOnLoad(gameObject);
	}

	/// <summary>
	/// Goes through the loader scene, which loads the named scene.
	/// </summary>
	public void LoadScene(string sceneName)
	{
		m_WillBeLoadSceneName = sceneName;
		Application.LoadLevel("LoaderScene");
	}

	public void LoadSceneDirectly(string sceneName)
	{
		// Skips the loader scene, so m_WillBeLoadSceneName keeps its previous value.
		Application.LoadLevel(sceneName);
	}

	public void ChangeMusic(bool bOn)
	{
		m_bMusicOn = bOn;
		// Mutes or unmutes the music at once through AudioManager.
		AudioManager.m_pIns.SetMute(!bOn);
	}

	public void ChangeSound(bool bOn)
	{
		// Nothing is muted here; SoundController checks this flag before each clip.
		m_bSoundOn = bOn;
	}

	/// <summary>
	/// Every enemy has been met once the last level is open.
	/// </summary>
	public bool IsUnlockAllEnemy()
	{
		// Goes by state alone: any value but LOCK in slot 63 returns true.
		return m_LevelState[m_LevelState.Length - 1] != (int)LEVEL_STATE.LOCK;
	}
}
