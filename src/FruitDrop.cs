using UnityEngine;

/// <summary>
/// Disabled on the fruits in the scene; SmoothieManager.DropFruit enables it on a copy, which falls
/// for FallTime seconds into the blender, hands its fruit to AddFruit and destroys itself.
/// </summary>
public class FruitDrop : MonoBehaviour
{
	public int FruitID;

	public GameManager GM;

	public float FallTime = 0.5f;

	public float FallSpeed = 4f;

	private float Timer;

	private void Update()
	{
		Vector3 position = base.transform.position;
		base.transform.position = new Vector3(position.x, position.y - FallSpeed * Time.deltaTime, position.z);
		Timer += Time.deltaTime;
		if (Timer >= FallTime)
		{
			base.enabled = false;
			GM.GetComponent<SmoothieManager>().AddFruit(FruitID);
			Destroy(base.gameObject);
		}
	}
}
