/*
 * Puts the named picture on the renderer's Image transform for a helper or an enemy, by enum name.
 */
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
		ShowPicture(type.ToString());
	}

	public void ChangeEnemy(ENEMY_TYPE type)
	{
		ShowPicture(type.ToString());
	}

	void ShowPicture(string picture)
	{
		// Names outside TEACH_PIC_TYPE leave the current picture as it is.
		if (!System.Enum.IsDefined(typeof(TEACH_PIC_TYPE), picture))
		{
			return;
		}
		foreach (EasyMotion2D.Sprite kSprite in m_Pictures)
		{
			if (kSprite.name == picture)
			{
				// With duplicate names, the last match wins.
				m_Renderer.GetSpriteTransform("Image").overrideSprite = kSprite;
			}
		}
	}
}
