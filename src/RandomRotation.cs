/*
 * Shows one random child, turns the object to a random yaw and nudges its local position, on Awake
 * and whenever Rot is called.
 */
using UnityEngine;

public class RandomRotation : MonoBehaviour
{
	public Transform[] TreeList;

	private Vector3 StartPos;

	private void Awake()
	{
		StartPos = base.transform.localPosition;
		TreeList = base.transform.GetComponentsInChildren<Transform>();
		Rot();
	}

	public void Rot()
	{
		// Index 0 of GetComponentsInChildren is this transform itself, so both the loop and the
		// pick skip it.
		for (int i = 1; i < TreeList.Length; i++)
		{
			TreeList[i].gameObject.SetActive(false);
		}
		TreeList[Random.Range(1, TreeList.Length)].gameObject.SetActive(true);
		base.transform.eulerAngles = new Vector3(base.transform.eulerAngles.x, Random.Range(0, 360), base.transform.eulerAngles.z);
		// Integer Random.Range excludes its maximum, so each offset is -1 or 0.
		base.transform.localPosition = new Vector3(StartPos.x + Random.Range(-1, 1), StartPos.y, StartPos.z + Random.Range(-1, 1));
	}
}
