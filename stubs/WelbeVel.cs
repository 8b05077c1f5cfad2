// A small replacement of the WelbeVel library, written from the game's calls: a scene singleton, and
// the more-games page and rating prompt, which open their pages with Application.OpenURL.
using UnityEngine;

namespace WelbeVel.Common
{
	public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
	{
		private static T instance;

		// The T in the scene, or else a new object holding one.
		public static T Instance
		{
			get
			{
				if (!(bool)instance)
				{
					instance = FindObjectOfType<T>() ?? new GameObject(typeof(T).Name).AddComponent<T>();
				}
				return instance;
			}
		}
	}

	public class MoreGamesManager : Singleton<MoreGamesManager>
	{
		public string MoreGamesURL = "https://example.com/samplestudio/games";

		public void Show()
		{
			Application.OpenURL(MoreGamesURL);
		}
	}
}

namespace WelbeVel.Rateme
{
	public class RatemeHandler : WelbeVel.Common.Singleton<RatemeHandler>
	{
		public string StoreURL = "market://details?id=com.samplestudio.smoothies";

		public void SecureShowNow()
		{
			Application.OpenURL(StoreURL);
		}
	}
}
