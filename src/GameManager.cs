/*
 * Central controller that registers each screen layout with its init, release and per-frame
 * callbacks, and switches between them behind a fade overlay. Start runs Init, which builds the
 * layout table, hides every layout and shows the overlay, then opens the Splash layout.
 * LayoutTransition fades out, releases the current layout and shared services, then activates and
 * initializes the target and fades back in. gLoading stays true throughout, so Update skips input,
 * the Escape key and the layout's Process. Instance is null until Start runs Init.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameManager : MonoBehaviour
{
    public static GameManager Instance;

    public bool gPaused;
    /// <summary>
    /// True from the start of LayoutTransition until the new layout's fade-in callback runs; Update
    /// reads it to suspend input, Escape and Process.
    /// </summary>
    public bool gLoading;

    public enum Scenes
    {
        None,
        Menu,
        Playground,
        Splash,
        Setting,
		LangMenu
    }

    /// <summary>
    /// Callbacks bound to one layout. Any of them may be null, and Init, Release and Process are
    /// each checked before being called.
    /// </summary>
    public class SceneReference
    {
        public GameObject reference;
        public Callback Init;
        public Callback Release;
        public Callback Process;

        public SceneReference(GameObject _reference = null, Callback _Init = null, Callback _Release = null, Callback _Process = null)
        {
            reference = _reference;
            Init = _Init;
            Release = _Release;
            Process = _Process;
        }
    }

    /// <summary>
    /// Keyed by scene. Init adds only Menu, Playground, Splash and LangMenu, so looking up any
    /// other scene throws KeyNotFoundException.
    /// </summary>
    public Dictionary<Scenes, SceneReference> tLayouts;
	public Scenes gSceneName;
	public SceneReference gLayout;
	public GameObject fadeScreen;
	public float fadeTime = 0.5f;

    void Awake()
    {
        
    }

    void Start()
    {
        Init();

        // gSceneName is still None here, so the Splash layout starts at once and only its fade-in
        // is animated.
        LayoutTransition(Scenes.Splash);
        GoogleAnalytics.Instance.LogEvent(
            "StartApplication",
            "StartApplication",
            string.Empty,
            0);
    }

    /// <summary>
    /// Picks any declared value with equal odds. The int overload of Random.Range excludes its
    /// upper bound, so the index stays below values.Length.
    /// </summary>
    public static T GetRandomEnum<T>()
    {

        System.Array values = System.Enum.GetValues(typeof(T));

        return (T)values.GetValue(UnityEngine.Random.Range(0, values.Length));
    }

    private void Init()
    {
        Instance = this;

		GTransitions.Init();
		AudioController.Init();

        tLayouts = new Dictionary<Scenes, SceneReference>();

        tLayouts.Add(Scenes.Menu, new SceneReference(MenuController.Instance.self, MenuController.Instance.Init, MenuController.Instance.Release, MenuController.Instance.Process));
        tLayouts.Add(Scenes.Playground, new SceneReference(PlaygroundController.Instance.self, PlaygroundController.Instance.Init, PlaygroundController.Instance.Release, PlaygroundController.Instance.Process));
        // Splash has no Release or Process, so leaving it only hides its object, and Update runs
        // no per-frame logic for it.
        tLayouts.Add(Scenes.Splash, new SceneReference(SplashController.Instance.self, SplashController.Instance.Init, null, null));
		tLayouts.Add(Scenes.LangMenu, new SceneReference(LangManager.Instance.self, LangManager.Instance.Init, LangManager.Instance.Release, LangManager.Instance.Process));

        // Must follow the registrations above: it deactivates every registered layout object and
        // turns the fade overlay on, so the first fade-in starts from a covered screen.
        PrepareLayouts();

        gSceneName = Scenes.None;
        // A blank reference rather than null, so Update can read gLayout.Process before any layout
        // has opened.
        gLayout = new SceneReference(null, null, null, null);

        ManagerGoogle.Instance.Init();
        BillingManager.Instance.MapSKU();
        BillingManager.Instance.Init();
    }

	private void PrepareLayouts()
    {
        foreach(KeyValuePair<Scenes, SceneReference> layout in tLayouts)
        {
            layout.Value.reference.SetActive(false);
        }
        fadeScreen.SetActive(true);
    }

    public void Pause(bool pause)
    {
    }

    public void ExitGame()
    {
        PlayerPrefs.Save();
        Application.Quit();
    }

    public void OnApplicationPause(bool pause)
    {
    }

    public void OnApplicationQuit()
    {
        GoogleAnalytics.Instance.LogEvent(
            "CloseApplication",
            "CloseApplication",
            string.Empty,
            0);

        PlayerPrefs.Save();
    }

    /// <summary>
    /// Escape handler: LangMenu and Playground go to Menu, Menu quits the game, and other scenes do
    /// nothing.
    /// </summary>
    public void LayoutBack()
	{
		if (gSceneName == Scenes.LangMenu)
		{
			LayoutTransition(Scenes.Menu);
		}

		if (gSceneName == Scenes.Playground)
		{
			LayoutTransition(Scenes.Menu);
		}
        else if (gSceneName == Scenes.Menu)
        {
            ExitGame();
        }
    }

    /// <summary>
    /// Opening passes values 1 then 0 to the fade and hides the overlay before calling callback;
    /// closing shows the overlay first and passes 0 then 1. With NeedFade false, callback runs at
    /// once without a null check.
    /// </summary>
    public void SceneTransition(bool open, Callback callback, bool NeedFade = true)
    {
        if(NeedFade)
        {
            if(open)
            {
                Callback newcallback = delegate()
                {
                    fadeScreen.SetActive(false);

                    if(callback != null)
                        callback();
                };

                GEffects.Fade(fadeScreen, fadeTime, 1.0f, 0.0f, 0f, null, newcallback);
            }
            else
            {
                fadeScreen.SetActive(true);

                GEffects.Fade(fadeScreen, fadeTime, 0.0f, 1.0f, 0f, null, callback);
            }
        }
        else
        {
            callback();
        }
    }
   
	public void LayoutTransition(Scenes to, bool NeedFade = true)
    {
        gLoading = true;

        Callback StartLayout = delegate()
		{
            // to must be a registered scene.
            SceneReference lt = tLayouts[to];

			gSceneName = to;
			gLayout = lt;
			lt.reference.SetActive(true);

            // Re-initialized here because the previous layout's teardown cleared its focus list.
            InputManager.Instance.Init();

            if(lt.Init != null)
                lt.Init();

            GoogleAnalytics.Instance.LogScreen(gSceneName.ToString());

            SceneTransition(true, delegate ()
            {
			    gLoading = false;
		    
            }, NeedFade);
        };

		// From None there is nothing to release, so the new layout starts directly.
		switch(gSceneName)
		{
			case Scenes.None:
				StartLayout();
				break;
			default:
				{
				    SceneReference current = tLayouts[gSceneName];
				    
                    // Teardown waits until the overlay has covered the screen: release the layout,
                    // hide it, reset shared services, collect garbage, then start the next layout.
                    SceneTransition(false, delegate() 
					{
                        if(current.Release != null)
                            current.Release();

						current.reference.SetActive(false);

						GTransitions.Release();
						AudioController.Release();
						InputManager.Instance.Release();
			
						System.GC.Collect();
					    StartLayout();
				    }, NeedFade);
				}
				break;
		}
	}

    /// <summary>
    /// GTransitions update every frame even while loading; everything else waits until gLoading is
    /// false.
    /// </summary>
    void Update()
    {
        GTransitions.Update();

        if (!gLoading)
        {
            InputManager.Instance.Process();

            if (Input.GetKeyDown(KeyCode.Escape))
            {
                LayoutBack();
            }

            if (gLayout.Process != null)
                gLayout.Process();
        }
    }
}
