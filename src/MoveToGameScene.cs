/*
 * After 3 seconds it fades the screen until fully covered, then loads the scene at build index 1.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MoveToGameScene : MonoBehaviour
{
	private void Start()
	{
		StartCoroutine(go());
	}

	private IEnumerator go()
	{
		yield return new WaitForSeconds(3f);
		ScreenFader Sf = FindObjectOfType<ScreenFader>();
		Sf.StartFadeIn();
		while (!Sf.FadingInDone)
		{
			yield return null;
		}
		SceneManager.LoadScene(1);
	}
}
