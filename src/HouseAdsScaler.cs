/*
 * Pulses the object's scale around its starting scale, adding 0 to 0.1 on each axis; dividing
 * Time.time by 6 makes one up-and-down cycle last 1.2 seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class HouseAdsScaler : MonoBehaviour
{
	private Image IMG;

	private Transform TR;

	private Vector3 ls;

	private bool S;

	private void Start()
	{
		TR = base.transform;
		IMG = GetComponent<Image>();
		ls = base.transform.localScale;
	}

	private void Update()
	{
		TR.localScale = new Vector3(Mathf.PingPong(Time.time / 6f, 0.1f) + ls.x, Mathf.PingPong(Time.time / 6f, 0.1f) + ls.y, Mathf.PingPong(Time.time / 6f, 0.1f) + ls.z);
	}
}
