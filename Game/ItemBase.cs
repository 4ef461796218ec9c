using UnityEngine;

/// <summary>
/// An item in the field. It runs StartItem at start and UpdateItem every frame; a tap on it (or a
/// drag and release, where m_ItemNeedDragBeforeTigger) fires TriggerItem when CanBeTrigger holds.
/// </summary>
public class ItemBase : MonoBehaviour
{
	public ITEM_TYPE m_ItemType = ITEM_TYPE.Item_Base;
	public string m_ItemName = string.Empty;
	public int m_ItemCount = 0;
	public bool m_ItemCanCarry = false;
	public bool m_ItemNeedDragBeforeTigger = false;
	public ITEM_STATE m_ItemState = ITEM_STATE.ITEM_IDLE;

	void Start()
	{
		StartItem();
	}

	void Update()
	{
		if (EnemyManager.m_pInstance != null && (EnemyManager.m_pInstance.m_bGameOver || EnemyManager.m_pInstance.m_bGamePause))
		{
			return;
		}
		if (GameRunningData.m_pIns.m_bTeachStopGame)
		{
			return;
		}
		UpdateItem();

		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		if (Input.GetMouseButtonDown(0))
		{
			RaycastHit hitInfo;
			if (Physics.Raycast(ray, out hitInfo) && hitInfo.collider.gameObject == gameObject)
			{
				m_ItemState = ITEM_STATE.ITEM_DRAG;
			}
		}
		else if (m_ItemState == ITEM_STATE.ITEM_DRAG && Input.GetMouseButton(0) && m_ItemNeedDragBeforeTigger)
		{
			transform.position = new Vector3(ray.origin.x, ray.origin.y, transform.position.z);
		}
		else if (m_ItemState == ITEM_STATE.ITEM_DRAG && Input.GetMouseButtonUp(0))
		{
			m_ItemState = ITEM_STATE.ITEM_IDLE;
			if (CanBeTrigger())
			{
				m_ItemState = ITEM_STATE.ITEM_TRIGGER;
				TriggerItem();
				m_ItemState = ITEM_STATE.ITEM_IDLE;
			}
		}
	}

	public virtual void StartItem()
	{
	}

	public virtual void UpdateItem()
	{
	}

	public virtual void TriggerItem()
	{
	}

	public virtual bool CanBeTrigger()
	{
		return true;
	}
}
