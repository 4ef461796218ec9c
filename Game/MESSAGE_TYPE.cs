/// <summary>
/// Values start at 0 and follow declaration order. The trailing notes name the parameter each
/// message carries.
/// </summary>
public enum MESSAGE_TYPE
{
	MSG_BATTLE = 0,			// ->	Item name as message value
	MSG_ITEM_FIREBOMB,		//		need parameter ( item name )
	MSG_ITEM_ICEBOMB,
	MSG_EFFECT_FREZE_OVER,
	MSG_ITEM_AWAKE,			//		need parameter (  )
	MSG_EFFECT_AWAKE_OVER,
	MSG_EFFECT_CROW,		//		need parameter ( npc name )
	MSG_EFFECT_CROW_OVER,
	MSG_DAMAGE,				// ->	del 1 blood
	MSG_HEAL,				// ->	add 1 blood
	MSG_EFFECT_ENTANGLED,	//		need parameter ( npc name )
	MSG_EFFECT_ENTANGLED_OVER,
	MSG_EFFECT_POISON_START,
	MSG_EFFECT_POISONING,
	MSG_EFFECT_POSION_OVER,
	MSG_EFFECT_DIZZINESS,
	MSG_EFFECT_DIZZINESS_OVER,
	MSG_EFFECT_SPEED_DOWN,
	MSG_EFFECT_SPEED_DOWN_OVER,
	MSG_EFFECT_REPEL
}
