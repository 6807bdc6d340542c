/*
 * Supplies level content and level selection for a nine-level game. SetLevelTask fills ItemsChosen
 * from the level's list and passes it through GameLogic.Shuffle into ItemName. ItemPick chooses
 * the correct item from GameLogic.ItemsOnTrain and looks up its matching picture or voice clip.
 * Process runs the level-select countdown, replays voice clues and drives the dots. ButtonLeft and
 * ButtonRight move a highlighted DotScript through levels 1–9; when the one-second timer runs out,
 * Process stores that level in GameLogic.LevelGame and changes scene. Init must run first so each
 * dot records its default scale.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class GameLevels : MonoBehaviour {
	public static GameLevels Instance;
	/// <summary>
	/// Cleared and refilled by SetLevelTask on every call.
	/// </summary>
	public List<Sprite> ItemsChosen = new List<Sprite>();
	/// <summary>
	/// Each level fills ItemsChosen from one list and then matches the chosen item by name in a
	/// paired list. The pairs are: Animals_4_Homes with AnimalsHomes (level 2), FruitUncutted with
	/// FruitParts (3), AnimalsFarmVoices with FarmVoices (4), AnimalsWoodsVoices with WoodsVoices
	/// (5), Animal_4_Tracks with AnimalTracks (6), AnimalsGrownUps with AnimalsGrown (7),
	/// AnimalsParentBabe with AnimalsBabe (8), and Animals_4_Food with AnimalsFood (9).
	/// </summary>
	public List <Sprite> Animals_4_Homes = new List<Sprite>();
	public List <Sprite> AnimalsHomes = new List <Sprite>();
	public List<Sprite> FruitUncutted=new List<Sprite>();
	public List<Sprite> FruitParts = new List<Sprite>();
	public List<Sprite> AnimalsFarmVoices = new List<Sprite>();
	public  List<AudioClip> FarmVoices = new List<AudioClip>();
	public List<Sprite> AnimalsWoodsVoices = new List<Sprite>();
	public List<AudioClip> WoodsVoices = new List<AudioClip>();
	public List<Sprite> Animal_4_Tracks = new List<Sprite>();
	public List<Sprite> AnimalTracks = new List<Sprite>();
	public List<Sprite> AnimalsGrown = new List<Sprite>();
	public List<Sprite> AnimalsGrownUps = new List<Sprite>();
	public List<Sprite> AnimalsParentBabe = new List<Sprite>();
	public List<Sprite> AnimalsBabe = new List<Sprite>();
	public List<Sprite> Animals_4_Food = new List<Sprite>();
	public List<Sprite> AnimalsFood = new List<Sprite>();
	/// <summary>
	/// Indexed by level minus one, so the selector needs at least nine dots.
	/// </summary>
	public List<DotScript> Dots = new List<DotScript>();
	public int answer;
	public List<int> Answers = new List <int>();



	public AudioSource VoiceSource;
	public AudioClip RightVoice;
	public Sprite Farm,Woods,RightPic;

	public int ScoreInt;
	public GameObject ItemsOnScreenPack;
	private Alignment PackegeAlign;
	public int CountAnswers;
	private int PrevItemPick;
	private int Rnd1,Rnd2,RndPrev;
	public float timerVoice;
	public bool VoicePlay;
	public string Rightname;
//--------------------------- кнопки и время 
	private string OldRightName= string.Empty;
	public ButtonController  BtnLeft;
	public  ButtonController  BtnRight;
	public ButtonController PauseBtn;
	private float AppleWigth;
	/// <summary>
	/// Level currently highlighted in the selector, kept within 1–9.
	/// </summary>
	public int index;
	/// <summary>
	/// Countdown in seconds. 0 means the selector is idle, and every button press sets it back to
	/// 1.
	/// </summary>
	public float timer;
//-----------------------------------

	public void PreloadNewSounds()
	{
		// Each loop loads the clip named after each sprite from "NewSounds" and logs any name for
		// which GetSoundByName still returns null.
		for(int i =0;i<AnimalsHomes.Count;i++)
		{
			string Name = AnimalsHomes[i].name;
			LanguageAudio.Instance.LoadSoundByName(Name,true,"NewSounds");
			if(LanguageAudio.Instance.GetSoundByName(Name,true)== null)
			{
				print("PreloadSoundsNEW Null name= "+Name);
			}
		}

		for(int i =0;i<FruitUncutted.Count;i++)
		{
			string Name = FruitUncutted[i].name;
			LanguageAudio.Instance.LoadSoundByName(Name,true,"NewSounds");
			if(LanguageAudio.Instance.GetSoundByName(Name,true)== null)
			{
				print("PreloadSoundsNEW Null name= "+Name);
			}
		}
		for(int i =0;i<AnimalsFarmVoices.Count;i++)
		{
			string Name = AnimalsFarmVoices[i].name;
			LanguageAudio.Instance.LoadSoundByName(Name,true,"NewSounds");
			if(LanguageAudio.Instance.GetSoundByName(Name,true)== null)
			{
				print("PreloadSoundsNEW Null name= "+Name);
			}
		}

		for(int i =0;i<AnimalsWoodsVoices.Count;i++)
		{
			string Name = AnimalsWoodsVoices[i].name;
			LanguageAudio.Instance.LoadSoundByName(Name,true,"NewSounds");
			if(LanguageAudio.Instance.GetSoundByName(Name,true)== null)
			{
				print("PreloadSoundsNEW Null name= "+Name);
			}
		}
		
		for(int i =0;i<AnimalTracks.Count;i++)
		{
			string Name = AnimalTracks[i].name;
			LanguageAudio.Instance.LoadSoundByName(Name,true,"NewSounds");
			if(LanguageAudio.Instance.GetSoundByName(Name,true)== null)
			{
				print("PreloadSoundsNEW Null name= "+Name);
			}
		}
	
		for(int i =0;i<AnimalsGrown.Count;i++)
		{
			string Name = AnimalsGrown[i].name;
			LanguageAudio.Instance.LoadSoundByName(Name,true,"NewSounds");
			if(LanguageAudio.Instance.GetSoundByName(Name,true)== null)
			{
				print("PreloadSoundsNEW Null name= "+Name);
			}
		}
		
		for(int i =0;i<AnimalsParentBabe.Count;i++)
		{
			string Name = AnimalsParentBabe[i].name;
			LanguageAudio.Instance.LoadSoundByName(Name,true,"NewSounds");
			if(LanguageAudio.Instance.GetSoundByName(Name,true)== null)
			{
				print("PreloadSoundsNEW Null name= "+Name);
			}
		}
		for(int i =0;i<AnimalsFood.Count;i++)
		{
			string Name = AnimalsFood[i].name;
			LanguageAudio.Instance.LoadSoundByName(Name,true,"NewSounds");
			if(LanguageAudio.Instance.GetSoundByName(Name,true)== null)
			{
				print("PreloadSoundsNEW Null name= "+Name);
			}
		}
	}


	public void Init()
	{
		PrevItemPick = 0;
		timerVoice = 2f;
		VoicePlay = false;
		
		// Each dot's Init stores its current scale as its default, so it must run before any
		// ShowDot or HideDot tween changes that scale.
		BtnLeft.Init();
		BtnRight.Init();
		CountAnswers =0; //итератор вопросов (подшел вопросу - инкремент)
		for(int i=0;i<Dots.Count;i++)
			Dots[i].Init();
	}

	public void Awake()
	{
		Instance = this;
	}
	
	public void SetLevelTask (int level)
	{
		ItemsChosen.Clear();
		// Only levels 1–9 add items; any other value shuffles an empty list.
		if(level==1)
			SetLevel1();
		if(level==2)
			SetLevel2();
		if(level==3)
			SetLevel3();
		if(level==4)
			SetLevel4();
		if(level==5)
			SetLevel5();
		if(level==6)
		SetLevel6 ();
		if(level==7)
			SetLevel7();
		if(level==8)
			SetLevel8();
		if(level==9)
			SetLevel9();

		GameLogic.Instance.ItemName = GameLogic.Instance.Shuffle(ItemsChosen);

	}

	public void ItemPick() {
		// The integer Random.Range excludes its upper bound, so Rnd lies between 0 and Count−1.
		int Rnd = Random.Range (0, GameLogic.Instance.ItemsOnTrain.Count);
		print ("Rnd=" + Rnd);
		Rightname = GameLogic.Instance.ItemsOnTrain[Rnd].GetComponent<SpriteRenderer>().sprite.name;
		// Keeps drawing until the name differs from the previous round's answer, so the same item
		// is not correct twice in a row.
		while(Rightname.Equals(OldRightName))
		{
			print("Checking True Name Same RND="+Rnd);
			Rnd = Random.Range (0, GameLogic.Instance.ItemsOnTrain.Count);
			Rightname = GameLogic.Instance.ItemsOnTrain[Rnd].GetComponent<SpriteRenderer>().sprite.name;
			print("Rnd "+Rnd);
		}
		print("Rightname "+Rightname);
		OldRightName = Rightname; //Запоминаем правельное имя

		// Level 1 uses the picked sprite itself. Levels 2, 3 and 6–9 use the paired sprite with
		// the same name. Levels 4 and 5 pick the clip with that name and show the Farm or Woods
		// picture.
		if(GameLogic.Instance.LevelGame==1)
		{
			 RightPic=GameLogic.Instance.ItemsOnTrain[Rnd].GetComponent<SpriteRenderer>().sprite;
		}

		if(GameLogic.Instance.LevelGame==2)
		{
			for(int i=0;i<AnimalsHomes.Count;i++)
			{
				// The loop has no break, so if several entries share the name the last one wins.
				// If none matches, RightPic keeps its previous value.
				if(AnimalsHomes[i].name == Rightname)
				{
					print("Found "+i+" element. Name = "+AnimalsHomes[i].name);
					 RightPic = AnimalsHomes[i];
				}
			}
		}
		if(GameLogic.Instance.LevelGame==3)
		{
			for(int i=0;i<FruitParts.Count;i++)
			{
				if(FruitParts[i].name == Rightname)
				{
				
					print("Found "+i+" element. Name = "+FruitParts[i].name);
					RightPic = FruitParts[i];
				}
			}
		}
		if(GameLogic.Instance.LevelGame==4)
		{
			for(int i=0;i<FarmVoices.Count;i++)
			{
				if(FarmVoices[i].name == Rightname)
				{
					print("Found voice"+i+" element. Name = "+FarmVoices[i].name);
					RightVoice = FarmVoices[i];
					// The first play comes 2 s later, when Process counts timerVoice down to zero.
					timerVoice =2f;
					Instance.VoicePlay = true;
				}
			}
			RightPic = Farm;
		}
		if(GameLogic.Instance.LevelGame==5)
		{
			for(int i=0;i<WoodsVoices.Count;i++)
			{
				if(WoodsVoices[i].name == Rightname)
				{
					print("Found voice"+i+" element. Name = "+WoodsVoices[i].name);
					RightVoice = WoodsVoices[i];
					timerVoice =2f;
					Instance.VoicePlay = true;
				}
			}
			RightPic = Woods;
		}
		if(GameLogic.Instance.LevelGame==6)
		{
			for(int i=0;i<AnimalTracks.Count;i++)
			{
				if(AnimalTracks[i].name == Rightname)
				{
					print("Found "+i+" element. Name = "+AnimalTracks[i].name);
					RightPic = AnimalTracks[i];
				}
			}
		}
		if(GameLogic.Instance.LevelGame==7)
		{
			for(int i=0;i<AnimalsGrown.Count;i++)
			{
				if(AnimalsGrown[i].name == Rightname)
				{
					print("Found "+i+" element. Name = "+AnimalsGrown[i].name);
					RightPic = AnimalsGrown[i];
				}
			}
		}
		if(GameLogic.Instance.LevelGame==8)
		{
			for(int i=0;i<AnimalsBabe.Count;i++)
			{
				if(AnimalsBabe[i].name == Rightname)
				{
					print("Found "+i+" element. Name = "+AnimalsBabe[i].name);
					RightPic = AnimalsBabe[i];
				}
			}
		}

		if(GameLogic.Instance.LevelGame==9)
		{
			for(int i=0;i<AnimalsFood.Count;i++)
			{
				if(AnimalsFood[i].name == Rightname)
				{
					print("Found "+i+" element. Name = "+AnimalsFood[i].name);
					RightPic = AnimalsFood[i];
				}
			}
		}

		// Publishes the answer name and picture to GameLogic.
		GameLogic.Instance.RandomName = Rightname;
		GameLogic.Instance.RightPic = RightPic;
		print("Item Pick Я ОБИРАЮ: "+ Rightname+ " RightPicture= "+RightPic.name); 
	}


	private void PlayVoice()
	{
		// Schedules the next replay after the clip length plus 2 s. For example, a 3 s clip
		// repeats every 5 s while VoicePlay stays true.
		timerVoice = RightVoice.length +2f;
		AudioController.PlayStream(VoiceSource,RightVoice,false);
	}


	private void CenterPack()
	{
		PackegeAlign = ItemsOnScreenPack.GetComponent<Alignment>();
		// yOffset is set before SetAlignment so the new offset is used in that pass.
		PackegeAlign.yOffset = 1.6f;
		PackegeAlign.SetAlignment();
		print("CenterPack()");
	}

	private void SetLevel1()
	{
		// Adds the sprites of the first group whose type matches the random type; the break skips
		// any later groups. If no group matches, ItemsChosen stays empty.
		GameLogic.ItemType type = GameManager.GetRandomEnum<GameLogic.ItemType>(); //получили рандомный тип 
		
		for(int i=0;i<GameLogic.Instance.sprites.Length;i++)
		{
			if(GameLogic.Instance.sprites[i].type == type)
			{
				for(int j=0;j<GameLogic.Instance.sprites[i].sprites.Length;j++)
				{
					ItemsChosen.Add(GameLogic.Instance.sprites[i].sprites[j]);
				}
				break;
			}
		}
	}
	
	private void SetLevel2(){
		for(int i=0;i<Animals_4_Homes.Count;i++){
			ItemsChosen.Add(Animals_4_Homes[i]);
		}
	}

	private void SetLevel3(){
		for(int i=0;i<FruitUncutted.Count;i++){
			ItemsChosen.Add(FruitUncutted[i]);
		}
	}
	private void SetLevel4(){
		for(int i=0;i<AnimalsFarmVoices.Count;i++){
			ItemsChosen.Add(AnimalsFarmVoices[i]);
		}
	}
	private void SetLevel5(){
		for(int i=0;i<AnimalsWoodsVoices.Count;i++){
			ItemsChosen.Add(AnimalsWoodsVoices[i]);
		}
	}
	private void SetLevel6(){
		for(int i=0;i<Animal_4_Tracks.Count;i++){
			ItemsChosen.Add(Animal_4_Tracks[i]);
		}
	}
	private void SetLevel7(){
		for(int i=0;i<AnimalsGrownUps.Count;i++){
			ItemsChosen.Add(AnimalsGrownUps[i]);
		}
	}
	private void SetLevel8(){
		for(int i=0;i<AnimalsParentBabe.Count;i++){
			ItemsChosen.Add(AnimalsParentBabe[i]);
		}
	}
	private void SetLevel9(){
		for(int i=0;i<Animals_4_Food.Count;i++){
			ItemsChosen.Add(Animals_4_Food[i]);
		}
	}

	public void ButtonRight()
	{ 
		// The first press only highlights the current level and starts the timer. Each later press
		// moves one step; for example, index 9 becomes 10 and wraps to 1.
		if(timer==0)
		{
			index = GameLogic.Instance.LevelGame;
			print("Button Right index="+index+" Showing LevelStage");
			Dots[index-1].ShowDot();
			timer = 1;
			return;
		}
		if(timer!=0)
		{
			Dots[index-1].HideDot();
			index++;
			if(index>=10)
			{
				index =1;
			}
			Dots[index-1].ShowDot();
			timer = 1;
		}
		print("Butn RIGHT after index ="+index);
	}
	
	public void ButtonLeft()
	{
		print("Butn LEFT index ="+index);
		if(timer==0)
		{
			index = GameLogic.Instance.LevelGame;
			print("Button Right index="+index+" Showing LevelStage");
			Dots[index-1].ShowDot();
			timer = 1;
			return;
		}
		if(timer!=0)
		{
			Dots[index-1].HideDot();
			index--;
			// Stepping left from 1 gives 0, which wraps to 9.
			if(index<1)
			{
				index =9;
			}
			Dots[index-1].ShowDot();
			timer = 1;
		}
	}

	public void Release()
	{
		// Restores every dot to the scale captured in its Init.
		for(int i=0;i<Dots.Count;i++)
		{
			Dots[i].SetDefScale();
		}

	}
	
	public void Process () {


		// таймер и работа кнопок влево вправо
		if(GameLogic.Instance.PauseMode== false && GameLogic.Instance.PausePressed == false){ 
			// Each button press resets the timer to 1, so the level launches only after a full
			// second without a press.
			if(timer!=0)  //таймер на проверку долгогно срабатывания +отработка нажим на кнопки до запуска уровня
			{
				timer-=Time.deltaTime;
				if(timer<=0)
				{	
					for(int i=0;i<Dots.Count;i++)
					{	Dots[i].HideDot();}

					timer =0;
					// The highlighted index becomes the level, and the scene moves to Playground.
					GameLogic.Instance.LevelGame = index;
					GameManager.Instance.LayoutTransition(GameManager.Scenes.Playground,false);
				}
			}
			// Voice clues replay only in levels 4 and 5.
			if(GameLogic.Instance.LevelGame == 4 || GameLogic.Instance.LevelGame == 5)
			{
				if(VoicePlay == true)
				{
					timerVoice-=Time.deltaTime;
					if(timerVoice <=0)
					{
						PlayVoice();
					}
				}
			}

			for(int i=0;i<Dots.Count;i++)
			{Dots[i].Process();
			}

		}



	}

}

/// <summary>
/// A selector dot animated with DOTween. ShowDot draws it on top (sorting order 1) and grows it to
/// 0.7 over 0.3 s; HideDot sets order 0 and shrinks it to 0.1 over 0.6 s.
/// </summary>
public class DotScript:InputBase
{
	private Vector3 DefScale;
	public int Level;

	public void Init()
	{
		// Records the current scale as the default that SetDefScale restores.
		DefScale = gameObject.transform.localScale;
	}
		public void SetDefScale()
		{
			gameObject.transform.localScale = DefScale;
		}
	
	public override bool OnTouchDown (Vector2 point)
	{
		return false;
	}
	
	public void ShowDot(){
		gameObject.GetComponent<SpriteRenderer>().sortingOrder=1;
		gameObject
			.transform
				.DOScale(new Vector3(0.7f,0.7f,0.7f),0.3f)
				.SetEase(Ease.InElastic)
					.OnComplete( () => {
					});
	}
	
	public void HideDot(){
		gameObject.GetComponent<SpriteRenderer>().sortingOrder=0;
		gameObject
			.transform
				.DOScale(new Vector3(0.1f,0.1f,0.1f),0.6f)
				.SetEase(Ease.InSine)
					.OnComplete( () => {
					});
	}
	
	public void Process () {
		
	}
}
