//----------------
//EFFECT_TYPE
public enum EFFECT_TYPE
{
	Effect_Base = 0,		//Effect
	
	
	Effect_Fury,			//Item
	Effect_PrepareForFury,
	Effect_FuryShoot,
	Effect_Slow,
	Effect_SpeedUp,
	Effect_Dizziness,
	Effect_Poison,
	Effect_Entangled,
	
	Effect_SmallBomb,		// Effect Bomb
	Effect_BigBomb,
	Effect_Hit,
	Effect_WallHit,
	Effect_EnemySpawn,
	Effect_ShootSpark,		// give star NPC defend the effect
	Effect_LauncherPadShake,
	Effect_FireBomb,		// fire bomb round effect
	Effect_FireGround,		// fire item effect
	Effect_IceBomb,			// the object of the bomb
	Effect_Freeze,			// anim of the ice
	Effect_Crow,			// crow & scarecrow
	Effect_CrowManager,
	Effect_Vaccine,
	Effect_CallHelper,
	Effect_Wind,
	
	//NPC Effect
	Effect_ShootLaser,
	Effect_ShootFear,
	Effect_NPCChange,
	Effect_EggBlock,
	Effect_Ketchup,
	Effect_OrangutanVenom,
	Effect_Fog,
	Effect_Sleep,
	Effect_Smog,
	
	//Launcher TakeBattle Explosion
	Effect_Explosion1,
	Effect_Explosion2,
	
	// new NPC skill
	Effect_ChiliBomb,
	Effect_Whirlwind,
	
	Effect_Awake,
	Effect_Bird,
	Effect_Bear,
	Effect_Hedgehog,
	Effect_Lion,
	Effect_Elephant,
	Effect_Rhino,
	Effect_Skunk,
	Effect_Wolf
}
