/*
 * Drives one shop entry, which plays "<name>OnSell" while idle and "<name>Selling" once pressed,
 * and reports the choice to the object tagged ShopUIController. Each frame ProcessLogic casts a
 * ray from the main camera while the left button is held. Every ShopItem checks the same hit, so
 * the pressed entry switches to Selling and the others go back to idle. After a hit on any
 * OnSellItem, m_bNeedCheck blocks further checks until the button is released, so one press
 * selects once. At level 3, before m_bUnlock_NPC_TEACH_7 is set, three items also step the
 * TeachManager tutorial.
 */
using UnityEngine;
using EasyMotion2D;

/// <summary>
/// Shop item.
/// </summary>
public class ShopItem : MonoBehaviour
{
    /// <summary>
    /// Taken from this object in Start; NormalItemStatus does nothing while it is still null.
    /// </summary>
    private SpriteAnimation OnSellItemAnimation = null;
    			
	public string OnsellItemName = string.Empty;

	/// <summary>
	/// Cleared by a press that hits an OnSellItem and set again on button release.
	/// </summary>
	private bool m_bNeedCheck = true;

	public GameObject tempTeach;

    void Start()
    {
        OnSellItemAnimation = GetComponent<SpriteAnimation>();
		// Once the ad has been removed, this entry plays the blank animation set instead.
		if(OnsellItemName == "ZombieRemoveAD" && GameRunningData.m_pIns.m_AlreadyRemoveAD)
		{
			OnsellItemName = "ZombieRemoveADBlank";
		}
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
			
			Debug.Log(hitInfo.collider.gameObject.name);
			
			// Hits on objects with other tags leave the latch set, so the ray is cast again next
			// frame while the button is held.
			if (hitInfo.collider.gameObject.tag == "OnSellItem")
			{
				m_bNeedCheck = false;
				if(hitInfo.collider.gameObject == gameObject)
				{
					// Tutorial mapping: ZombieWind goes to item index 1, ZombieIce to 3 and
					// ZombieVaccine to 5; any other item skips the tutorial.
					if(GameRunningData.m_pIns.m_CurrentSelectLevel == 3 
					   && !GameRunningData.m_pIns.m_bUnlock_NPC_TEACH_7)
					{							
						if(this.OnsellItemName == "ZombieWind")
						{
							TeachManager.m_pIns.iItemIndex = 1;
							TeachManager.m_pIns.TeachItemMenu();
						}
						else if(this.OnsellItemName == "ZombieIce")
						{
							TeachManager.m_pIns.iItemIndex = 3;
							TeachManager.m_pIns.TeachItemMenu();
							// For the ice item, tempTeach must be assigned, because
							// NormalItemStatus is sent to it.
							this.tempTeach.SendMessage("NormalItemStatus");
						}
						else if(this.OnsellItemName == "ZombieVaccine")
						{
							TeachManager.m_pIns.iItemIndex = 5;
							TeachManager.m_pIns.TeachItemMenu();
						}
					}
					
					SoundController.m_pIns.PlaySoundByName("YX001");
					GameObject controller = GameObject.FindWithTag("ShopUIController");
					// The controller always receives "ZombieRemoveAD", even when the blank variant
					// is shown.
					if(OnsellItemName == "ZombieRemoveADBlank")
					{
						controller.SendMessage("ChangeOnSellItem", "ZombieRemoveAD");
					}
					else
					{
						controller.SendMessage("ChangeOnSellItem", OnsellItemName);
					}
					OnSellItemAnimation.StopAll();
					OnSellItemAnimation.Play(OnsellItemName + "Selling");
				}
				else
				{
					// Another OnSellItem was hit, so this entry returns to its idle animation.
					OnSellItemAnimation.StopAll();
					OnSellItemAnimation.Play(OnsellItemName + "OnSell");
				}
			}
		}
	}
	
	/// <summary>
	/// Plays the idle animation again; the call is ignored before Start has run.
	/// </summary>
	public void NormalItemStatus()
	{
		if(OnSellItemAnimation == null)
		{
			return;
		}
		
		OnSellItemAnimation.StopAll();
		OnSellItemAnimation.Play(OnsellItemName + "OnSell");
	}
}
