/*
 * Runs one round of a picture-matching game on two trains, with floating balloons, clouds and
 * spoken prompts, through a single instance reachable as GameLogic.Instance. Init resets the
 * interface, audio, apples, trap and a pool of balloons, then speaks the level task; Release takes
 * the round's objects down again. Process advances timers by Time.deltaTime on each call: it moves
 * balloons and clouds, retries queued voices, repeats the spoken name after a quiet spell and,
 * when Smooth is set, fades the train items out and calls SmoothMove. SmoothMove either lays out a
 * new row of items with a hint or, once IsGameOver holds, shows the win screen. Pause slides a
 * table in or out and pauses or resumes tweens, audio streams, particles and train animators
 * together, using PausePressed, which also stops Process.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public class GameLogic : MonoBehaviour
{
    /// <summary>
    /// Default speed for MoveCloud; it is multiplied by Time.deltaTime, so it is in world units per
    /// second.
    /// </summary>
    private const float CloudSpeed = 0.5f;

     /// <summary>
     /// Each member carries an explicit number that is not its place in the list, so casts to or
     /// from int use these numbers; Hebrew = 17 comes after Hindi = 50.
     /// </summary>
     public enum Language
    {
        Arabic = 1,
        Chinese = 6,
        Czech = 7,
        Danish = 8,
        Dutch = 9,
        English = 10,
        Finnish = 13,
        French = 14,
        German = 15,
        Greek = 16,
        Italian = 21,
        Japanese = 22,
        Norwegian = 26,
        Polish = 27,
        Portuguese = 28,
        Romanian = 29,
        Russian = 30,
        Spanish = 34,
        Swedish = 35,
        Turkish = 37,
        Hindi = 50,
        Hebrew = 17,
        Indonesian = 20,
        Korean = 23,
        Thai = 36,
        Ukrainian = 38,
    }

    /// <summary>
    /// PreloadSounds uses a member's name as a folder name, so ItemType.Fruits loads from "Fruits";
    /// renaming a member changes the folder searched.
    /// </summary>
    public enum ItemType
    {
        Clothing = 0,
        Vegetables = 1,
        Music = 2,
        Fruits = 3,
        Transport = 4,
        Animals = 5,
    }

    /// <summary>
    /// One inspector-edited group of item sprites; every sprite name becomes a sound name, and
    /// multilanguage is passed to both the load and the lookup of that sound.
    /// </summary>
    [Serializable]
    public struct Sprites
    {
        public ItemType type;
        public bool multilanguage;
        public Sprite[] sprites;
    }

    #region Singleton
    /// <summary>
    /// Set in Awake; with more than one GameLogic the last to wake is used.
    /// </summary>
    public static GameLogic Instance;
    #endregion

    #region Link
    public Sprite RightPic;

    public GameObject GuiObj;
    public GameObject ItemPrefab;
    public GameObject FadeMask;
    public GameObject FadeMaskPause;
    public GameObject Finger;
    public GameObject RightObject;
    public GameObject PointerFinger;
    public GameObject Hint;
    public GameObject Nimf;
    public GameObject Winner;
    public GameObject ButtonScore;
    public GameObject BufferScore;
    public GameObject Scene;
    public GameObject ButtonSpeak;
    public GameObject SettingsTable;
    public GameObject FinalScreen;
    public Animator FinalScreenAnim;
    public ItemRef RightItem;
    public SpriteRenderer RightPictureSR;

    public TextMesh ScoreText;
    

    public Animator AnimFinger;
    public Animator AnimHintPointer;
    public Animator ScoreAnim;
    public Animator WinnerAnim;
    public string[] Phrases;
    /// <summary>
    /// Names of the spoken level tasks; PlayLevelTask reads Tascks[level - 1], so it needs at least
    /// as many entries as the highest LevelGame passed to it.
    /// </summary>
    public string[] Tascks;
    #endregion

    #region
    /// <summary>
    /// Name of the wanted item: CheckOnSame compares against it and PlayRightname speaks the clip
    /// with this name.
    /// </summary>
    public string RandomName;
    public bool PauseMode;
    /// <summary>
    /// Set while the game is paused through Pause; Process does nothing while it is true, and
    /// ShowAnimation only touches animators tagged "Players" while it is true.
    /// </summary>
    public bool PausePressed;
    /// <summary>
    /// Request flag read by Process, which starts the item change once and clears it at once.
    /// </summary>
    public bool Smooth;
    public bool Animating;
    public bool IsSettingsOnScreen;

    public Sprite Wave;
    public float WaveSpeed;
    /// <summary>
    /// Seconds without a shot; Process repeats the name when it reaches 13, and PlayRightname
    /// resets it whenever the name is actually played.
    /// </summary>
    public float timer;
    /// <summary>
    /// Seconds the Stars effect has been playing; Process stops the effect at 3.
    /// </summary>
    private float timerStars;
    #endregion
    

    #region Integer variables
    /// <summary>
    /// Selects the row size in Init (1 gives 3 items, 2 gives 5) and the winning hit count in
    /// IsGameOver.
    /// </summary>
    public int Level;
    /// <summary>
    /// Hit count shown in ScoreText; IsGameOver compares it with 3 on level 1 and 5 on level 2, and
    /// Release sets it back to 0.
    /// </summary>
    public int PopavRaz;
    public int wrong;
    public int right;
    #endregion

    #region Audio
    public AudioClip Popav;
    public AudioClip WinSound;
    public AudioClip WrongSound;
    public AudioClip Menusound;
    public AudioClip TrainSound;
    public AudioClip MainTheme;
    public AudioClip PlayersSong;
    public AudioSource PlayersSongSource;
    public AudioSource MainCameraSource;
    public AudioSource GameSceneSource;
    public AudioSource GameSoundsSource;
    public AudioSource GameTascksSource;
    #endregion

    public GameObject Trap;
    public ParticleSystem WinnStars;
    public ParticleSystem Stars;
    public ButtonController MusicBtn;
    public GameObject PauseTable;

    public ParticleSystem[] PoofParticles;

    public bool ButtonActiv = true;
    public bool FingerEnabled = true;
    public bool ShootingEnable = true;

    public Text poppedCountLabel;

    #region List
    /// <summary>
    /// Cleared by ShowItemsOnTrain, which then reads ItemName[i] for each column, so after
    /// SetLevelTask it must hold at least ImageLineSize sprites.
    /// </summary>
    public List<Sprite> ItemName = new List<Sprite>();
    /// <summary>
    /// Sprite of each item placed on the first train in the current row.
    /// </summary>
    public List<Sprite> PicturesInLine = new List<Sprite>();
    public List<GameObject> ItemsOnScreen = new List<GameObject>();
    List<GameObject> CloudMass = new List<GameObject>();
    public List<Sprite> Vagons = new List<Sprite>();
    /// <summary>
    /// Two clones per column, one on each train, in column order.
    /// </summary>
    public List<GameObject> ItemsOnTrain = new List<GameObject>();
    public List<GameObject> Clouds = new List<GameObject>();
    #endregion


    public bool IsMoving;
    /// <summary>
    /// Clip names that PlayGoodWord picks from at random.
    /// </summary>
    public string[] GoodWords = new string[]
    { "Wonderfull", "GreatJob", "Awesome", "YoureVerySmart"};

    public float NormalScale = 1.5f;
    /// <summary>
    /// Level number for the task voice and the trap: Tascks[LevelGame - 1] is spoken, 6 shows the
    /// trap, and 4 and 5 get no timed reminder.
    /// </summary>
    public int LevelGame = 1;
    /// <summary>
    /// Items per train; each train needs cars up to index ImageLineSize, because index 0 is the car
    /// whose "Smoke" child Pause handles and items start on car 1.
    /// </summary>
    public int ImageLineSize = 3;

    public List<Apple> apples = new List<Apple>();

    /// <summary>
    /// Cursor into InactiveBalloons kept between pops, so respawns rotate through the free pool
    /// slots.
    /// </summary>
    int iterator;
    /// <summary>
    /// Pool indexes of balloons that are not active in the hierarchy, rebuilt on each pop.
    /// </summary>
    List<int> InactiveBalloons =  new List<int>();
    /// <summary>
    /// Index into howMuchToSpawn; it is not assigned in this class, so it stays 0 and
    /// howMuchToSpawn[0] is used.
    /// </summary>
    int spawnIndex;
    /// <summary>
    /// Balloons created on the first Init; ShowWinScreen spawns slots 0 to 14, so it has to stay at
    /// least 15.
    /// </summary>
    private int poolSize = 20;
    int poppedCount;

    /// <summary>
    /// Upper bound for balloons spawned per pop: integer Random.Range excludes the maximum, so 3
    /// gives 1 or 2 balloons, and 1 gives exactly 1.
    /// </summary>
    public int[] howMuchToSpawn;
    public int[] poppedBalloons;
    /// <summary>
    /// Null until the first Init, which fills it; later Init calls reuse the same balloons.
    /// </summary>
    List<Transform> BalloonsPool;
    /// <summary>
    /// Balloons that MoveBalloons shakes in place; they are separate from the pool.
    /// </summary>
    public Transform[] Balloons;
    public GameObject[] Lamps;
    public GameObject[] BalloonPrefabs;
    public AudioClip[] levelUpSounds;

    /// <summary>
    /// move is true while no shake round is running, so Process starts a new round only after the
    /// last one ends.
    /// </summary>
    bool exitShown, move, illuminate, manualMode;
    public Sprites[] sprites;
    public ItemType currtype;

    bool SliderShown = true;
	/// <summary>
	/// Archer enabled state saved when pausing and given back on resume.
	/// </summary>
	public bool parm=true;

    /// <summary>
    /// True while the pause table is sliding, so a press during the slide is ignored.
    /// </summary>
    bool AnimatingPause;
    /// <summary>
    /// Voice clip taken off GameLevels' VoiceSource at pause time.
    /// </summary>
    private AudioClip PlayingVoice;
    /// <summary>
    /// Set when the name could not be spoken yet; Process calls PlayRightname each pass until it
    /// plays.
    /// </summary>
    private bool NeedToPlay;
    /// <summary>
    /// Set when a praise word had to wait; Process retries PlayGoodWord each pass.
    /// </summary>
    private bool NeedToPlayGood;

    private void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Reuses a poof effect from PoofParticles: it starts at a random index and steps forward until
    /// it finds one that is not playing. If it checks all of them, for example three that are all
    /// playing, k counts 0 to 3 and the one it ends on is stopped and restarted at pos.
    /// </summary>
    private void PoofEffect(Vector3 pos)
    {
        int index = UnityEngine.Random.Range(0, PoofParticles.Length - 1);
        int k = 0;
        while (PoofParticles[index].isPlaying)
        {
            if (k < PoofParticles.Length)
            {
                index = (index + 1) % PoofParticles.Length;
                k++;
            }
            else
            {
                PoofParticles[index].Stop();
                break;
            }
        }
        PoofParticles[index].transform.position = pos;
        PoofParticles[index].Play();
    }


    /// <summary>
    /// The collider goes off first, so the balloon can't be hit again during its 0.11 second shake
    /// and shrink. poppedCount rises at once, while hiding, the poof effect (skipped when destroyer
    /// is true) and the respawns wait for the tween to finish.
    /// </summary>
    public void PopBalloon(Transform balloon, bool destroyer= false)

    {
        balloon.collider2D.enabled = false;

        balloon.particleEmitter.DOPlay();

        Sequence popSeq = DOTween.Sequence();
        popSeq.Append(balloon.DOShakeScale(0.1f, 1, 10, 50));
        popSeq.Append(balloon.DOScale(Vector3.zero, 0.01f));
        popSeq.OnComplete(() =>
            {
                if (!destroyer)
                {
                    PoofEffect(balloon.position);
                }

                balloon.gameObject.SetActive(false);

                // When the popped balloon is from the pool it was just deactivated, so the list
                // holds at least it; the modulo brings the kept cursor back into range of the
                // shorter or longer list.
                GetInactiveBalloons(ref InactiveBalloons);
                iterator %= InactiveBalloons.Count;
                int number = UnityEngine.Random.Range(1, howMuchToSpawn[spawnIndex]);
                for (int i = 0; i < number; i++)
                {
                    SpawnBalloon(InactiveBalloons[iterator]);
                    // Advance and wrap so each new balloon takes the next free slot.
                    iterator = (iterator + 1) % InactiveBalloons.Count;
                }
            }
        );

  

          poppedCount++;

      }

    /// <summary>
    /// Clears result and adds the pool index of each balloon that is not active in the hierarchy; a
    /// balloon whose parent is inactive counts as free too.
    /// </summary>
    void GetInactiveBalloons(ref List<int> result)
    {
        result.Clear();
        for (int i = 0; i < BalloonsPool.Count; i++)
        {
            if (!BalloonsPool[i].gameObject.activeInHierarchy)
            {
                result.Add(i);
            }
        }
    }

    /// <summary>
    /// Places a pool balloon below the screen and wakes it. y starts at -10 and has
    /// Random.Range(-1, 2) subtracted, so it lands between -12 and -9; x is random between the
    /// screen edges. Rotation is reset at once by a zero-length tween, scale goes back to 1 because
    /// a pop shrinks it to 0, and drag 8 plus -3.5 to 2 gives 4.5 to 10, so balloons move at
    /// different speeds.
    /// </summary>
    void SpawnBalloon(int index)
    {
        Vector3 downPos = Vector3.down * 10;
        downPos.x = UnityEngine.Random.Range(GetScreen.left, GetScreen.right);
        downPos.y -= UnityEngine.Random.Range(-1f, 2f);
     
        BalloonsPool[index].DORotate(Vector3.zero, 0f);
        BalloonsPool[index].position = downPos;
        BalloonsPool[index].collider2D.enabled = true;
        BalloonsPool[index].gameObject.SetActive(true);
        BalloonsPool[index].localScale = Vector3.one;
        BalloonsPool[index].rigidbody2D.drag = 8f + UnityEngine.Random.Range(-3.5f, 2f);
    }

    /// <summary>
    /// Clears move and starts a 5 second shake on each of Balloons; the first shake to finish sets
    /// move again, and Process then starts the next round.
    /// </summary>
    public void MoveBalloons()
	{
        move = false;
        

        foreach (var balloon in Balloons)
        {

            balloon.DOShakePosition(5.0f, 0.5f, -1, 100, false).SetEase(Ease.InOutSine).OnComplete(() => {

                move = true;

            });



        }
    }

    /// <summary>
    /// Instantiates obj unrotated at pos, or at the prefab's own position when defaultPos is false,
    /// and parents it to Winner. Because of that parent, these objects count as inactive in the
    /// hierarchy whenever Winner is inactive.
    /// </summary>
    GameObject CreateGameObject(GameObject obj, bool defaultPos = true,
      Vector3 pos = default(Vector3))
    {
        

        if (!defaultPos)
        {
            pos = obj.transform.position;
        }

        GameObject created =
          Instantiate(obj, pos, Quaternion.identity) as GameObject;
        created.transform.SetParent(Winner.transform);

        return created;
    }

    /// <summary>
    /// Resets the round and starts it. Languages and LanguageAudio are initialised before the three
    /// preload calls, which all load through LanguageAudio.Instance; the level task is spoken only
    /// after the balloons are reset.
    /// </summary>
    public void Init()
    {
    	// Levels other than 1 and 2 keep the current ImageLineSize.
    	if (Level == 1 )
        {
            print ("ImageLineSize =3");
    		ImageLineSize = 3;
        }
        if (Level == 2)
        {
            print("ImageLineSize =5");
            ImageLineSize = 5;
        }

        IsMoving = false;
        
    	IsSettingsOnScreen = false;
        MusicBtn.Init();

        GuiObj.SetActive (true);
        ShowExtraButtons(true);
        EnableFadePause(false);
        ShootingEnable = true;
        FingerEnabled = true;
        Languages.Instance.Init();
        
        LanguageAudio.Instance.Init();

        PreloadSounds();
        PreloadSoundsTascks();
        PreloadSoundsPhrases();

        GameLevels.Instance.PreloadNewSounds();

        Stars.Stop();
        
        BufferScore.GetComponent<Alignment>().SetAlignment();
        wrong = 2;

        PauseMode = false;

        PauseMusic(false);
        ShowAnimation(true);

        ScoreAnim.enabled = true;
        Smooth = false;

        SettingsTable.transform.position = new Vector3(0, 6.72f, 3.44f);
        IsSettingsOnScreen = false;
        
        // Puts the pointer under Hint so it moves with the hint picture.
        PointerFinger.transform.parent = Hint.transform;

        foreach (Apple apple in apples)
        {
            apple.Init();
        }


        // The trap is shown only on LevelGame 6 and hidden otherwise.
        if (LevelGame == 6)
            {
            Trap.SetActive(true);
            }

        else
          {
            Trap.SetActive(false);
          }
        

        Renderer renderer;
        // Moves the poof effects to the "WinerScreen" sorting layer at order 1, the same as
        // WinnStars in ShowWinScreen, so they draw on the win screen.
        foreach (ParticleSystem poof in PoofParticles)
        {
            renderer = poof.GetComponent<Renderer>();
          
            renderer.sortingLayerName="WinerScreen";
            renderer.sortingOrder=1;
        }

       // The pool is built only once, each slot from a random prefab; later calls just move every
       // balloon to y = -8 and deactivate it.
       if (BalloonsPool == null) {

            BalloonsPool = new List<Transform>();


            for (int i = 0; i < poolSize; i++)
            {
                BalloonsPool.Add(
                    CreateGameObject(BalloonPrefabs[UnityEngine.Random.Range(0, BalloonPrefabs.Length)], true, Vector3.down * 8).transform
                );


                BalloonsPool[BalloonsPool.Count - 1].gameObject.SetActive(false);
            }
        }
        else
        {
            for (int i = 0; i < BalloonsPool.Count; i++)
            {

                BalloonsPool[i].position = Vector3.down * 8;


                BalloonsPool[i].gameObject.SetActive(false);
            }
        }

        // Lets the next Process call start a balloon shake round.
        move = true;
        PlayLevelTask(LevelGame);

        

        AudioController.PlayMusic(MainCameraSource, MainTheme,true);
        AudioController.PlayStream(GameSceneSource, TrainSound, true);

    }

    /// <summary>
    /// Stops any task voice and plays the clip named Tascks[level - 1], so level 1 plays Tascks[0];
    /// a level of 0 or beyond the array throws IndexOutOfRangeException. A missing clip is only
    /// logged.
    /// </summary>
    public void PlayLevelTask(int level)
    {
        AudioController.StopStream(GameTascksSource);
        if (LanguageAudio.Instance.GetSoundByName(Tascks[level - 1]) != null)
        {
           

            AudioClip task = LanguageAudio.Instance.GetSoundByName(Tascks[level - 1]);
            AudioController.PlayStream(GameTascksSource, task, false);

           
        }
        else
        {
            print("Tasck=NULL");
        }
    }

    /// <summary>
    /// With resume false this pauses, with resume true it resumes. While the 0.5 second slide is
    /// running, AnimatingPause makes further presses do nothing.
    /// </summary>
    public void Pause(bool resume)
    {
        print("PARAMETER ARCHER =" +parm);

        if (resume == false)
        {
            if (!AnimatingPause)
            {
                // The Archer's state is saved before it is disabled below, so resume gives back
                // whatever it was.
                parm = Archer.Instance.Archerer.enabled;

                AnimatingPause = true;

                // Tweens are paused globally only when the slide ends; pausing at once would
                // freeze the slide itself.
                PauseTable.transform.DOLocalMoveX(-9.2f, 0.5f).OnComplete(() =>
                {
                    DG.Tweening.DOTween.Pause();
                    AnimatingPause = false;
                });

                print("pausssssssssseeeeeeeeeeee " + parm);

                print("GameTascksSource========" + Instance.GameTascksSource.isPlaying);

                Archer.Instance.Archerer.enabled = false;
                Archer.Instance.pauseBtn = true;
                

                ShowExtraButtons(false);

                ScoreAnim.enabled = false;

                Stars.Pause();

                EnableFadePause(true);
            

            print("GameTascksSource========" + Instance.GameTascksSource.isPlaying);

            GameSoundsSource.clip = null;
                // Its tweens pause here at once; on resume DOPlay starts them again, since a
                // second toggle after the global Play would pause them once more.
                print(Instance.GameTascksSource.DOTogglePause());
                // A clip is remembered only when one is set, so a null does not replace one saved
                // earlier.
                if (GameLevels.Instance.VoiceSource.clip != null)
                {
                    PlayingVoice = GameLevels.Instance.VoiceSource.clip;
                }

                GameLevels.Instance.VoiceSource.clip = null;

                AudioController.PauseStreams(true);
               

                // Car 0 of each train carries the smoke effect, which has to be paused on its own.
                Train.Instance.TrainMass1[0].transform.FindChild("Smoke").GetComponent<ParticleSystem>().Pause();
                Train.Instance.TrainMass2[0].transform.FindChild("Smoke").GetComponent<ParticleSystem>().Pause();

                // PausePressed is set before PauseAll so that ShowAnimation also stops the
                // animators tagged "Players".
                PausePressed = true;
                PauseAll(true);
            }
        }
        else
        {
            if (!AnimatingPause)
            {
                // Resumes every tween the pause stopped, before the table slides back.
                DG.Tweening.DOTween.Play();
                AnimatingPause = true;

                PauseTable.transform.DOLocalMoveX(0f, 0.5f).OnComplete(() =>
                {
                    Archer.Instance.Archerer.enabled = parm;

                    ShowExtraButtons(true);

                    // PauseAll runs while PausePressed is still true, so ShowAnimation restarts
                    // the "Players" animators too; swapping these two lines would leave them
                    // stopped.
                    PauseAll(false);
                    PausePressed = false;

                    print(Instance.GameTascksSource.DOPlay());

                    Stars.Play();

                    Train.Instance.TrainMass1[0].transform.FindChild("Smoke").GetComponent<ParticleSystem>().Play();
                    Train.Instance.TrainMass2[0].transform.FindChild("Smoke").GetComponent<ParticleSystem>().Play();
                    AudioController.PauseStreams(false);
					Archer.Instance.pauseBtn=false;

                    ScoreAnim.enabled = true;
                   
                     
                    EnableFadePause(false);

                    AnimatingPause = false;

                });

            }
        }

      
    }

    /// <summary>
    /// Takes the round down: hint, fades, win screen, stars, trap, rating dialog, score and pause
    /// state are reset. Screen items are destroyed after 0.1 seconds and train items at once;
    /// hiding Winner also hides every pooled balloon, since they are its children.
    /// </summary>
    public void Release()
    {
        HideHint();

		EnableFadePause(false);
		

        Winner.SetActive(false);

        WinnerAnim .enabled = false ;
		WinnStars.Stop ();

        Stars.Stop();

        Trap.SetActive(false);

        GameLevels.Instance.timer = 0;

        

        RateMeDialog.Instance.dialog.SetActive(false);

        PopavRaz = 0;

        PauseTable.transform.localPosition = Vector3.zero;

        ScoreText.text = PopavRaz.ToString();

        PauseMode = false;

        PicturesInLine.Clear();


        PausePressed = false;


        GameLevels.Instance.VoicePlay = false;



        foreach (GameObject c in ItemsOnScreen)
            {
            Destroy(c,0.1f);
            } 

        ItemsOnScreen.Clear();

        foreach (GameObject c in ItemsOnTrain)
        {
            Destroy(c);
        }

        ItemsOnTrain.Clear();

        Archer.Instance.Release();




    }

    #region move clouds
    /// <summary>
    /// Moves a cloud along x by speed times the frame time and wraps it. At speed 0.5 and 60 frames
    /// per second it moves about 0.008 units a frame; past right + 4 it jumps to left - 2, and a
    /// negative speed wraps past left - 4 to right + 2, so a wrapped cloud starts 2 units off
    /// screen.
    /// </summary>
    public void MoveCloud(GameObject thisCloud, float speed = CloudSpeed)
    {
        Vector3 thisCloudPosition = thisCloud.transform.position;
        thisCloudPosition.x += speed * Time.deltaTime;

        if (thisCloudPosition.x >= GetScreen.right + 4f)
        {
            thisCloudPosition.x = GetScreen.left - 2f;
        }

        if (thisCloudPosition.x <= GetScreen.left - 4f)
        {
            thisCloudPosition.x = GetScreen.right + 2f;
        }

        thisCloud.transform.position = thisCloudPosition;

    }
    #endregion



    /// <summary>
    /// Loads each phrase clip from the "FRAZES" folder as multilanguage and logs any name that
    /// still has no clip.
    /// </summary>
    public void PreloadSoundsPhrases()
    {
        string folder = "FRAZES";
        for (int i = 0; i < Phrases.Length; i++)
        {
            string name = Phrases[i];
            LanguageAudio.Instance.LoadSoundByName(name, true, folder);
            if (LanguageAudio.Instance.GetSoundByName(name) == null)
            {
                print("PreloadSoundsPhrases Null name= " + name);
            }

        }
    }

    /// <summary>
    /// Same as the phrase preload, for the task clips in the "Tascks" folder.
    /// </summary>
    public void PreloadSoundsTascks()
    {
        string folder = "Tascks";
        for (int i = 0; i < Tascks.Length; i++)
        {
            string name = Tascks[i];
            LanguageAudio.Instance.LoadSoundByName(name, true, folder);
            if (LanguageAudio.Instance.GetSoundByName(name) == null)
            {
                print("PreloadSoundsTascks Null name= " + name);
            }

        }
    }

    /// <summary>
    /// For each sprite group the folder is the item type's name, and each clip is keyed by the
    /// sprite's asset name; the lookup passes the same multilanguage flag as the load.
    /// </summary>
    public void PreloadSounds()
    {
        for (int i = 0; i < sprites.Length; i++)
        {
            Sprites s = sprites[i];
            string folder = s.type.ToString();
            for (int j = 0; j < s.sprites.Length; j++)
            {
                string name = s.sprites[j].name;
                LanguageAudio.Instance.LoadSoundByName(name, s.multilanguage, folder);
                if (LanguageAudio.Instance.GetSoundByName(name, s.multilanguage) == null)
                {
                    print("PreloadSounds Null name= " + name);
                }
            }
        }
    }

    /// <summary>
    /// pause true freezes the right object's transition, if there is one, and the train animators;
    /// false resumes them.
    /// </summary>
    public void PauseAll(bool pause)
    {
        if (RightObject != null)
        {
            GEffects.PauseTransition(RightObject, pause);
        }

        ShowAnimation(!pause);
    }

    public void PauseMusic(bool pause)
    {
        AudioController.PauseMusics(pause);
        AudioController.PauseStreams(pause);
    }

    /// <summary>
    /// Dims the screen with the pause mask to alpha 0.4 in 0.3 seconds, hides the GUI, asks for a
    /// rating and freezes the train. Pool slots 0 to 14 are spawned before Winner is switched on;
    /// as its children they appear with it. WinnerAnim starts only when GEffects.ShowItem reports
    /// that Winner is shown.
    /// </summary>
    public void ShowWinScreen()
    {
        FadeMaskPause.SetActive(true);
        FadeMaskPause.GetComponent<SpriteRenderer>().DOFade(0.4f, 0.3f);

        WinnStars.Play();

        GuiObj.SetActive(false);
       

        RateMeDialog.Instance.AskRate();

       

      
        PauseAll(true);

        for (int i = 0; i < 15; i++)
        {
              SpawnBalloon(i);
        }


        ShowExtraButtons(true);
        ShowAnimation(false);
        ScoreAnim.enabled = true;

        Winner.SetActive(true);
        WinnStars.renderer.sortingLayerName="WinerScreen";
		WinnStars.renderer.sortingOrder=1;


        GEffects.ShowItem(Winner, 0.3f, () =>
            {
                WinnerAnim.enabled = true;
            },true);
    }



    /// <summary>
    /// Moves to the next row, or ends the round. PauseMode is cleared only if the player has not
    /// paused; at game over the win sound and screen are shown and PauseMode stays true.
    /// </summary>
    public void SmoothMove()
    {
        if (!IsGameOver())
        {
            PicturesInLine.Clear();
            if (!PausePressed)
                PauseMode = false;
            ShowItemsOnTrain();
            ShowHint(RightPic);
        }
        else
        {
            AudioController.PlayStream(GameSceneSource, WinSound, false);
            ShowWinScreen();

            PauseMode = true;
            return;

        }

    }

    #region Показать/спрятать итемы в поезде
    /// <summary>
    /// Builds the row on both trains: column i puts one clone on car i + 1 of each train, at the
    /// same local offset and with the same sprite ItemName[i]. With ImageLineSize 3 that makes 6
    /// objects on cars 1 to 3. Only the first train's sprites go into PicturesInLine. Each item
    /// then fades in over 1.5 seconds, and shooting is enabled again when the fades end.
    /// </summary>
    public void ShowItemsOnTrain()
    {
        ItemName.Clear();
        GameLevels.Instance.SetLevelTask(LevelGame);
    
        for (int i = 0; i < ImageLineSize; i++)
        {
            GameObject ItemCloneOnTrain = Instantiate(ItemPrefab) as GameObject;
            GameObject ItemCloneOnTrain1 = Instantiate(ItemPrefab) as GameObject;
     


            ItemCloneOnTrain.transform.parent = Train.Instance.TrainMass1[i + 1].transform;
            ItemCloneOnTrain.transform.localPosition = new Vector3(0.4f, 1f, -1f);


            ItemCloneOnTrain1.transform.parent = Train.Instance.TrainMass2[i + 1].transform;
            ItemCloneOnTrain1.transform.localPosition = new Vector3(0.4f, 1f, -1f);


            ItemsOnTrain.Add(ItemCloneOnTrain);
            ItemsOnTrain.Add(ItemCloneOnTrain1);

            ItemCloneOnTrain.GetComponent<ItemRef>().SetSprite(ItemName[i]);
            PicturesInLine.Add(ItemCloneOnTrain.GetComponent<SpriteRenderer>().sprite);



            ItemCloneOnTrain1.GetComponent<ItemRef>().SetSprite(ItemName[i]);
          
        }


       
	    GameLevels.Instance.ItemPick();


      
            
        

		for (int i = 0; i < ItemsOnTrain.Count; i++) {
			ItemsOnTrain [i].GetComponent<SpriteRenderer> ().DOFade (1f, 1.5f).OnComplete (() => {

             ShootingEnable = true;



			});
		}
        

    }

    /// <summary>
    /// Fades each train item to alpha 0 over 1.5 seconds. The called flag is shared by all the
    /// completion closures, so only the first fade to finish destroys the items, clears the list
    /// and calls callback once. With no items no fade starts, so callback is not called.
    /// </summary>
    public void HideItemsOnTrain(Callback callback=null)
    {

        ItemName.Clear();
        ButtonActiv = false;
        bool called = false;
        for (int i = 0; i < ItemsOnTrain.Count; i++)
        {
 
             ItemsOnTrain[i].GetComponent<SpriteRenderer>().DOFade(0f, 1.5f).OnComplete(() =>
             {
                if (!called)
                {
                    foreach (GameObject o in ItemsOnTrain)
                    {
                        Destroy(o);
                    }
                    ItemsOnTrain.Clear();
                    if (callback != null)
                    {
                        callback();
                    }


                    called = true;
                }
            });
        }


        
    }
    #endregion

    #region Audio
    /// <summary>
    /// If the task voice is still talking, the name is queued through NeedToPlay for Process to
    /// retry; otherwise the name's clip replaces whatever GameSoundsSource was playing and the
    /// reminder timer restarts. A missing clip is logged and NeedToPlay is left unchanged.
    /// </summary>
    public void PlayRightname()
    {

        if (GameTascksSource.isPlaying)
        {
            NeedToPlay = true;
        }
        else if (LanguageAudio.Instance.GetSoundByName(Instance.RandomName) != null)
        {
            AudioController.StopStream(GameSoundsSource);
            AudioController.PlayStream(GameSoundsSource, LanguageAudio.Instance.GetSoundByName(RandomName), false);
            NeedToPlay = false;
            timer = 0;
        }
        else
        {
            print("Sound not found = " + RandomName);
            return;
        }
    }

    /// <summary>
    /// Waits while GameSoundsSource plays; otherwise plays a random praise clip (integer
    /// Random.Range never returns GoodWords.Length). A missing clip is logged and NeedToPlayGood
    /// stays set, so Process tries again.
    /// </summary>
    public void PlayGoodWord()
    {
        if (GameSoundsSource.isPlaying)
        {
            NeedToPlayGood = true;
        }
        else
        {
            int index = UnityEngine.Random.Range(0, GoodWords.Length);
            if (LanguageAudio.Instance.GetSoundByName(GoodWords[index]) == null)
            {
                print("sounLoad Fail");
                return;
            }
            AudioController.StopStream(GameSoundsSource);
            AudioController.PlayStream(GameSoundsSource, LanguageAudio.Instance.GetSoundByName(GoodWords[index]), false);
            NeedToPlayGood = false;
        }
    }

    /// <summary>
    /// Uses C# string equality, which is ordinal and case-sensitive.
    /// </summary>
    public bool CheckOnSame(string Name, GameObject RightObj) // проверка на совпадение
    {
        print("Cheking");

        if (RandomName == Name)
        {
            return true;
        }
        

        return false;
    }

    /// <summary>
    /// The win counts match the row sizes set in Init: 3 hits on level 1, 5 on level 2. The test is
    /// exact equality, and any other level never ends here.
    /// </summary>
    public bool IsGameOver()
    {
        if (Level == 1 && PopavRaz == 3)
            return true;

        if (Level == 2 && PopavRaz == 5)
            return true;
      
        return false;
    }

    /// <summary>
    /// Fades the hint picture in over 0.5 seconds, then starts the pointer; on level 1, unless the
    /// round is over, it also speaks the wanted name.
    /// </summary>
    public void ShowHint(Sprite right)
    {
        Hint.GetComponent<SpriteRenderer>().sprite = right;

        Hint.GetComponent<SpriteRenderer>().DOFade(1f, 0.5f).OnComplete(() =>
            {
                AnimHintPointer.enabled = true;
                PointerFinger.SetActive(true);

                if (Level == 1 && !IsGameOver())
                {
                    PlayRightname();
                }
            });
    }

    /// <summary>
    /// The hint fades out in 0.1 seconds while the finger fades; when the finger is done the
    /// pointer animation stops and the pointer fades, and it is deactivated only after its own
    /// fade.
    /// </summary>
    public void HideHint()
    {
        GEffects.Fade(Hint, 0.1f, 1f, 0f);
        Callback hidepointer = () => {
            AnimHintPointer.enabled = false;
            Callback hidepointer2 = () => {
                PointerFinger.SetActive(false);
            };
            GEffects.FadeOut(PointerFinger, 0.2f, 0f, null, hidepointer2);
        };

        GEffects.FadeOut(Finger, 0.2f, 1f, null, hidepointer);
    }

    public void ShowExtraButtons(bool show)
    {
        ButtonSpeak.SetActive(show);
    }

    #endregion

    /// <summary>
    /// FingerEnabled works as a lock, so only one finger shows at a time; it is released when the
    /// fade-out ends. The finger is placed 2 units below _parent and follows it as a child.
    /// </summary>
    public void FingerShow(GameObject _parent)
    {

        if (FingerEnabled)
        {
            FingerEnabled = false;
            if (LanguageAudio.Instance.GetSoundByName("IncorectTryAgain") != null)
            {
                AudioController.PlayStream(GameSoundsSource, LanguageAudio.Instance.GetSoundByName("IncorectTryAgain"), false);
            }
            GameObject _Finger = Instantiate(Finger) as GameObject;
            _Finger.transform.parent = _parent.transform;
            Vector3 temppos = _parent.transform.position;
            temppos.y -= 2;
            _Finger.transform.position = temppos;
            _Finger.SetActive(true);
            print("point1");
            _Finger.GetComponent<Animator>().enabled = true;
            GEffects.ShowItem(_Finger, 0.5f, () =>
            {
                print("point2");
                var hidefinger = new Callback(() =>
                {
                    print("point3");
                    _Finger.GetComponent<Animator>().enabled = false;
                    _Finger.SetActive(false);
                    FingerEnabled = true;
                });
                GEffects.FadeOut(_Finger, 0.2f, 1f, null, hidefinger);
            });
        }
    }

    /// <summary>
    /// Turns the animators in both trains on or off. Those tagged "Players" change only while
    /// PausePressed is set, so calls from Init, ShowWinScreen and SmoothMove's path leave them
    /// running.
    /// </summary>
    public void ShowAnimation(bool enable)
    {
        Animator[] anims = Train.Instance.train.GetComponentsInChildren<Animator>();

        foreach (Animator anim in anims)
        {
            if (anim.tag != "Players")
            {
                anim.enabled = enable;
            }
            else
            {
                if (Instance.PausePressed)
                {
                    anim.enabled = enable;
                }
            }
        }

        Animator[] anims2 = Train.Instance.train1.GetComponentsInChildren<Animator>();

        foreach (Animator anim in anims2)
        {
            if (anim.tag != "Players")
            {
                anim.enabled = enable;
            }
                else
                {
                    if (Instance.PausePressed)
                    {
                        anim.enabled = enable;
                    }
                }
        }
    }

    #region Fade On/Off
    /// <summary>
    /// Enabling shows the mask and fades it from 0 to 0.5 alpha in 0.1 seconds; disabling fades it
    /// back to 0 and deactivates it only once the fade completes.
    /// </summary>
    public void EnableFade(bool enable)
    {
        float duration = 0.1f;
        if (enable)
        {
            FadeMask.SetActive(true);
            GEffects.Fade(FadeMask, duration, 0f, 0.5f);
            return;
        }

        if (!enable)
        {
            var onFadeComplete = new Callback(() =>
            {
                FadeMask.SetActive(false);
            });
            GEffects.Fade(FadeMask, duration, 0.5f, 0f, 0f, null, onFadeComplete);
            return;
        }
    }

    /// <summary>
    /// Same behaviour as EnableFade, for the pause mask.
    /// </summary>
    public void EnableFadePause(bool enable)
    {
        float duration = 0.1f;
        if (enable)
        {
            FadeMaskPause.SetActive(true);
            GEffects.Fade(FadeMaskPause, duration, 0f, 0.5f);
            return;
        }

        if (!enable)
        {
            var onFadeComplete = new Callback(() =>
            {
                FadeMaskPause.SetActive(false);
            });
            GEffects.Fade(FadeMaskPause, duration, 0.5f, 0f, 0f, null, onFadeComplete);
            return;
        }
    }
    #endregion


    IEnumerator HoldOn()
    {
        yield return new WaitForSeconds(2);
    }



    /// <summary>
    /// Shuffles the list in place by swapping each position from the end with a random position at
    /// or before it, and returns the same list. For 3 items: i = 3 swaps slot 2 with slot 0 to 2, i
    /// = 2 swaps slot 1 with slot 0 or 1, and i = 1 swaps slot 0 with itself.
    /// </summary>
    public List<Sprite> Shuffle(List<Sprite> list) //Перемешивание списка
    {
        for (int i = list.Count; i > 0; i--)
        {
            int nextswap = UnityEngine.Random.Range(0, i);
            Sprite temp = list[i - 1];
            list[i - 1] = list[nextswap];
            list[nextswap] = temp;
        }
      
        return list;
    }

    public void Process()
    {
        // Nothing here runs while paused, so timers, clouds and queued voices all wait for resume.
        if (!PausePressed)
        {
            //движение воздушных шаров
            if (move)
            {
                MoveBalloons();
            }

            //движение облаков
            foreach (GameObject cloud in Clouds)
            {
                MoveCloud(cloud);
            }

            //таймер для отключения звезд на экране окончания уровня
            if (Stars.isPlaying)
            {
                timerStars += Time.deltaTime;
            }
            if (timerStars >= 3)
            {
                Stars.Stop();
                timerStars = 0;
            }

            if (NeedToPlay)
            {
                PlayRightname();
            }

            //если нужно проиграть хорошие слова
            if (NeedToPlayGood)
            {
                PlayGoodWord();
            }

            //если не идет выстрел - считаем время до того как повторить задание
            if (!Archer.Instance.StartParabolic)
            {
                timer += Time.deltaTime;
                // The timer restarts with each reminder, so it comes again about every 13 seconds
                // without a shot, even while the name waits for the task voice or has no clip.
                // Levels 4 and 5 get no spoken reminder.
                if (timer >= 13f && !IsGameOver() && LevelGame != 4 && LevelGame != 5)
                {
                    PlayRightname();
                    ScoreAnim.SetTrigger("Hint");
                    timer = 0;
                }
            }

            //если плавный переход
            if (Smooth)
            {
                // SmoothMove runs only after the items have faded out; Smooth is cleared at once
                // so the next call does not start a second fade.
                HideItemsOnTrain(
                  () => { 
                      SmoothMove(); 
                  }
                  );
                Smooth = false;
                PauseMode = false;
            }


        }

    }
}
