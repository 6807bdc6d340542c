// Stand-in for the AdMob ads plug-in: no network; loads, shows and hides are answered on a later frame.
using System;
using UnityEngine;

#region Ads

public class AdmobAd
{
	public enum BannerAdType
	{
		Universal_Banner_320x50
	}

	public enum AdLayout
	{
		Bottom_Centered
	}

	static Later runner;
	static AdmobAd instance;

	bool disabled;

	static Later Runner()
	{
		if (Later.Make(ref runner, "[AdMob]"))
		{
			instance = new AdmobAd();
		}
		return runner;
	}

	public static AdmobAd Instance()
	{
		Runner();
		return instance;
	}

	/// <summary>
	/// Both ids are ignored and nothing is set up here, whereas the AdMob plug-in uses them to
	/// identify its ad units.
	/// </summary>
	public void Init(string bannerId, string interstitialId)
	{
		Debug.Log("ads: init");
	}

	/// <summary>
	/// Type, layout and option are ignored, and a load that is not refused raises OnReceiveAd on a
	/// later frame; OnFailedToReceiveAd is never raised here.
	/// </summary>
	public void LoadBannerAd(BannerAdType type, AdLayout layout, bool option)
	{
		Ask("load banner", AdmobAdAgent.ReceiveAd);
	}

	public void LoadBannerAd(BannerAdType type, int y, int x, bool option)
	{
		Ask("load banner", AdmobAdAgent.ReceiveAd);
	}

	public void LoadInterstitialAd(bool option)
	{
		Ask("load interstitial", AdmobAdAgent.ReceiveInterstitial);
	}

	public void ShowBannerAd()
	{
		Ask("show banner", AdmobAdAgent.Shown);
	}

	public void ShowInterstitialAd()
	{
		Ask("show interstitial", () =>
		{
			AdmobAdAgent.Present();
			Runner().Add(AdmobAdAgent.Dismiss);
		});
	}

	public void RefreshBannerAd()
	{
		Ask("refresh banner", AdmobAdAgent.ReceiveAd);
	}

	public void HideBannerAd()
	{
		Debug.Log("ads: hide banner");
		Runner().Add(AdmobAdAgent.Hidden);
	}

	public void DestroyBannerAd()
	{
		Debug.Log("ads: destroy banner");
	}

	public void DisableAd()
	{
		disabled = true;
		Debug.Log("ads: disable");
	}

	public void EnableAd()
	{
		disabled = false;
		Debug.Log("ads: enable");
	}

	public Vector2 GetAdSizeInPixels(BannerAdType type)
	{
		Debug.Log("ads: size " + type);
		string name = type.ToString();
		string[] size = name.Substring(name.LastIndexOf('_') + 1).Split('x');
		return new Vector2(int.Parse(size[0]), int.Parse(size[1]));
	}

	void Ask(string what, Action answer)
	{
		if (disabled)
		{
			Debug.Log("ads: " + what + " refused");
			return;
		}
		Debug.Log("ads: " + what);
		Runner().Add(answer);
	}
}

#endregion

#region Callbacks

public static class AdmobAdAgent
{
	public static event Action OnReceiveAd;
	public static event Action<string> OnFailedToReceiveAd;
	public static event Action OnReceiveAdInterstitial;
	public static event Action<string> OnFailedToReceiveAdInterstitial;
	public static event Action OnPresentScreenInterstitial;
	public static event Action OnDismissScreenInterstitial;
	public static event Action OnAdShown;
	public static event Action OnAdHidden;
	public static event Action OnLeaveApplicationInterstitial;
	public static event Action OnLeaveApplication;

	public static void RetainGameObject(ref bool found, GameObject obj, GameObject[] others)
	{
		found = true;
		Debug.Log("ads: retain " + obj.name);
	}

	internal static void ReceiveAd()
	{
		OnReceiveAd?.Invoke();
	}

	internal static void ReceiveInterstitial()
	{
		OnReceiveAdInterstitial?.Invoke();
	}

	internal static void Present()
	{
		OnPresentScreenInterstitial?.Invoke();
	}

	internal static void Dismiss()
	{
		OnDismissScreenInterstitial?.Invoke();
	}

	internal static void Shown()
	{
		OnAdShown?.Invoke();
	}

	internal static void Hidden()
	{
		OnAdHidden?.Invoke();
	}
}

#endregion
