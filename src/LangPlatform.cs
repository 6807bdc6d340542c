/*
 * A language icon that shows one sprite. When touched after the first row has stopped moving, it
 * selects the language named after that sprite, sends the icons back and switches to the menu.
 */
using UnityEngine;

public class LangPlatform : InputBase {

	public SpriteRenderer LangS;
	public int CurrentPos;
	public static LangPlatform Instance;

	void Awake()
	{
		Instance = this;
		LangS = this.GetComponent<SpriteRenderer>();
	}

	public override bool OnTouchDown (Vector2 point)
	{
		if(!LangManager.Instance.Moving)
		{
			LangManager.Instance.Back();
			Languages.Instance.SetLanguageByName(LangS.sprite.name);
			GameManager.Instance.LayoutTransition(GameManager.Scenes.Menu,true);
		}
		return true;
	}

	public void SetSprite(Sprite Item)
	{
		LangS.sprite = Item;
	}
}
