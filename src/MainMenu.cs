/*
 * Draws a Unity immediate-mode main menu whose visible page is chosen by the single `screen`
 * value: OnGUI switches on it, button handlers and dialog callbacks change it, and Update moves it
 * for sign-in timeouts, sign-in errors and the first-run welcome. Race choices (mode, track, time
 * of day, livery) are kept in fields and copied into the static Race only when a race is started,
 * just before a level load. Update also glides the main camera toward a tagged marker chosen per
 * page and fades audio in after Awake mutes it. Quitting runs as a coroutine that waits until
 * RaceSerializer reports no save in progress.
 */
using UnityEngine;
using System.Collections;
using System.Threading;

public class MainMenu : MonoBehaviour
{
	// ui

	public GUISkin skin;
	public Texture googlePlayIcon;
	public Texture googlePlayDisabledIcon;
	public Texture leaderboardIcon;
	public Texture achievementIcon;

	// global vars

	public float cameraTime = 0.5f;

	/// <summary>
	/// Starting speeds only; SetTarget rescales both whenever the target changes so that moving and
	/// turning each take cameraTime seconds.
	/// </summary>
	float cameraSpeed = 25.0f;
	float cameraTurnSpeed = 180.0f;

	/// <summary>
	/// Field initializers read the static Race values when the component is created, so a menu
	/// reload starts with the last mode and livery used.
	/// </summary>
	RaceModes mode = Race.mode;
	int livery = Race.playerLivery;

	// local vars

	enum Screens
	{
		mainMenu,
		options,
		carSelect,
		trackSelect,
		enduranceContinue,
		enduranceIntro,
		enduranceRestartConfirm,
		credits,
		loading,
		welcome,
		socialSignIn,
		socialSignOut,
		socialWait,
		socialError,
		startupError
	}
	/// <summary>
	/// Starts as mainMenu, the enum's zero value, unless Start picks another page on the first
	/// show.
	/// </summary>
	Screens screen;
	Transform cameraTarget;
	/// <summary>
	/// Game time before which the social icon column is hidden. It starts at zero, so the icons
	/// show at once, and it is pushed SOCIAL_SHOW_DELAY seconds ahead after a leaderboard or
	/// achievements UI is opened.
	/// </summary>
	float socialShowTime;
	/// <summary>
	/// Deadline set by socialConnect. Update leaves the wait page once Time.time passes it, even if
	/// SocialManager is still connecting.
	/// </summary>
	float socialConnectTimeout;
	const float SOCIAL_SHOW_DELAY = 2.5f;
	const float SOCIAL_CONNECT_TIMEOUT = 20.0f;

	/// <summary>
	/// Saved endurance race read when the endurance button is clicked; continueEnduranceRace hands
	/// it to Race.saved.
	/// </summary>
	RaceProxy loadedRace;
	int timeOfDay;
	int track;
	/// <summary>
	/// Options values being edited. openOptions copies them from the current settings, Cancel
	/// restores them, and only OK writes them back.
	/// </summary>
	int newLOD;
	int newStyle;
	float newTilt;

	Vector2 creditsScroll = Vector2.zero;

	/// <summary>
	/// Set by Quit; it stops the audio fade-in in Update and switches the loading label to the
	/// quitting text.
	/// </summary>
	bool quitting;

	// screen

	const float BASE_WIDTH = 1024, BASE_HEIGHT = 600;
	/// <summary>
	/// Recomputed on every OnGUI as screen size divided by the HUD scale, so layout works in base
	/// units; e.g. a 2048-pixel-wide screen at scale 2 gives 1024.
	/// </summary>
	float scaledWidth = BASE_WIDTH, scaledHeight = BASE_HEIGHT;

	// boot

	static bool firstShow = true;

	/// <summary>
	/// Public so other code can read the same preference entries that this menu writes.
	/// </summary>
	public static string TiltPrefsKey = "TiltSens";
	public static string ControlStyleKey = "ControlStyle";

	void Awake()
	{
		// Audio starts muted; Update raises the volume by Time.deltaTime per frame, so it reaches
		// full volume about one second after the scene loads.
		AudioListener.volume = 0.0f;
	}

	void Start()
	{
		// Static, so the genuine check and the social sign-in preference are handled only once per
		// application run, not each time the menu scene reloads.
		if (firstShow)
		{
			firstShow = false;
			
			if (Application.genuineCheckAvailable && !Application.genuine)
			{
				screen = Screens.startupError;
				Debug.LogError("Application.genuine returned false");
			}

			// A preference of -1 opens the sign-in prompt, 1 starts connecting at once, and any
			// other value leaves the page as it is.
			int pref = SocialManager.getPreference();

			if (pref == -1)
			{
				screen = Screens.socialSignIn;
			}
			else if (pref == 1)
			{
				socialConnect();
			}
		}
		
		// Starting a race or a saved endurance race sets timeScale to 0 before the level load, so
		// it is restored here.
		Time.timeScale = 1.0f;
	}

	void Update()
	{
		if (screen == Screens.socialWait)
		{
			if (!SocialManager.socialConnecting || Time.time > socialConnectTimeout)
			{
				screen = Screens.mainMenu;
			}
		}
		
		// The error flag is cleared once it is turned into the error dialog, so it shows once per
		// error. It does not interrupt the loading page or the fatal startup error.
		if (SocialManager.socialError && screen != Screens.loading && screen != Screens.startupError)
		{
			screen = Screens.socialError;
			SocialManager.socialError = false;
		}

		if (screen == Screens.mainMenu && Input.GetKeyUp(KeyCode.Menu))
		{
			openOptions();
		}

		if (screen == Screens.carSelect)
		{
			SetTarget("MM_" + livery);
		}

		// && binds tighter than ||: the main marker is used on every page except car select and
		// loading, or whenever no target has been found yet.
		if (screen != Screens.carSelect && screen != Screens.loading || !cameraTarget)
		{
			SetTarget("MM_Main");
		}
		
		// Bit 32 of the Tutorials preference records that the welcome text was accepted;
		// welcomeOkay sets it, so the dialog appears until then.
		if (screen == Screens.mainMenu && (PlayerPrefs.GetInt("Tutorials", 0) & 32) == 0)
		{
			screen = Screens.welcome;
		}

		if (cameraTarget)
		{
			// MoveTowards and RotateTowards cap each frame's step at speed times deltaTime; with
			// the speeds from SetTarget, both reach the target at about the same time.
			Camera.main.transform.position = Vector3.MoveTowards(Camera.main.transform.position, cameraTarget.position, cameraSpeed * Time.deltaTime);
			Camera.main.transform.rotation = Quaternion.RotateTowards (Camera.main.transform.rotation, cameraTarget.transform.rotation, cameraTurnSpeed * Time.deltaTime);
		}

		if (!quitting && AudioListener.volume < 1.0f)
		{
			AudioListener.volume = Mathf.MoveTowards(AudioListener.volume, 1.0f, Time.deltaTime);
		}
	}

	// ui

	void OnGUI()
	{
		GUI.skin = skin;
		
		float scale = HUD.CalcScale();

		// The GUI matrix is only changed when the scale differs from 1 by more than a small
		// tolerance.
		if (Mathf.Abs(scale - 1.0f) > 0.001f)
		{
			GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(scale, scale, 1));
		}

		scaledWidth = Screen.width / scale;
		scaledHeight = Screen.height / scale;

		GUILayout.BeginArea(new Rect(0, 0, scaledWidth, scaledHeight));

		switch (screen)
		{
			case Screens.mainMenu:
				mainMenu();
				break;

			case Screens.options:
				optionsMenu();
				break;

			case Screens.carSelect:
				carMenu();
				break;
			
			case Screens.trackSelect:
				trackMenu();
				break;

			case Screens.enduranceIntro:
				yesNo(StringTags.INTRO_ENDURANCE, StringTags.CONTINUE, StringTags.CANCEL, newEnduranceRace, null);
				break;

			case Screens.enduranceContinue:
				yesNo(StringTags.ENDURANCE_CONTINUE, StringTags.CONTINUE, StringTags.RESTART, continueEnduranceRace, delegate() { screen = Screens.enduranceRestartConfirm; } );
				break;
			
			case Screens.enduranceRestartConfirm:
				yesNo(StringTags.ENDURANCE_RESTART, StringTags.RESTART, StringTags.CANCEL, newEnduranceRace, delegate() { screen = Screens.enduranceContinue; } );
				break;

			case Screens.credits:
				creditsScreen();
				break;

			case Screens.loading:
				loadScreen();
				break;
			
			case Screens.welcome:
				yesNo(StringTags.TUTORIAL_MAIN, StringTags.OK, StringTags.CANCEL, welcomeOkay, null);
				break;

			case Screens.socialSignIn:
				socialSignIn();
				break;

			case Screens.socialSignOut:
				yesNo(StringTags.SOCIAL_SIGN_OUT, StringTags.BUTTON_SIGN_OUT, StringTags.CANCEL, socialDisconnect, delegate() { screen = Screens.mainMenu; } );
				break;

			case Screens.socialWait:
				socialWait();
				break;

			case Screens.socialError:
				yesNo(StringTags.SOCIAL_ERROR, StringTags.OK, StringTags.CANCEL, delegate() { screen = Screens.mainMenu; }, null);
				break;

			case Screens.startupError:
				startupError();
				break;
			}

		GUILayout.EndArea();
	}

	/// <summary>
	/// Built once on first use and shared by every button in the menu; each button is at least 48
	/// high and 128 wide.
	/// </summary>
	static GUILayoutOption[] m_buttonOptions = null;
	public static GUILayoutOption[] buttonOptions
	{ 
		get
		{
			if (m_buttonOptions == null)
			{
				m_buttonOptions = new GUILayoutOption[2];
				m_buttonOptions[0] = GUILayout.MinHeight(48);
				m_buttonOptions[1] = GUILayout.MinWidth(128);
			}
			
			return m_buttonOptions;
		}
	}

	void mainMenu()
	{
		// On short screens the four mode and option buttons are laid out as two rows of two
		// instead of one column.
		bool narrow = scaledHeight < 400;

		// center
		
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		GUILayout.BeginVertical();
		GUILayout.FlexibleSpace();
		
		// title + menu

		GUILayout.BeginVertical("Box");
		
		GUILayout.Label(StringTable.Get(StringTags.GAME_TITLE_A), "Title");
		GUILayout.Label(StringTable.Get(StringTags.GAME_TITLE_B), "Title");
		
		GUILayout.EndVertical();

		GUILayout.FlexibleSpace();

		if (narrow)
		{
			GUILayout.BeginHorizontal();
		}

		if (GUILayout.Button(StringTable.Get(StringTags.MODE_TIME_TRIAL), buttonOptions))
		{
			mode = RaceModes.TimeTrial;
			screen = Screens.trackSelect;
		}
		
		if (GUILayout.Button(StringTable.Get(StringTags.MODE_QUICK_RACE), buttonOptions))
		{
			mode = RaceModes.Quick;
			screen = Screens.trackSelect;
		}

		if (narrow)
		{
			GUILayout.EndHorizontal();
			GUILayout.BeginHorizontal();
		}
		
		if (GUILayout.Button(StringTable.Get(StringTags.MODE_ENDURANCE_RACE), buttonOptions))
		{
			timeOfDay = 0;
			track = 0;
			
			loadedRace = RaceSerializer.LoadRace();
			
			if (loadedRace != null)
			{
				screen = Screens.enduranceContinue;
			}
			else
			{
				screen = Screens.enduranceIntro;
			}
		}

		if (GUILayout.Button(StringTable.Get(StringTags.OPTIONS), buttonOptions))
		{
			openOptions();
		}
		
		if (narrow)
		{
			GUILayout.EndHorizontal();
		}
		
		GUILayout.EndVertical();

		GUILayout.FlexibleSpace();
		
		GUILayout.EndHorizontal();

		GUILayout.FlexibleSpace();

		GUILayout.Label(StringTable.Get(StringTags.LEGAL_TEXT), "Legal");
		
		// Closes the full-screen area opened in OnGUI so the quit button and icon column can be
		// placed by absolute rectangles; OnGUI's own EndArea then closes the icon area opened
		// below.
		GUILayout.EndArea();

		// A 48-pixel square in the top-right corner, 16 units in from the top and right edges.
		GUILayout.BeginArea(new Rect(scaledWidth - 64, 16, 48, 48));

		if (GUILayout.Button("X", buttonOptions))
		{
			StartCoroutine(Quit());
		}

		GUILayout.EndArea();
		
		GUILayout.BeginArea(new Rect(6, 6, 68, scaledHeight - 12));

		if (Time.time > socialShowTime)
		{
			if (SocialManager.social)
			{
				// When signed in, the platform icon opens the sign-out confirmation; when signed
				// out, the greyed icon opens the sign-in prompt.
				if (GUILayout.Button(googlePlayIcon, "Icon Button"))
				{
					screen = Screens.socialSignOut;
				}

				if (GUILayout.Button(leaderboardIcon, "Icon Button"))
				{
					Social.ShowLeaderboardUI();
					socialShowTime = Time.time + SOCIAL_SHOW_DELAY;
				}
				
				if (GUILayout.Button (achievementIcon, "Icon Button"))
				{
					Social.ShowAchievementsUI();
					socialShowTime = Time.time + SOCIAL_SHOW_DELAY;
				}
			}
			else
			{
				if (GUILayout.Button(googlePlayDisabledIcon, "Icon Button"))
				{
					screen = Screens.socialSignIn;
				}
			}
		}
	}

	void optionsMenu()
	{
		GUILayout.FlexibleSpace();

		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		
		GUILayout.BeginVertical();

		GUILayout.BeginVertical(StringTable.Get(StringTags.LOD), "Window");
		GUILayout.BeginHorizontal();
		GUILayout.Label(newLOD.ToString(), GUILayout.MaxWidth(36));
		// The slider returns a float, so it is rounded to whole levels from 0 to 5.
		newLOD = Mathf.RoundToInt(GUILayout.HorizontalSlider(newLOD, 0f, 5f, GUILayout.MinWidth(256)));
		
		if (GUILayout.Button(StringTable.Get(StringTags.OPT_DEFAULT), buttonOptions))
		{
			newLOD = LODManager.Calculate();
		}
		GUILayout.EndHorizontal();

		string lodRestart;
		
		// The hint under the slider changes when LODManager reports that the chosen level needs a
		// restart.
		if (LODManager.WouldNeedRestart(newLOD))
		{
			lodRestart = StringTable.Get(StringTags.LOD_RESTART);
		}
		else
		{
			lodRestart = StringTable.Get(StringTags.LOD_INSTRUCTIONS);
		}
		
		GUILayout.Label(lodRestart, GUILayout.MaxWidth(640));
		GUILayout.EndVertical();
		
		GUILayout.FlexibleSpace();

		GUILayout.BeginVertical(StringTable.Get(StringTags.TILT), "Window");

		string[] styles = new string[3];
		styles[0] = StringTable.Get(StringTags.CONTROL_TILT);
		styles[1] = StringTable.Get(StringTags.CONTROL_STEER_LEFT);
		styles[2] = StringTable.Get(StringTags.CONTROL_STEER_RIGHT);
		
		// Style 0 is tilt steering, and only that style shows the sensitivity slider below.
		newStyle = GUILayout.SelectionGrid(newStyle, styles, 3, buttonOptions);

		if (newStyle == 0)
		{		
			GUILayout.BeginHorizontal();
			GUILayout.Label(newTilt.ToString("F1"), GUILayout.MaxWidth(36));
			newTilt = GUILayout.HorizontalSlider(newTilt, 0.5f, 2, GUILayout.MinWidth(256));
			
			// Snaps sensitivity to one decimal place: 1.234 becomes 12.34, rounds to 12, and gives
			// 1.2.
			newTilt = Mathf.Round(newTilt * 10) / 10;
			
			if (GUILayout.Button(StringTable.Get(StringTags.OPT_DEFAULT), buttonOptions))
			{
				newTilt = 1.0f;
			}
			
			GUILayout.EndHorizontal();

			// The tilt instructions are dropped when there are fewer than 420 scaled units of
			// height.
			if (scaledHeight >= 420)
			{
				GUILayout.Label(StringTable.Get(StringTags.TILT_INSTRUCTIONS), GUILayout.MaxWidth(640));
			}
		}
		
		GUILayout.EndVertical();

		GUILayout.FlexibleSpace();

		if (GUILayout.Button(StringTable.Get(StringTags.CREDITS), buttonOptions))
		{
			screen = Screens.credits;
		}

		GUILayout.FlexibleSpace();

		GUILayout.BeginHorizontal();

		if (GUILayout.Button(StringTable.Get(StringTags.CANCEL), buttonOptions))
		{
			newLOD = LODManager.LOD;
			newTilt = PlayerPrefs.GetFloat(TiltPrefsKey, 1.0f);
			newStyle = PlayerPrefs.GetInt(ControlStyleKey, 0);
			screen = Screens.mainMenu;
		}
		
		if (GUILayout.Button(StringTable.Get(StringTags.OK), buttonOptions))
		{
			screen = Screens.mainMenu;

			bool prefsDirty = false;

			// Each preference is written only if it changed, and PlayerPrefs.Save runs at most
			// once.
			if (newTilt != PlayerPrefs.GetFloat(TiltPrefsKey, 1.0f))
			{
				PlayerPrefs.SetFloat(TiltPrefsKey, newTilt);
				prefsDirty = true;
			}

			if (newStyle != PlayerPrefs.GetInt(ControlStyleKey, 0))
			{
				PlayerPrefs.SetInt(ControlStyleKey, newStyle);
				prefsDirty = true;
			}

			if (prefsDirty)
			{
				PlayerPrefs.Save();
			}
			
			// A new LOD is stored and then level 0 is reloaded, which resets this menu and runs
			// Start again.
			if (LODManager.LOD != newLOD)
			{
				LODManager.LOD = newLOD;
				Application.LoadLevel(0);
			}
		}
		
		GUILayout.EndHorizontal();
		
		GUILayout.EndVertical();

		GUILayout.FlexibleSpace();
		
		GUILayout.EndHorizontal();

		GUILayout.FlexibleSpace();
	}

	void carMenu()
	{
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		
		GUILayout.BeginVertical();

		GUILayout.FlexibleSpace();

		GUILayout.Label(StringTable.Get(StringTags.SELECT_CAR), "Box");
		
		GUILayout.FlexibleSpace();
		
		GUILayout.FlexibleSpace();

		GUILayout.BeginHorizontal();
		
		if (GUILayout.Button(StringTable.Get(StringTags.PREVIOUS), buttonOptions))
		{
			// Livery wraps through 0 to 3 in both directions: Previous from 0 gives 3, and Next
			// from 3 gives (3+1)%4 = 0.
			livery--;
			
			if (livery < 0)
			{
				livery = 3;
			}
		}
		
		GUILayout.FlexibleSpace();
		GUILayout.FlexibleSpace();
		GUILayout.FlexibleSpace();

		if (GUILayout.Button(StringTable.Get(StringTags.NEXT), buttonOptions))
		{
			livery = (livery + 1) % 4;
		}
		
		GUILayout.EndHorizontal();

		GUILayout.FlexibleSpace();

		GUILayout.FlexibleSpace();

		GUILayout.BeginHorizontal();

		GUILayout.FlexibleSpace();

		if (GUILayout.Button(StringTable.Get(StringTags.CANCEL), buttonOptions))
		{
			// Endurance reaches car select from the main menu rather than the track page, so
			// Cancel goes back there.
			if (mode == RaceModes.TwentyFour)
			{
				screen = Screens.mainMenu;
			}
			else
			{
				screen = Screens.trackSelect;
			}
		}
		
		if (GUILayout.Button(StringTable.Get(StringTags.RACE), buttonOptions))
		{
			Race.mode = mode;
			Race.playerLivery = livery;
			Race.timeOfDay = timeOfDay;
			// Clearing the saved race makes the level start a fresh race instead of resuming one.
			Race.saved = null;

			screen = Screens.loading;
			Time.timeScale = 0;
			// Level index is the track choice plus one, so track 0 loads level 1.
			Application.LoadLevel(track + 1);
		}

		GUILayout.FlexibleSpace();
		
		GUILayout.EndHorizontal();
		
		GUILayout.FlexibleSpace();
		
		GUILayout.EndVertical();
		
		GUILayout.FlexibleSpace();
		
		GUILayout.EndHorizontal();
	}

	void trackMenu()
	{
		GUILayout.FlexibleSpace();
		
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		
		GUILayout.BeginVertical();

		GUILayout.BeginVertical(StringTable.Get(StringTags.TIME_OF_DAY), "Window");

		string[] buttons = new string[3];
		buttons[0] = StringTable.Get(StringTags.TOD_DAY);
		buttons[1] = StringTable.Get(StringTags.TOD_TWILIGHT);
		buttons[2] = StringTable.Get(StringTags.TOD_NIGHT);
		
		timeOfDay = GUILayout.SelectionGrid(timeOfDay, buttons, 3, buttonOptions);
		
		GUILayout.EndVertical();

		GUILayout.FlexibleSpace();

		GUILayout.BeginVertical(StringTable.Get(StringTags.TRACK), "Window");
		
		buttons = new string[3];
		buttons[0] = StringTable.Get(StringTags.TRACK_1);
		buttons[1] = StringTable.Get(StringTags.TRACK_2);
		buttons[2] = StringTable.Get(StringTags.TRACK_3);
		
		// One column, so the three tracks stack vertically, each at least 144 high.
		track = GUILayout.SelectionGrid(track, buttons, 1, GUILayout.MinHeight(144));

		GUILayout.EndVertical();

		GUILayout.FlexibleSpace();

		GUILayout.BeginHorizontal();
		
		if (GUILayout.Button(StringTable.Get(StringTags.CANCEL), buttonOptions))
		{
			screen = Screens.mainMenu;
		}
		
		if (GUILayout.Button(StringTable.Get(StringTags.OK), buttonOptions))
		{
			screen = Screens.carSelect;
		}

		GUILayout.EndHorizontal();

		GUILayout.EndVertical();
		
		GUILayout.FlexibleSpace();
		
		GUILayout.EndHorizontal();

		GUILayout.FlexibleSpace();
	}

	delegate void yesNoAction();

	/// <summary>
	/// Shared confirmation dialog. The yes button is always drawn, but the no button is left out
	/// when noAction is null. A chosen action runs during the same OnGUI pass as the click.
	/// </summary>
	void yesNo(StringTags message, StringTags yes, StringTags no, yesNoAction yesAction, yesNoAction noAction)
	{
		GUILayout.FlexibleSpace();
		
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		
		GUILayout.BeginVertical("Box", GUILayout.MaxWidth(640));
		
		GUILayout.FlexibleSpace();
		
		GUILayout.Label(StringTable.Get(message), GUILayout.MaxWidth(640));
		
		GUILayout.FlexibleSpace();
		
		GUILayout.BeginHorizontal();
		
		GUILayout.FlexibleSpace();

		if (GUILayout.Button(StringTable.Get(yes), buttonOptions))
		{
			yesAction();
		}

		if (noAction != null && GUILayout.Button(StringTable.Get(no), buttonOptions))
		{
			noAction();
		}
		
		GUILayout.FlexibleSpace();
		
		GUILayout.EndHorizontal();
		
		GUILayout.EndVertical();
		
		GUILayout.FlexibleSpace();
		
		GUILayout.EndHorizontal();

		GUILayout.FlexibleSpace();
	}

	void creditsScreen()
	{
		GUILayout.FlexibleSpace();

		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		
		GUILayout.BeginVertical("Box", GUILayout.MaxWidth(640));
		
		GUILayout.FlexibleSpace();

		// The scroll position is stored in a field because immediate-mode GUI keeps no state
		// between frames.
		creditsScroll = GUILayout.BeginScrollView(creditsScroll);
		GUILayout.Label(StringTable.Get(StringTags.CREDITS_TEXT), "Credits", GUILayout.MaxWidth(640));
		GUILayout.EndScrollView();

		GUILayout.FlexibleSpace();

		GUILayout.BeginHorizontal();
		
		GUILayout.FlexibleSpace();
		
		if (GUILayout.Button(StringTable.Get(StringTags.OK), buttonOptions))
		{
			screen = Screens.options;
		}
		
		GUILayout.FlexibleSpace();
		
		GUILayout.EndHorizontal();
		
		GUILayout.EndVertical();
		
		GUILayout.FlexibleSpace();
		
		GUILayout.EndHorizontal();

		GUILayout.FlexibleSpace();
	}

	void loadScreen()
	{
		GUILayout.BeginHorizontal("Box");
		
		GUILayout.FlexibleSpace();
		
		GUILayout.BeginVertical();
		
		GUILayout.FlexibleSpace();
		
		// The same page serves race loading and quitting; the quitting flag picks the label.
		GUILayout.Label(StringTable.Get(quitting ? StringTags.QUITTING : StringTags.LOADING), "Bold");
		
		GUILayout.FlexibleSpace();
		
		GUILayout.EndVertical();
		
		GUILayout.FlexibleSpace();
		
		GUILayout.EndHorizontal();
	}

	void socialWait()
	{
		GUILayout.BeginHorizontal("Box");
		
		GUILayout.FlexibleSpace();
		
		GUILayout.BeginVertical();
		
		GUILayout.FlexibleSpace();
		
		GUILayout.Label(StringTable.Get(StringTags.SOCIAL_WAIT), "Bold");
		
		GUILayout.FlexibleSpace();
		
		GUILayout.EndVertical();
		
		GUILayout.FlexibleSpace();
		
		GUILayout.EndHorizontal();
	}

	void socialSignIn()
	{
		GUILayout.FlexibleSpace();
		
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		
		GUILayout.BeginVertical("Box", GUILayout.MaxWidth(640));
		
		GUILayout.FlexibleSpace();
		
		GUILayout.Label(StringTable.Get(StringTags.SOCIAL_SIGN_IN), GUILayout.MaxWidth(640));
		
		GUILayout.FlexibleSpace();
		
		GUILayout.BeginHorizontal();
		
		GUILayout.FlexibleSpace();

		// The string converts to a GUIStyle by looking up that style name in the current skin.
		GUIStyle googlePlayButton = "G+ Button Large";
		
		if (GUILayout.Button(StringTable.Get(StringTags.BUTTON_SIGN_IN), googlePlayButton))
		{
			socialConnect();
		}
		
		if (GUILayout.Button(StringTable.Get(StringTags.CANCEL), buttonOptions))
		{
			socialCancel();
		}
		
		GUILayout.FlexibleSpace();
		
		GUILayout.EndHorizontal();
		
		GUILayout.EndVertical();
		
		GUILayout.FlexibleSpace();
		
		GUILayout.EndHorizontal();

		GUILayout.FlexibleSpace();
	}

	void startupError()
	{
		GUILayout.FlexibleSpace();
		
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		
		GUILayout.BeginVertical("Box");
		
		GUILayout.FlexibleSpace();
		
		GUILayout.Label(StringTable.Get(StringTags.ERROR_FATAL));
		
		GUILayout.FlexibleSpace();
		
		if (GUILayout.Button(StringTable.Get(StringTags.OK), buttonOptions))
		{
			StartCoroutine(Quit());
		}

		GUILayout.EndVertical();
		
		GUILayout.FlexibleSpace();
		
		GUILayout.EndHorizontal();

		GUILayout.FlexibleSpace();
	}

	// others

	void openOptions()
	{
		// Copies the live settings into the edit fields, so the options page opens showing the
		// current values.
		newLOD = LODManager.LOD;
		newTilt = PlayerPrefs.GetFloat(TiltPrefsKey, 1.0f);
		newStyle = PlayerPrefs.GetInt(ControlStyleKey, 0);
		screen = Screens.options;
	}

	/// <summary>
	/// Mode is set only locally; track and time of day were already zeroed by the endurance button,
	/// so RACE on car select then loads track 0 in daytime.
	/// </summary>
	void newEnduranceRace()
	{
		mode = RaceModes.TwentyFour;
		Race.saved = null;
		Race.playerLivery = 0;
		Race.timeOfDay = 0;
		screen = Screens.carSelect;
	}

	/// <summary>
	/// Resumes a saved endurance race by loading level 1 directly and skipping car select;
	/// Race.timeOfDay is not set here.
	/// </summary>
	void continueEnduranceRace()
	{
		Race.mode = RaceModes.TwentyFour;
		Race.playerLivery = loadedRace.playerLivery;
		Race.saved = loadedRace;
		screen = Screens.loading;
		Time.timeScale = 0;
		Application.LoadLevel(1);
	}

	void SetTarget(string tag)
	{
		// Called every frame from Update, so the tag lookup runs every frame.
		GameObject newTarget = GameObject.FindGameObjectWithTag(tag);
		
		if (newTarget)
		{
			// Speeds are recomputed only when the target's pose changes. For example, a target 10
			// units away with cameraTime 0.5 gives a speed of 20 units per second. Gaps of 0.01 or
			// less keep the previous speed, so a nearly finished move is not slowed almost to
			// zero.
			if (!cameraTarget || cameraTarget.position != newTarget.transform.position || cameraTarget.rotation != newTarget.transform.rotation)
			{
				cameraTarget = newTarget.transform;
				
				float value = Vector3.Distance(Camera.main.transform.position, cameraTarget.position);
				if (value > 0.01f)
				{
					cameraSpeed = value / cameraTime;
				}
				
				value = Quaternion.Angle(Camera.main.transform.rotation, cameraTarget.rotation);
				if (value > 0.01f)
				{
					cameraTurnSpeed = value / cameraTime;
				}
			}
		}
	}

	void welcomeOkay()
	{
		screen = Screens.mainMenu;
		PlayerPrefs.SetInt("Tutorials", PlayerPrefs.GetInt("Tutorials", 0) | 32);
	}

	/// <summary>
	/// The volume drops to half and one frame is yielded so the quitting page can draw. The
	/// coroutine then yields each frame until RaceSerializer reports no save in progress before
	/// calling Application.Quit.
	/// </summary>
	IEnumerator Quit()
	{
		quitting = true;
		screen = Screens.loading;
		
		AudioListener.volume = 0.5f;
		
		yield return null;
		
		while (RaceSerializer.IsSaving())
		{
			Thread.Sleep(0);
			yield return null;
		}
		
		Application.Quit();
	}

	void socialConnect()
	{
		// The timeout starts when the connect request is made, and the wait page is shown until
		// Update sees that connecting ended or the deadline passed.
		SocialManager.socialConnect();
		socialConnectTimeout = Time.time + SOCIAL_CONNECT_TIMEOUT;
		screen = Screens.socialWait;
	}

	void socialDisconnect()
	{
		SocialManager.socialDisconnect();
		screen = Screens.mainMenu;
	}

	void socialCancel()
	{
		// Cancelling closes the sign-in prompt and returns to the main menu after
		// SocialManager.socialCancel is called.
		SocialManager.socialCancel();
		screen = Screens.mainMenu;
	}
}
