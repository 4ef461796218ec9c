using UnityEngine;

/// <summary>
/// The equip tab: shows the three equipped slots.
/// </summary>
public class EquipUIController : MonoBehaviour
{
	public SpriteText[] m_EquipSlots;

	public void Invoke_ItemOpenEquipOK()
	{
		for (int i = 0; i < m_EquipSlots.Length; i++)
		{
			NPC_TYPE kType = GameRunningData.m_pIns.m_EquipNPCs[i].type;
			m_EquipSlots[i].Text = kType == NPC_TYPE.NPC_NONE ? string.Empty : kType.ToString();
		}
	}
}
