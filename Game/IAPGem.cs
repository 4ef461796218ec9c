using UnityEngine;

/// <summary>
/// An in-app purchase entry of the shop: selected like the other items, with the same OnSell and
/// Selling clips.
/// </summary>
public class IAPGem : ShopItem
{
	public void NormalIAPStatus()
	{
		NormalItemStatus();
	}

	public void DisplayMaxGold()
	{
		EasyMotion2D.SpriteAnimation kAnimation = GetComponent<EasyMotion2D.SpriteAnimation>();
		kAnimation.StopAll();
		kAnimation.Play(OnsellItemName + "Selling");
	}
}
