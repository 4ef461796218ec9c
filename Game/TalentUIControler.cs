using UnityEngine;

/// <summary>
/// The talent tab: shows the helpers' levels, in the order dog, bird, hedgehog, turtle, wolf,
/// rhino, cow, lion, bear, skunk, elephant.
/// </summary>
public class TalentUIControler : MonoBehaviour
{
	public SpriteText[] m_LevelTexts;

	public void InitGame()
	{
		GameRunningData kData = GameRunningData.m_pIns;
		int[] kLevels = { kData.levelDog, kData.levelBird, kData.levelHedgehog, kData.levelTurtle, kData.levelWolf, kData.levelRhino,
			kData.levelCow, kData.levelLion, kData.levelBear, kData.levelSkunk, kData.levelElephant };
		for (int i = 0; i < m_LevelTexts.Length; i++)
		{
			m_LevelTexts[i].Text = "Lv" + kLevels[i];
		}
	}
}
