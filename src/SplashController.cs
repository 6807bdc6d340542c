/*
 * Init starts a coroutine that waits two seconds and then asks GameManager to switch to the menu
 * scene.
 */
using UnityEngine;
using System.Collections;

public class SplashController : MonoBehaviour {

	public GameObject self;
	public static SplashController Instance;

	void Awake () {
		Instance = this;
	}
	
	IEnumerator NextScene()
	{
		yield return new WaitForSeconds(2);
		GameManager.Instance.LayoutTransition(GameManager.Scenes.Menu,true);
	}

	public void Init()
	{
		StartCoroutine(NextScene());
	}
}
