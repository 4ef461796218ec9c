/*
 * Shows the launcher slot of the shop as a sprite animation whose clip prefix comes from the saved
 * launcher type. Each frame it raycasts the first press. When this object is hit, it plays a
 * sound, reports the item to the object tagged ShopUIController and plays its Selling clip. When
 * another OnSellItem is hit, it returns to its OnSell clip.
 */
using UnityEngine;
using EasyMotion2D;

/// <summary>
/// Shop item.
/// </summary>
public class ShopItemLaucher : MonoBehaviour
{
    private SpriteAnimation OnSellItemAnimation = null;
    			
	public string OnsellItemName = string.Empty;

	private bool m_bNeedCheck = true;

	public EasyMotion2D.Sprite LineSprite;

	public EasyMotion2D.Sprite NoneSprite;

	
    void Start()
    {
        OnSellItemAnimation = GetComponent<SpriteAnimation>();
		// LauncherType 1 and 2 pick their own clips. Any other value shows the blank clips.
		if(GameRunningData.m_pIns.m_LauncherType == 1)
		{
			OnsellItemName = "Launcher";
		}
		else if(GameRunningData.m_pIns.m_LauncherType == 2)
		{
			OnsellItemName = "Launcher2";
		}
		else
		{
			OnsellItemName = "LauncherBlank";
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
			
			// Only the first collider along the ray counts, and a miss leaves the latch armed for
			// the next frame.
			if(!Physics.Raycast (ray, out hitInfo))
				return;
			
			if(null == hitInfo.collider)
				return ;
			
			if (hitInfo.collider.gameObject.tag == "OnSellItem")
			{
				// Set on any OnSellItem hit, so holding the button does nothing more until it is
				// released.
				m_bNeedCheck = false;
				if(hitInfo.collider.gameObject == gameObject)
				{
					SoundController.m_pIns.PlaySoundByName("YX001");
					GameObject controller = GameObject.FindWithTag("ShopUIController");
					// Any type above 2 is reported as "Launcher2", while the animation keeps the
					// blank name.
					if(GameRunningData.m_pIns.m_LauncherType > 2)
					{
						controller.SendMessage("ChangeOnSellItem", "Launcher2");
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
					OnSellItemAnimation.StopAll();
					// Another item was tapped, so this one drops back to its idle clip.
					OnSellItemAnimation.Play(OnsellItemName + "OnSell");
				}
			}
		}
	}
}
