/*
 * Builds and moves two copies of the game train. Init picks a random first carriage sprite, then
 * fills train and train1 through TrainSet, each with a head and ImageLineSize wagons laid leftward
 * from x -14. While the game is not paused, Process moves train1 once the first train's rear has
 * crossed x 0. It moves train while the third part of either train is left of the screen. When the
 * first train's rear passes the right edge, train takes train1's place and train1 restarts off
 * screen. Removetrain destroys both part lists after 0.1 seconds.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using DG.Tweening;

public class Train : MonoBehaviour 
{
	#region Ytilities
		public int Speed = 5;
		public Vector3 TrainPos;
		public int TrainPassCount;
		public float VagonSize;
		public int RndCab = 0;
		public bool Animating = false;
		public bool TrainBuilded1 = false;
		public bool TrainBuilded = false;
		public double EndOfTrain1;
		public double EndOfTrain2;
		public double TrdVagon1;
		public double TrdVagon2;
		public Sprite Cabbin;
		public Sprite trainhedder;
		public List<GameObject> TrainMass1 = new List<GameObject>(); 
		public List<GameObject> TrainMass2 = new List<GameObject>();
		public List<Sprite> Cabbins = new List<Sprite>();
	#endregion

	#region References
		public GameObject TrainHead;
		public GameObject VagonPref;
		public GameObject train;
		public GameObject train1;
		public Animator VagonsAnim;
		public static Train Instance;
		public AudioSource TrainSource;
		public AudioClip Richag;
		public AudioClip Laght;
		public AudioClip Tutu;
	#endregion

	void Awake()
	{
		Instance = this;
	}

	#region builders
	public void Init()
	{
		RndCab = UnityEngine.Random.Range(0, Cabbins.Count);
		TrainMass1 = TrainSet(train);
		TrainMass2 = TrainSet(train1);
	}

	public List<GameObject> TrainSet(GameObject _train)
	{
		Vector3 StPos = new Vector3(-14, -2, -0.13f);
		List<GameObject> TrainParts = new List<GameObject>();
		Vector3 VagonPos = StPos;
		int CabbinIndex = RndCab;

		_train.transform.position = StPos;
		float Overlap = 1.25f;
		GameObject Head = (GameObject)GameObject.Instantiate(TrainHead);
		Head.transform.parent = _train.transform;
		TrainParts.Add(Head);
		Renderer r = Head.transform.FindChild("Smoke").gameObject.GetComponent<ParticleSystem>().renderer;
		r.sortingLayerName ="Train";
		r.sortingOrder = 0;
		Head.transform.localPosition = Vector3.zero;
		Head.transform.position = VagonPos;
		// Head centre to first wagon centre is half the scaled head width plus half a wagon width,
		// minus 0.5. For example, a head 4 wide at scale 1 and a wagon 3 wide give 2 + 1.5 - 0.5 =
		// 3.
		float HeadGap = (trainhedder.bounds.size.x * 0.5f) * TrainHead.transform.localScale.x + Cabbin.bounds.size.x * 0.5f - 0.5f;	
		VagonPos.x -= HeadGap;

		for (int i = 0; i < GameLogic.Instance.ImageLineSize; i++)
		{
			// VagonSize is half a wagon width; Process subtracts it from the last part's x to get
			// the train's rear edge.
			VagonSize = Cabbin.bounds.size.x * 0.5f;
			GameObject vagon = (GameObject)GameObject.Instantiate(VagonPref);
			TrainParts.Add(vagon);
			// Even wagons get Activate 0.09 seconds later through a coroutine, while odd ones get
			// it at once, so their animations are staggered.
			if(i%2 == 0)
			{
				VagonHolderVoid(vagon);
			}
			else
			{
				vagon.GetComponent<Animator>().SetBool("Activate", true);
			}
			GameObject CabbinSlot =  vagon.transform.FindChild("Cabbin").gameObject;
			GameObject VagonFrontSide = CabbinSlot.transform.FindChild("front").gameObject;
			VagonFrontSide.GetComponent<SpriteRenderer>().sprite = Cabbins[CabbinIndex];
			// Wraps around Cabbins, so with 3 sprites and RndCab 2 the wagons get sprites 2, 0, 1,
			// 2 and so on.
			CabbinIndex++;
			if (CabbinIndex == Cabbins.Count)
				CabbinIndex = 0;
			
			vagon.transform.parent = _train.transform;
			vagon.transform.position = VagonPos;

			// Each wagon sits one wagon width left of the previous one, less the 1.25 overlap; a
			// 3-wide wagon moves x by -1.75.
			VagonPos.x -= Cabbin.bounds.size.x;
			VagonPos.x += Overlap;
			print("Start2 Pos.x = "+VagonPos.x+" Iterator:" + i);
		}
		return TrainParts;
	}
	public void VagonHolderVoid(GameObject obj)
	{
		StartCoroutine(VagonHolder(obj));
	}
	public IEnumerator VagonHolder(GameObject obj)
	{
		yield return new WaitForSeconds(0.09f);
		obj.GetComponent<Animator>().SetBool("Activate", true);
	}
	#endregion

	#region Train movement
	public void MoveTrain(GameObject thisTrain)
	{
		VagonsAnim.enabled = true;
		TrainPos = thisTrain.transform.position;
		// Speed is in units per second, for example 5 * 0.02 s = 0.1 units in one frame.
		TrainPos.x += Speed * Time.deltaTime;
		thisTrain.transform.position = TrainPos;
	}
	public void Removetrain()
	{
		foreach(GameObject Vagon in TrainMass1)
		{
			Destroy(Vagon, 0.1f);
		}
		foreach(GameObject Vagon in TrainMass2)
		{
			Destroy(Vagon, 0.1f);
		}
	}
	#endregion

	#region Effects
		public void TrainSounsDuDu()
		{
			if(!TrainSource.isPlaying)
			{
				AudioController.PlayStream(TrainSource,Tutu,false);
				// Whistle and smoke start only while the source is idle. The non-short-circuit &
				// reads both first elements, so each list needs at least one part.
				if(TrainMass1[0] != null & TrainMass2[0] != null)
				{
					TrainMass1[0].transform.FindChild("Smoke1").gameObject.GetComponent<ParticleSystem>().Play();
					TrainMass2[0].transform.FindChild("Smoke1").gameObject.GetComponent<ParticleSystem>().Play();
				}
			}
		}
	#endregion

	public void Process()
	{
		if(!GameLogic.Instance.PausePressed && !GameLogic.Instance.PauseMode)
		{
			// Index 2 and Count-1 need at least three parts per list, which means ImageLineSize
			// must be at least 2.
			EndOfTrain1 = TrainMass1[TrainMass1.Count-1].transform.position.x - VagonSize;
			TrdVagon1 = TrainMass1[2].transform.position.x;
			TrdVagon2 = TrainMass2[2].transform.position.x;

			if(EndOfTrain1 > 0)
			{
				MoveTrain(train1);
			}
			if(EndOfTrain1 > GetScreen.right)
			{
				// train jumps to train1's current position and the pass is counted, while train1
				// restarts at x -12, y -2.5.
				train.transform.position = train1.transform.position;
				TrainPassCount++;
				train1.transform.position = new Vector3(-12, -2.5f, -0.13f);
			}
			if(TrdVagon1 < GetScreen.left || TrdVagon2 < GetScreen.left)
			{
				MoveTrain(train);
			}
		}
	}
}
