/*
 * Pulses the scale between the starting scale and 0.2 larger on each axis, one full cycle every
 * 0.4 seconds.
 */
using UnityEngine;

public class ObjectScaler : MonoBehaviour
{
	private Transform Tr;

	private Vector3 ls;

	private void Start()
	{
		Tr = base.transform;
		ls = Tr.localScale;
	}

	private void Update()
	{
		Tr.localScale = new Vector3(Mathf.PingPong(Time.time, 0.2f) + ls.x, Mathf.PingPong(Time.time, 0.2f) + ls.y, Mathf.PingPong(Time.time, 0.2f) + ls.z);
	}
}
