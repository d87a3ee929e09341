/*
 * Pairs a wheel's visible transform with its WheelCollider so both travel together.
 */
using UnityEngine;

public class WheelProperties
{
	public Transform m_wheelTransform;
	public WheelCollider m_WheelCollider;
	public WheelProperties(Transform wheelTransform, WheelCollider wheelCollider)
	{
		m_wheelTransform = wheelTransform;
		m_WheelCollider = wheelCollider;

	}
}
