using UnityEngine;

/// <summary>
/// Carryable item with a count of 5 that plays a healing effect on the fence and needs no drag
/// before it fires.
/// </summary>
public class ItemVaccine : ItemBase {
	public ItemVaccine(){
	}
	
	/// <summary>
	/// Start this instance.
	/// </summary>
	public override void StartItem ()
	{
		m_ItemType = ITEM_TYPE.Item_Vaccine;
		m_ItemName = "Vaccine";
		m_ItemCount = 5;
		m_ItemCanCarry = true;
		m_ItemNeedDragBeforeTigger = false;
	}
	
	/// <summary>
	/// Updates the item.
	/// </summary>
	public override void UpdateItem ()
	{
	}
	
	/// <summary>
	/// Triggers the item.
	/// </summary>
	public override void TriggerItem ()
	{
		SoundController.m_pIns.PlaySoundByName ("YX026");

		// The item is moved to the origin before the effect is placed at the fence.
		transform.position = Vector3.zero;
		GameObject kEffect = EffectFactory.m_pInstance.CreateEffect (EFFECT_TYPE.Effect_Vaccine);
		GameObject kFence = GameObject.FindWithTag ("Fence");
		kEffect.transform.position = kFence.transform.position;
	}
	
	/// <summary>
	/// Whether the item can be triggered now.
	/// </summary>
	public override bool CanBeTrigger ()
	{
		// Blocks a new trigger while a vaccine effect is still active, so effects do not stack.
		if (EffectFactory.m_pInstance.IsUsingVaccineEffect ()) {
			return false;	
		}
		return true;
	}
}
