/*
 * Spins the object about each flagged axis at Speed degrees per second.
 */
using UnityEngine;

public class ObjectRotater : MonoBehaviour
{
	public bool Yaxis = true;

	public bool Xaxis;

	public bool Zaxis;

	public float Speed = 350f;

	public bool DeactivateOnStart = true;

	private Transform Tr;

	private void Start()
	{
		Tr = base.transform;
		// With DeactivateOnStart set, the script disables itself, so rotation only happens once
		// something enables it again.
		if (DeactivateOnStart)
		{
			base.enabled = false;
		}
	}

	private void Update()
	{
		if (Yaxis)
		{
			Tr.Rotate(0f, Speed * Time.deltaTime, 0f);
		}
		if (Xaxis)
		{
			Tr.Rotate(Speed * Time.deltaTime, 0f, 0f);
		}
		if (Zaxis)
		{
			Tr.Rotate(0f, 0f, Speed * Time.deltaTime);
		}
	}
}
