//--------------------
//  ARCHIEVEMENT_NAME
public enum ARCHIEVEMENT_NAME
{
	ARCH_CrazyVeggies = 0,			// crazy veggies	Ta ma de fan qie
	ARCH_MarksMan,					// sharpshooter		Shen se ke gong
	ARCH_ImpregnableFortress,		// invincible castle	Wu ke zhan bai
	ARCH_Stars,						// small star		xiao mong mong
	ARCH_ShiningStars,				// star		you qian gai xing
	ARCH_Collector,					// gold ingot		Cai shen
	ARCH_VeggiesHero,				// vegetable hero	ling si fu hei
	ARCH_BraveGuardian,				// the brave guardian	Ying yong nao nao
	ARCH_RichFarmer,				// rich farmer		Cai you lucky
	ARCH_LuckyStars,				// lucky star		Xing xing ma ma
	/// <summary>
	/// The four PACK entries follow the ten achievements.
	/// </summary>
	PACK_1,							// no zombies kings extraordinary P
	PACK_2,							// no zombies kings extraordinary E
	PACK_3,							// no zombies kings extraordinary C
	PACK_4							// no zombies kings extraordinary K
}
