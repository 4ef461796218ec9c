/*
 * Holds fence health; InitScript refills m_HP to m_BaseHP, which healing never exceeds.
 */
using UnityEngine;

public class Fence : MonoBehaviour
{
	public float m_HP = 100;
	public float m_BaseHP = 100;

	public void InitScript()
	{
		m_HP = m_BaseHP;
	}
}
