using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Makes the effects from one prefab: pooled ones (fire bomb, fire ground) and single ones.
/// </summary>
public class EffectFactory : MonoBehaviour
{
	public static EffectFactory m_pInstance = null;

	public GameObject m_EffectPrefab;
	public int m_PoolSize = 3;

	private Dictionary<EFFECT_TYPE, List<EffectBase>> m_Pools = new Dictionary<EFFECT_TYPE, List<EffectBase>>();
	private List<EffectBase> m_Created = new List<EffectBase>();

	void Awake()
	{
		m_pInstance = this;
	}

	public void InitScript()
	{
		FillPool(EFFECT_TYPE.Effect_FireBomb);
		FillPool(EFFECT_TYPE.Effect_FireGround);
	}

	void FillPool(EFFECT_TYPE type)
	{
		if (!m_Pools.ContainsKey(type))
		{
			m_Pools[type] = new List<EffectBase>();
		}
		List<EffectBase> kPool = m_Pools[type];
		// A playing effect here is one the clear-out has just destroyed (at the end of the frame).
		kPool.RemoveAll(kEffect => kEffect == null || kEffect.m_bPlaying);
		while (kPool.Count < m_PoolSize)
		{
			EffectBase kEffect = NewEffect(type);
			kEffect.gameObject.SetActiveRecursively(false);
			kPool.Add(kEffect);
		}
	}

	EffectBase NewEffect(EFFECT_TYPE type)
	{
		GameObject kObject = Instantiate(m_EffectPrefab, Common.SPAWN_POS_NO_VIEW, Quaternion.identity) as GameObject;
		kObject.name = type.ToString();
		EffectBase kEffect = kObject.GetComponent<EffectBase>();
		kEffect.m_EffectType = type;
		return kEffect;
	}

	/// <summary>
	/// A free effect of that type, or null when all of them are playing.
	/// </summary>
	public EffectBase GetEffectFromPool(EFFECT_TYPE type)
	{
		if (!m_Pools.ContainsKey(type))
		{
			return null;
		}
		foreach (EffectBase kEffect in m_Pools[type])
		{
			if (kEffect != null && !kEffect.m_bPlaying)
			{
				return kEffect;
			}
		}
		return null;
	}

	public GameObject CreateEffect(EFFECT_TYPE type)
	{
		EffectBase kEffect = NewEffect(type);
		m_Created.Add(kEffect);
		kEffect.PlayEffect();
		return kEffect.gameObject;
	}

	public bool IsUsingVaccineEffect()
	{
		foreach (EffectBase kEffect in m_Created)
		{
			if (kEffect != null && kEffect.m_bPlaying && kEffect.m_EffectType == EFFECT_TYPE.Effect_Vaccine)
			{
				return true;
			}
		}
		return false;
	}

	public void ResetState()
	{
		foreach (List<EffectBase> kPool in m_Pools.Values)
		{
			foreach (EffectBase kEffect in kPool)
			{
				if (kEffect != null)
				{
					kEffect.StopEffect();
				}
			}
		}
		foreach (EffectBase kEffect in m_Created)
		{
			if (kEffect != null)
			{
				Destroy(kEffect.gameObject);
			}
		}
		m_Created.Clear();
	}
}
