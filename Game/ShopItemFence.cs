/*
 * Drives the fence entry in the shop with the same press, latch and raycast handling as ShopItem.
 * Its name is chosen once in Start from m_FenceType, so later changes to m_FenceType do not change
 * its animations until Start runs again.
 */
using UnityEngine;
using EasyMotion2D;

/// <summary>
/// Shop item.
/// </summary>
public class ShopItemFence : MonoBehaviour
{
    private SpriteAnimation OnSellItemAnimation = null;
    			
	public string OnsellItemName = string.Empty;

	/// <summary>
	/// Cleared after a press hits an OnSellItem and set again on button release, so one press
	/// selects once.
	/// </summary>
	private bool m_bNeedCheck = true;

    void Start()
    {
        OnSellItemAnimation = GetComponent<SpriteAnimation>();
		// For example, m_FenceType 2 gives "ZombieFence2OnSell", and 0 or 3 gives
		// "ZombieFenceBlankOnSell".
		if(GameRunningData.m_pIns.m_FenceType == 1)
		{
			OnsellItemName = "ZombieFence1";
		}
		else if(GameRunningData.m_pIns.m_FenceType == 2)
		{
			OnsellItemName = "ZombieFence2";
		}
		else
		{
			OnsellItemName = "ZombieFenceBlank";
		}
		
		Init();
    }

	private void Init()
	{
		OnSellItemAnimation.StopAll();
        OnSellItemAnimation.Play(OnsellItemName + "OnSell");
	}
	
	// Update is called once per frame
	void Update () 
	{
		ProcessLogic();
	}
	
	public void ProcessLogic()
	{	
		if(Input.GetMouseButtonUp(0))
		{
			m_bNeedCheck = true;
		}
		
		if(!m_bNeedCheck)
		{
			return ;
		}
		if (Input.GetMouseButton(0))
		{
			Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			RaycastHit hitInfo;
			
			if(!Physics.Raycast (ray, out hitInfo))
				return;
			
			if(null == hitInfo.collider)
				return ;
			
			if (hitInfo.collider.gameObject.tag == "OnSellItem")
			{
				m_bNeedCheck = false;
				if(hitInfo.collider.gameObject == gameObject)
				{
					SoundController.m_pIns.PlaySoundByName("YX001");
					GameObject controller = GameObject.FindWithTag("ShopUIController");
					// Any type above 2 is reported as "ZombieFence2", while the animation keeps the
					// blank name set in Start.
					if(GameRunningData.m_pIns.m_FenceType > 2)
					{
						controller.SendMessage("ChangeOnSellItem", "ZombieFence2");
					}
					else
					{
						// For types 1 and 2 this sends the matching fence name, and for 0 or below
						// it sends "ZombieFenceBlank".
						controller.SendMessage("ChangeOnSellItem", OnsellItemName);
					}
					OnSellItemAnimation.StopAll();
					OnSellItemAnimation.Play(OnsellItemName + "Selling");
				}
				else
				{
					OnSellItemAnimation.StopAll();
					OnSellItemAnimation.Play(OnsellItemName + "OnSell");
				}
			}
		}
	}
	
	/// <summary>
	/// Plays the idle animation again; nothing happens before Start has set the animation.
	/// </summary>
	public void NormalStatus()
	{
		if(OnSellItemAnimation != null)
		{
			OnSellItemAnimation.StopAll();
			OnSellItemAnimation.Play(OnsellItemName + "OnSell");
		}
	}
}
