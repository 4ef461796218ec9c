/// <summary>
/// Nine NPC states numbered from zero, NPC_NONE first and NPC_SHOOTED_WAIT last.
/// </summary>
public enum NPC_STATE
{
	NPC_NONE = 0,
	NPC_WAIT,
	NPC_WAIT_SHOOT,
	NPC_DRAG,
	NPC_FURY,
	NPC_REFRESH,
	NPC_SHOOT,
	NPC_DIE,
	NPC_SHOOTED_WAIT
}
