/*
 * Fades a full-screen Image in to cover the screen and out to reveal it, while callers poll
 * FadingInDone or FadingOutDone. StartFadeIn and StartFadeOut set the direction and enable the
 * component, and Update steps the alpha once per frame. Reaching either end disables the component
 * again. A finished fade in leaves the Image enabled and covering; a finished fade out disables
 * the Image.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScreenFader : MonoBehaviour
{
	public Image Fader;

	public float FadeSpeed = 0.1f;

	public bool FadingIn;

	public bool FadingOut;

	public bool StartWithFadeOut = true;

	public bool StartFadedIn;

	public bool FadingInDone;

	public bool FadingOutDone;

	public bool ShowAds = true;

	private Color FC;

	private void Start()
	{
		// Disabled first, so that StartFadeOut below, when requested, is what turns Update on.
		base.enabled = false;
		FC = Fader.color;
		FC.a = 0f;
		if (StartWithFadeOut)
		{
			FC.a = 0.99f;
			Fader.color = FC;
			StartFadeOut();
		}
		if (StartFadedIn)
		{
			FC.a = 0.99f;
			Fader.color = FC;
		}
		Fader.color = FC;
	}

	public void StartFadeIn()
	{
		FadingIn = true;
		FadingOut = false;
		FadingInDone = false;
		FadingOutDone = false;
		Fader.enabled = true;
		base.enabled = true;
	}

	public void StartFadeOut()
	{
		FadingIn = false;
		FadingOut = true;
		FadingInDone = false;
		FadingOutDone = false;
		Fader.enabled = true;
		base.enabled = true;
	}

	public void SetAlphaZero()
	{
		FC = Fader.color;
		FC.a = 0f;
		Fader.color = FC;
		FadingOutDone = true;
		FadingIn = false;
		FadingOut = false;
		Fader.enabled = false;
		base.enabled = false;
	}

	private void Update()
	{
		FC = Fader.color;
		if (FadingIn)
		{
			// Steps are per frame, not per second: with FadeSpeed 0.1 the alpha rises 0.05 a
			// frame, about 20 frames from 0, and falls 0.2 a frame, about 5 frames from full.
			FC.a += FadeSpeed / 2f;
		}
		if (FadingOut)
		{
			FC.a -= FadeSpeed * 2f;
		}
		Fader.color = FC;
		if (FC.a <= 0f && FadingOut)
		{
			FadingOutDone = true;
			FadingIn = false;
			FadingOut = false;
			Fader.enabled = false;
			base.enabled = false;
		}
		if (FC.a >= 1f && FadingIn)
		{
			FadingInDone = true;
			FadingIn = false;
			FadingOut = false;
			base.enabled = false;
		}
	}

	public void ShowAdvertisement()
	{
		if ((bool)AdsHandler.Instance)
		{
			AdsHandler.Instance.LoadAd();
			if ((bool)GoogleAnalyticsV4.instance)
			{
				GoogleAnalyticsV4.instance.LogEvent("Ads", "Interstitial", "Called", 1L);
			}
		}
	}
}
