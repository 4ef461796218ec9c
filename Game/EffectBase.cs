using UnityEngine;

/// <summary>
/// An effect: PlayEffect shows it and plays its clip for m_LifeTime seconds, then it hides and is
/// free again in its pool. The vaccine effect heals the fence while it plays.
/// </summary>
public class EffectBase : MonoBehaviour
{
	public EFFECT_TYPE m_EffectType = EFFECT_TYPE.Effect_Base;
	public float m_LifeTime = 1.0f;
	public float m_HealPerSecond = 10.0f;
	public string m_BombType = string.Empty;
	public bool m_bPlaying = false;

	private float m_PlayTime = 0;

	public void PlayEffect()
	{
		gameObject.SetActiveRecursively(true);
		m_bPlaying = true;
		m_PlayTime = 0;
		EasyMotion2D.SpriteAnimation kAnimation = GetComponent<EasyMotion2D.SpriteAnimation>();
		if (kAnimation != null)
		{
			kAnimation.Play(m_EffectType.ToString() + m_BombType);
		}
	}

	public void SetBombType(string bombType)
	{
		m_BombType = bombType;
	}

	public void StopEffect()
	{
		m_bPlaying = false;
		gameObject.SetActiveRecursively(false);
	}

	void Update()
	{
		if (!m_bPlaying)
		{
			return;
		}
		m_PlayTime += Time.deltaTime;
		if (m_EffectType == EFFECT_TYPE.Effect_Vaccine)
		{
			Fence kFence = EnemyManager.m_pInstance.m_Fence.GetComponent<Fence>();
			kFence.m_HP += m_HealPerSecond * Time.deltaTime;
			if (kFence.m_HP > kFence.m_BaseHP)
			{
				kFence.m_HP = kFence.m_BaseHP;
			}
		}
		if (m_PlayTime >= m_LifeTime)
		{
			StopEffect();
		}
	}
}
