using UnityEngine;

/// <summary>
/// Gives the items in the field: the gem comes from its prefab, placed where it is asked.
/// </summary>
public class ItemManager : MonoBehaviour
{
	public static ItemManager m_pInstance = null;

	public GameObject m_GemPrefab;
	public GameObject m_RandomItemObject = null;
	public GameObject[] m_ItemBagNums;

	void Awake()
	{
		m_pInstance = this;
	}

	public void InitScript()
	{
		EnabelItemBagNum(true);
	}

	public GameObject GetItemFromPool(ITEM_TYPE type, Vector3 position)
	{
		if (type != ITEM_TYPE.Item_Gem)
		{
			return null;
		}
		GameObject kItem = Instantiate(m_GemPrefab, position, Quaternion.identity) as GameObject;
		kItem.name = "Gem";
		return kItem;
	}

	public void EnabelItemBagNum(bool bEnable)
	{
		foreach (GameObject kNum in m_ItemBagNums)
		{
			kNum.SetActiveRecursively(bEnable);
		}
	}
}
