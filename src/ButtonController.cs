using UnityEngine;

/// <summary>
/// One script for every button; Type picks what a touch does.
/// </summary>
public class ButtonController : InputBase
{
	public enum ButtonType
	{
		Play,
		Settings,
		Music,
		Language,
		Purchase,
		Rate,
		RateNow,
		RateLater,
		Pause,
		Home,
		Left,
		Right,
		Speak
	}

	public ButtonType Type;

	#region Init
	/// <summary>
	/// A Music button is dimmed while music is off.
	/// </summary>
	public void Init()
	{
		if (Type == ButtonType.Music)
		{
			GetComponent<SpriteRenderer>().color = AudioController.IsMusicOn ? Color.white : new Color(0.5f, 0.5f, 0.5f, 1f);
		}
	}
	#endregion

	#region Touch
	public override bool OnTouchDown(Vector2 point)
	{
		switch (Type)
		{
			case ButtonType.Play:
				GameManager.Instance.LayoutTransition(GameManager.Scenes.Playground);
				break;
			case ButtonType.Settings:
				MoveSettings();
				break;
			case ButtonType.Music:
				AudioController.SetMusic(!AudioController.IsMusicOn);
				Init();
				break;
			case ButtonType.Language:
				GameManager.Instance.LayoutTransition(GameManager.Scenes.LangMenu);
				break;
			case ButtonType.Purchase:
				BillingManager.Instance.Purchase(BillingManager.SKU_ADMOB);
				break;
			case ButtonType.Rate:
				RateMeDialog.Instance.GoToRate();
				break;
			case ButtonType.RateNow:
				RateMeDialog.Instance.RateNow();
				break;
			case ButtonType.RateLater:
				RateMeDialog.Instance.RateLater();
				break;
			case ButtonType.Pause:
				GameLogic.Instance.Pause(GameLogic.Instance.PausePressed);
				break;
			case ButtonType.Home:
				ManagerGoogle.Instance.ShowFullscreenBanner();
				GameManager.Instance.LayoutBack();
				break;
			case ButtonType.Left:
				GameLevels.Instance.ButtonLeft();
				break;
			case ButtonType.Right:
				GameLevels.Instance.ButtonRight();
				break;
			case ButtonType.Speak:
				GameLogic.Instance.PlayRightname();
				break;
		}
		return true;
	}

	/// <summary>
	/// Slides the settings table to the screen centre or back above the screen; z is kept.
	/// </summary>
	private void MoveSettings()
	{
		GameLogic logic = GameLogic.Instance;
		logic.IsSettingsOnScreen = !logic.IsSettingsOnScreen;
		GEffects.MoveTo(logic.SettingsTable, 0.5f, 0f, logic.IsSettingsOnScreen ? 0f : 6.72f);
		logic.EnableFade(logic.IsSettingsOnScreen);
	}
	#endregion
}
