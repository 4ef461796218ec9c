/*
 * Controls the in-game manual, swapping panels through UIPanelManager and passing the chosen NPC
 * or enemy type to the image viewer. m_bNPCPanel records which list was opened last, so
 * Invoke_OpenChoosePanel returns to the NPC or enemy list the player came from.
 */
using UnityEngine;

public class ManualUIController : MonoBehaviour {
	
	public UIPanelManager m_pUIPanelManager;
	
	public NPC_TYPE				m_CurrentSelectNPC;
	public ENEMY_TYPE 			m_CurrentSelectEnemy;
	private bool 				m_bNPCPanel = true;
	
	public ManualImages CharactorImage;
	
	public void SetSelectNPCType(NPC_TYPE type)
	{
		// The image panel is brought in before the type is applied, and CharactorImage then draws
		// the chosen character.
		m_pUIPanelManager.BringIn("ShowImagesPanel");
		m_CurrentSelectNPC = type;
		CharactorImage.ChangeNPC(type);
	}
	
	public void SetSelectEnemyType(ENEMY_TYPE type)
	{
		m_pUIPanelManager.BringIn("ShowImagesPanel");
		m_CurrentSelectEnemy = type;
		CharactorImage.ChangeEnemy(type);
	}
	
	public void Invoke_OpenChooseTypePanel()
	{
		m_pUIPanelManager.BringIn("ChooseTypePanel");
	}
	
	public void Invoke_OpenChooseNPCPanel()
	{
		m_pUIPanelManager.BringIn("ChooseNPCPanel");
		m_bNPCPanel = true;
	}
	
	public void Invoke_OpenChooseEnemyPanel()
	{
		m_pUIPanelManager.BringIn("ChooseEnemyPanel");
		m_bNPCPanel = false;
	}
	
	public void Invoke_OpenChoosePanel()
	{
		if (m_bNPCPanel)
		{
			m_pUIPanelManager.BringIn("ChooseNPCPanel");
		}
		else
		{
			m_pUIPanelManager.BringIn("ChooseEnemyPanel");
		}
	}
	
	public void Invoke_MainMenu()
	{
		GameRunningData.m_pIns.LoadScene("MainMenu");
	}

}
