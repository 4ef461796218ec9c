/*
 * Three states for ItemSuperBomb; the confirm handler sets State_Trigger before triggering it.
 */
using UnityEngine;

//----------------
//  ItemSuperBomb_State
public enum ItemSuperBomb_State
{
	State_None,
	State_Trigger,
	State_Idle
}
