/*
 * Builds two rows of language icons that slide from a spawn waypoint along the Points and Points1
 * paths, then slide back and are destroyed. Init creates one icon per waypoint after the first,
 * releases only the first icon of each row and starts a move pass. In each pass, every released
 * icon is tweened to the waypoint at its CurrentPos. The callback of the last icon then releases
 * the next icon, starts another pass and shifts all positions. Back runs the same passes with
 * positions decreasing. Once a row rests at waypoint 0, the next back pass destroys the icons.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LangManager : MonoBehaviour
{
	/// <summary>
	/// Every icon of the first row in creation order. MovingLang only ever grows by appending
	/// LangIcon[MovingLang.Count], so MovingLang[k] is LangIcon[k].
	/// </summary>
	public List<GameObject> LangIcon = new List<GameObject>();
	public List<GameObject> LangIcon1 = new List<GameObject>();
	public List<GameObject> MovingLang = new List<GameObject>();
	public List<GameObject> MovingLang1 = new List<GameObject>();
	public Transform[] Points;
	public Transform[] Points1;
	public GameObject LangPrefab;
	public GameObject LangMenu;
	public static LangManager Instance;
	public LangPlatform Platform;
	public GameObject self;
	public float Speed = 1f;//motion speed
	public float MaxDistancceToGoal = .1f;//goal limit
	public bool MovingBack = false;
	public bool MovingDone = false;
	public bool MovingBackCompleate = false;
	public bool Moving = true;
	public bool Moving1 = true;

	public List<Sprite> LangPics = new List<Sprite>();
	public List<Sprite> LangPics1 = new List<Sprite>();

	public void Awake()
	{
		Instance = this;
	}

	public void Init()
	{
		LangMenu.SetActive(true);
		Moving = true;
		Moving1 = true;
		LangIcon.Clear();
		MovingLang.Clear();
		GameLogic.Instance.SettingsTable.transform.position = new Vector3(0f,6.72f,3.44f);
		GameLogic.Instance.IsSettingsOnScreen = false;
		// Points[0] is the spawn point, so each row gets Points.Length - 1 icons and LangPics
		// needs at least that many sprites. With 4 points, i runs 1 to 3 and the icons take
		// LangPics[Count-1], [Count-2] and [Count-3], reading the list from its end.
		for(int i=1; i<Points.Length; i++)
		{
			GameObject item = (GameObject)Instantiate(LangPrefab);
			item.transform.parent = LangMenu.transform;
			item.transform.position = Points[0].position;
			LangIcon.Add(item);
			LangPlatform plat = item.GetComponent<LangPlatform>();
			plat.SetSprite(LangPics[LangPics.Count-i]);
			AudioController.PlayStream(GameLogic.Instance.MainCameraSource,GameLogic.Instance.TrainSound,true);
		}
		LangIcon1.Clear();
		MovingLang1.Clear();
		for(int i=1; i<Points1.Length; i++)
		{
			GameObject item = (GameObject)Instantiate(LangPrefab);
			item.transform.parent = LangMenu.transform;
			item.transform.position = Points1[0].position;
			LangIcon1.Add(item);
			LangPlatform plat = item.GetComponent<LangPlatform>();
			plat.SetSprite(LangPics1[LangPics1.Count-i]);
			AudioController.PlayStream(GameLogic.Instance.MainCameraSource,GameLogic.Instance.TrainSound,true);
		}
		LangIcon[0].GetComponent<LangPlatform>().CurrentPos = 1;
		MovingLang.Add(LangIcon[0]);
		MovingOut(false);

		LangIcon1[0].GetComponent<LangPlatform>().CurrentPos = 1;
		MovingLang1.Add(LangIcon1[0]);
		MovingOut1(false);
	}

	public void Back()
	{
		Moving = true;
		Moving1 = true;
		MovingOut(true);
		MovingOut1(true);
	}

	public void Process()
	{
		if(MovingLang.Count == 0)
		{
			MovingBackCompleate = true;
		}
		if(MovingLang1.Count == 0)
		{
			MovingBackCompleate = true;
		}
	}

	/// <summary>
	/// Only the completion callback of the last released icon drives the next step, so passes chain
	/// one after another every 0.2 seconds rather than running each frame.
	/// </summary>
	public void MovingOut(bool back)
	{
		if (!Moving) 
		{
			if(back)
				DeleteLangs();
			return;
		}
		for(int i=0; i<MovingLang.Count; i++)
		{
			int pos = MovingLang[i].GetComponent<LangPlatform>().CurrentPos;
			int index = i;
			Callback action = () =>{
				if(index == MovingLang.Count-1) // if is last platform
				{
					if(!back && MovingLang.Count == LangIcon.Count)
					{
						MovingOut(back);
						Moving = false;
						return;
					}
					if(!back)
					{
						MovingLang.Add(LangIcon[MovingLang.Count]);
					}
					// The new pass reads each CurrentPos right now, before the loop below shifts
					// them, so icons trail their positions by one pass. After Init's first pass,
					// icon 0 sits on Points[1]; the next pass sends it to Points[1] again, and
					// only then is it raised to 2.
					MovingOut(back);
					int stopedon = 0;
					for(int p=0; p<MovingLang.Count; p++)
					{
						LangPlatform pl = MovingLang[p].GetComponent<LangPlatform>();
						if(!back)
						{
							pl.CurrentPos++;
						}
						else
						if(pl.CurrentPos <= 0)
						{
							++stopedon;
							pl.CurrentPos = 0;
						}else
							pl.CurrentPos--;
					}
					// When every icon is clamped at 0 the row stops. The next back pass then
					// reaches the !Moving branch and deletes the icons.
					if(stopedon == MovingLang.Count) 
					{
						Moving = false;
					}
				}
			};
			GEffects.MoveTo(MovingLang[i],0.2f, Points[pos].position.x, Points[pos].position.y,0f,null, action);
		}
	}

	public void MovingOut1(bool back)
	{
		if (!Moving1) 
		{
			if(back)
				DeleteLangs();
			return;
		}
		for(int i=0; i<MovingLang1.Count; i++)
		{
			int pos = MovingLang1[i].GetComponent<LangPlatform>().CurrentPos;
			int index = i;
			Callback action = () =>{
				if(index == MovingLang1.Count-1) // if is last platform
				{
					if(!back && MovingLang1.Count == LangIcon1.Count)
					{
						MovingOut1(back);
						Moving1 = false;
						return;
					}
					if(!back)
					{
						MovingLang1.Add(LangIcon1[MovingLang1.Count]);
					}
					MovingOut1(back);
					int stopedon = 0;
					for(int p=0; p<MovingLang1.Count; p++)
					{
						LangPlatform pl = MovingLang1[p].GetComponent<LangPlatform>();
						if(!back)
						{
							pl.CurrentPos++;
						}
						else
						if(pl.CurrentPos <= 0)
						{
							++stopedon;
							pl.CurrentPos = 0;
						}else
							pl.CurrentPos--;
					}
					if(stopedon == MovingLang1.Count) 
					{
						Moving1 = false;
					}
				}
			};
			GEffects.MoveTo(MovingLang1[i],0.2f, Points1[pos].position.x, Points1[pos].position.y,0f,null, action);
		}
	}

	/// <summary>
	/// Destroys only released icons and empties both moving lists. LangIcon and LangIcon1 keep
	/// their entries until Init clears them.
	/// </summary>
	public void DeleteLangs()
	{
		for(int i=0; i<MovingLang.Count; i++)
		{
			Destroy(MovingLang[i]);
		}
		MovingLang.Clear();
		for(int i=0; i<MovingLang1.Count; i++)
		{
			Destroy(MovingLang1[i]);
		}
		MovingLang1.Clear();
	}

	public void Release()
	{
		print("MovingLang.Count="+MovingLang.Count);
		DeleteLangs();
	}

	#region Gizmos

	public void OnDrawGizmos()
	{
		if (Points == null || Points.Length < 2)
			return;
		
		for (var i = 1; i < Points.Length; i++)
		{
			Gizmos.DrawLine(Points[i-1].position,Points[i].position);
		}
		if (Points1 == null || Points1.Length < 2)
			return;
		
		for (var i = 1; i < Points1.Length; i++)
		{
			Gizmos.DrawLine(Points1[i-1].position,Points1[i].position);
		}
	}
	#endregion
}
