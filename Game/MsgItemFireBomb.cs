using UnityEngine;

/// <summary>
/// Sent to the enemies by a fire bomb: knocked back along m_Direction by m_Power.
/// </summary>
public class MsgItemFireBomb
{
	public float m_Power;
	public Vector3 m_Direction;
}
