/*
 * Drives the main menu. Init loads the saved level, prepares the buttons and smoke sorting, hides
 * the shared settings and winner objects and starts menu music. Process moves the clouds and the
 * menu train, and on its first call only it starts the intro. The intro is a DOTween chain: the
 * label moves and scales, then the play, purchase, settings and rate buttons scale in turn. The
 * Callback delegate and TRANSITION_TYPE enum are declared here as well.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class MenuController : MonoBehaviour
{
	#region Ytilities
		public List<GameObject> MenuTrainMass = new List<GameObject>(); //поезд меню
		public List<GameObject> Clouds = new List<GameObject>();

		/// <summary>
		/// FirstInit makes Process start the intro only once. Animating stays true from the intro's
		/// start until the settings button finishes scaling.
		/// </summary>
		private bool FirstInit = false;
		private bool Animating = false;
		public float WaveSpeed = 0.2f;
		public SpriteRenderer Vagon;
	#endregion

	#region References
		public GameObject self;
		public ButtonController Butn;
		public ButtonController Music;
		public GameObject MenuTrain;
		public GameObject Label;
		public GameObject PlayBnt;
		public GameObject PurchBtn;
		public GameObject SettingBtn;
		public GameObject RateBtn;
		public AudioClip Click1;
		public AudioClip Click2;
		public static MenuController Instance;
	#endregion

	#region Внутренние Ссылки
		private float EndOfTrain;
	#endregion

	#region Particles
	public ParticleSystem Smoke;
	#endregion

	#region Awake
		void Awake()
		{
			Instance = this;
		}
	#endregion

	public void Init()
	{
		LoadPlayerPrefs();
		Butn.Init();
		Music.Init();
		Renderer r = Smoke.renderer;
		r.sortingLayerName ="Train";
		r.sortingOrder = 0;

		GameLogic.Instance.SettingsTable.transform.position = new Vector3(0f,6.72f,3.44f);
		GameLogic.Instance.IsSettingsOnScreen = false;
		GameLogic.Instance.FadeMask.SetActive(false);
		GameLogic.Instance.WinnerAnim.enabled = false;
		GameLogic.Instance.Winner.SetActive(false);
		AudioController.PlayMusic(GameLogic.Instance.MainCameraSource,GameLogic.Instance.Menusound,true);
	}

	private void MenuLabelAnim()
	{
		FirstInit = true;
		Animating = true;
		Label.transform.parent = self.transform;
		// OnStart launches the scale as the move begins, so both run together; the buttons follow
		// only when the scale completes.
		Label.transform.DOMove(new Vector3(0,2.1f,0), 0.5f).OnStart (()=>
		{
			Label.transform.DOScale( new Vector3(0.85f, 0.75f,1), 0.5f).OnComplete(ButtonsAppear);
		});
	}

	private void ButtonsAppear()
	{
		PlayBnt.transform.DOScale(Vector3.one,0.5f).SetEase( Ease.InOutBounce ).OnStart(() =>
		{
			AudioController.PlaySound(Click2);
		}).OnComplete( () => 
		{
			PurchBtn.transform.DOScale(new Vector3(0.75f,0.75f,1), 0.5f).SetEase(Ease.OutExpo).OnStart(()=>
			{
				AudioController.PlaySound(Click1);
				// Created in the purchase button's OnStart, so the settings and purchase buttons
				// grow at the same time.
				SettingBtn.transform.DOScale(new Vector3(0.75f,0.75f,1), 0.5f).SetEase(Ease.OutExpo).OnStart(()=>
				{
					AudioController.PlaySound(Click1);
				}).OnComplete( ()=>
				{
					// The play button's Animator is turned on only at the very end of the chain.
					RateBtn.transform.DOScale(new Vector3(2,2,1),0.5f).OnComplete(()=>{
							PlayBnt.GetComponent<Animator>().enabled = true;
					});
					Animating = false;
				});
			});
		});
	}
	private void LoadPlayerPrefs()
	{
		// Defaults to level 2 when nothing is saved; Release writes the level back.
		GameLogic.Instance.Level = PlayerPrefs.GetInt("Level",2);	
	}
	private void SavePlayerPrefs()
	{
		PlayerPrefs.SetInt("Level",GameLogic.Instance.Level);
	}
	/// <summary>
	/// Moves the train right at speed units per second. With screen edges -5 and 5 it wraps at x 8,
	/// restarts at x -17 and gets a random carriage sprite.
	/// </summary>
	public void MoveMenuTrain(float speed)
	{
		Vector3 temppos = MenuTrain.transform.position;
		temppos.x += speed * Time.deltaTime;
		if(temppos.x >= GetScreen.right + 3)
		{
			temppos.x = GetScreen.left - 12;
			// The integer Range excludes its upper bound, so rndint is always a valid Cabbins
			// index.
			int rndint = UnityEngine.Random.Range(0,Train.Instance.Cabbins.Count);
			Vagon.sprite = Train.Instance.Cabbins[rndint];
		}
		MenuTrain.transform.position = temppos;
	}

	public void Release()
	{
		SavePlayerPrefs();
	}

	public void Process()
	{
		foreach(GameObject cloud in Clouds)
		{
			GameLogic.Instance.MoveCloud(cloud,cloud.GetComponent<TouchebleObj>().Speed);
		}

		if(!FirstInit)
		{
			MenuLabelAnim();
		}
		MoveMenuTrain(0.6f);
	}
}

public delegate void Callback();

public enum TRANSITION_TYPE
{
	POSITION,
	ROTATION,
	COLOR,
	SCALE
}
