/*
 * Shows a rate-the-app dialog until the player chooses to rate. A need_ask flag is kept in
 * PlayerPrefs and stored as 1 on first run, and EnableDialog can show the dialog only while it is
 * set. RateNow clears and saves the flag, then opens the Android market page for package_name.
 * RateLater and GoToRate only hide the dialog.
 */
using UnityEngine;

public class RateMeDialog : MonoBehaviour {
	public GameObject dialog;
	public static RateMeDialog Instance;

	private bool enable;
	public string package_name;

	private string ask_key = "need_ask";

	private bool need_ask;

	void Awake()
	{Instance = this;}

	// Use this for initialization
	void Start () 
	{
		Init ();
	}

	public void Init ()
	{
		enable = false;
		dialog.SetActive (false);
		if (PlayerPrefs.HasKey (ask_key)) {
			need_ask = PlayerPrefs.GetInt (ask_key) == 1;
		}
		else
		{
			need_ask = true;
			PlayerPrefs.SetInt (ask_key, need_ask ? 1 : 0);
		}
	}

	public bool IsEnabled()
	{
		return enable;
	}

	public void EnableDialog (bool _enable)
	{
		if (need_ask)
			enable = _enable;
		else enable = false;
		dialog.SetActive (enable);
	}

	public void AskRate()
	{
		EnableDialog (need_ask);
	}

	public void RateLater ()
	{
		EnableDialog (false);
	}

	public void RateNow ()
	{
		need_ask = false;
		GameLogic.Instance.EnableFadePause (false);
		PlayerPrefs.SetInt(ask_key,need_ask ? 1 : 0);
		Application.OpenURL("market://details?id=" + package_name);
		EnableDialog(false);
	}

	public void GoToRate()
	{
		Application.OpenURL("market://details?id=" + package_name);
		EnableDialog (false);
	}
}
