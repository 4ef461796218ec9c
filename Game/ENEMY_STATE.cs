/// <summary>
/// Values are implicit, from 0 to 6.
/// </summary>
public enum ENEMY_STATE
{
	ENEMY_MOVE,		// moving
	ENEMY_ATTACK,	//throwing spell to NPCs
	ENEMY_BEATTACK,	// hurt
	ENEMY_FLY,
	ENEMY_DIE,		// dying
	ENEMY_SKILL,
	ENEMY_WAITING
}
