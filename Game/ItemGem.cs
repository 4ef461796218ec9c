using UnityEngine;

/// <summary>
/// A gem in the field: SetNum sets how many it gives, a tap picks it up.
/// </summary>
public class ItemGem : ItemBase
{
	public int m_Num = 1;

	public override void StartItem()
	{
		m_ItemType = ITEM_TYPE.Item_Gem;
		m_ItemName = "Gem";
	}

	public void SetNum(int num)
	{
		m_Num = num;
	}

	public override void TriggerItem()
	{
		SoundController.m_pIns.PlaySoundByName("YX006");
		if (NPCManager.m_pInstance.m_IsSurviveMode)
		{
			SurviveUIController.usingIn.AddGem(m_Num);
		}
		else
		{
			GameUIController.usingIn.AddGem(m_Num);
		}
		gameObject.SetActiveRecursively(false);
	}
}
