/*
 * Button handlers that show the more-games screen and the rating prompt through their singletons,
 * open two social media pages in the browser, and quit the application, which has no effect in the
 * editor.
 */
using UnityEngine;
using WelbeVel.Common;
using WelbeVel.Rateme;

public class Socials : MonoBehaviour
{
	public void MoreGames()
	{
		Singleton<MoreGamesManager>.Instance.Show();
	}

	public void RateGame()
	{
		Singleton<RatemeHandler>.Instance.SecureShowNow();
	}

	public void OpenFacebook()
	{
		Application.OpenURL("https://www.facebook.com/SampleStudioPage");
	}

	public void OpenTwitter()
	{
		Application.OpenURL("https://twitter.com/samplestudio");
	}

	public void QuitGame()
	{
		Application.Quit();
	}
}
