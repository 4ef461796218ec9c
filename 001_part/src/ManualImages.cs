using UnityEngine;

/// <summary>
/// Shows a character's picture in the manual; TEACH_PIC_TYPE names the pictures.
/// </summary>
public class ManualImages : MonoBehaviour
{
	public EasyMotion2D.Sprite[] m_Pictures;

	private EasyMotion2D.SpriteRenderer m_Renderer;

	void Awake()
	{
		m_Renderer = GetComponent<EasyMotion2D.SpriteRenderer>();
	}

	public void ChangeNPC(NPC_TYPE type)
	{
		if (System.Enum.IsDefined(typeof(TEACH_PIC_TYPE), type.ToString()))
		{
			ShowPicture((TEACH_PIC_TYPE)System.Enum.Parse(typeof(TEACH_PIC_TYPE), type.ToString()));
		}
	}

	public void ChangeEnemy(ENEMY_TYPE type)
	{
		// The enemies share their values with TEACH_PIC_TYPE, but for the crazy follower.
		if (type == ENEMY_TYPE.ENEMY_CRAZYFOLLOWER)
		{
			ShowPicture(TEACH_PIC_TYPE.ENEMY_CRAZYFOLLOWER);
		}
		else if ((int)type <= (int)TEACH_PIC_TYPE.ENEMY_KING)
		{
			ShowPicture((TEACH_PIC_TYPE)(int)type);
		}
	}

	void ShowPicture(TEACH_PIC_TYPE picture)
	{
		foreach (EasyMotion2D.Sprite kSprite in m_Pictures)
		{
			if (kSprite.name == picture.ToString())
			{
				m_Renderer.GetSpriteTransform("Image").overrideSprite = kSprite;
			}
		}
	}
}
