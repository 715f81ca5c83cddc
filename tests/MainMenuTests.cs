/*
 * Drives the main menu scene through Play's simulated input and checks what each path leaves in
 * the shared statics, the prefs and the loaded level. Play.Menu resets the first-show flag, the
 * Social and Tutorials prefs and the touches, then loads level 0. Press, Slide and Frames each
 * advance the player loop. Shows matches drawn text either plain or in brackets. Statics outlive
 * each test, so every test first sets the values it relies on.
 */
using UnityEngine;
using System;
using System.IO;
using System.Linq;
using Xunit;

public class MainMenuTests
{
	[Fact]
	public void ModeTrackAndCarLeadToTheRace()
	{
		// Livery 3 is set here so the later check can show the quick-race path ending with livery
		// 0.
		LODManager.LOD = 3;
		Race.playerLivery = 3;
		Play.Menu();
		Play.Press(StringTags.MODE_QUICK_RACE);
		Play.Press(StringTags.TOD_NIGHT);
		Play.Press(StringTags.TRACK_3);
		Play.Press(StringTags.OK);
		// Cancel after OK steps back a screen, where the Night and Track 3 picks are expected to
		// still carry the star.
		Play.Press(StringTags.CANCEL);
		Assert.True(Play.Shows("[Day] [Twilight] [Night]*"));
		Assert.True(Play.Shows("[Track 1] [Track 2] [Track 3]*"));
		Play.Press(StringTags.OK);
		Play.Press(StringTags.NEXT);
		// A stale save is planted so the check below can show that starting a quick race clears
		// it.
		Race.saved = new RaceProxy();
		Play.Press(StringTags.RACE);

		Assert.Equal(3, Application.loadedLevel);
		// The level is expected to be built with time stopped, at scale 0, and to run at scale 1
		// afterwards.
		Assert.Equal(0, Play.timeScaleAtLoad);
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(350, Camera.main.farClipPlane);
		Assert.Equal(RaceModes.Quick, Race.mode);
		Assert.Equal(0, Race.playerLivery);
		// Night is third in the Day, Twilight, Night list, so time of day is index 2.
		Assert.Equal(2, Race.timeOfDay);
		Assert.Null(Race.saved);
	}

	[Fact]
	public void OptionsOkStoresTheChangesAndReloadsForANewLevel()
	{
		LODManager.LOD = 2;
		PlayerPrefs.SetFloat(MainMenu.TiltPrefsKey, 1.0f);
		PlayerPrefs.SetInt(MainMenu.ControlStyleKey, 0);
		Play.Menu();
		Play.Press(StringTags.OPTIONS);
		Assert.True(Play.Shows("slider 1: 2"));
		// 1.26 on the tilt slider is shown and stored rounded to one decimal, 1.3.
		Play.Slide(2, 1.26f);
		Assert.True(Play.Shows("1.3"));
		// The steer-left style hides the tilt instructions and is stored as control style 1.
		Play.Press(StringTags.CONTROL_STEER_LEFT);
		Assert.False(Play.Shows(StringTags.TILT_INSTRUCTIONS));
		Play.Press(StringTags.OK);
		Assert.Equal(1.3f, PlayerPrefs.GetFloat(MainMenu.TiltPrefsKey, 0));
		Assert.Equal(1, PlayerPrefs.GetInt(MainMenu.ControlStyleKey, 0));
		Assert.True(Play.Shows(StringTags.MODE_QUICK_RACE));

		// Changing LOD from 2 to 4 must add exactly one scene load, and that load is level 0.
		int loads = Play.loads;
		Play.Press(StringTags.OPTIONS);
		Play.Slide(1, 4);
		Play.Press(StringTags.OK);
		Assert.Equal(4, LODManager.LOD);
		Assert.Equal(loads + 1, Play.loads);
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void OptionsDefaultRestartNoticeCancelAndCredits()
	{
		QualitySettings.antiAliasing = 0;
		LODManager.LOD = 3;
		PlayerPrefs.SetFloat(MainMenu.TiltPrefsKey, 1.0f);
		PlayerPrefs.SetInt(MainMenu.ControlStyleKey, 0);
		Play.Menu();
		// Releasing the Menu key opens the options screen without any button press.
		Input.keyUp = KeyCode.Menu;
		Play.Frames(2);
		Assert.True(Play.Shows(StringTags.LOD_INSTRUCTIONS));
		Play.Slide(1, 5);
		Assert.True(Play.Shows(StringTags.LOD_RESTART));
		// The first Default button resets LOD to LODManager.Calculate(); the second one, pressed
		// with nth 2, resets tilt to 1.0.
		Play.Press(StringTags.OPT_DEFAULT);
		Assert.True(Play.Shows("slider 1: " + LODManager.Calculate()));
		Play.Slide(2, 0.5f);
		Play.Press(StringTags.OPT_DEFAULT, 2);
		Assert.True(Play.Shows("1.0"));
		Play.Slide(2, 1.8f);
		// Cancel drops the pending edits, so the stored LOD 3 and tilt 1.0 survive.
		Play.Press(StringTags.CANCEL);
		Assert.Equal(3, LODManager.LOD);
		Assert.Equal(1.0f, PlayerPrefs.GetFloat(MainMenu.TiltPrefsKey, 0));

		Play.Press(StringTags.OPTIONS);
		Assert.True(Play.Shows("slider 1: 3"));
		Play.Press(StringTags.CREDITS);
		Assert.True(Play.Shows(StringTags.CREDITS_TEXT));
		Play.Press(StringTags.OK);
		Assert.True(Play.Shows(StringTags.LOD));
	}

	[Fact]
	public void EnduranceStartsANewRaceOrContinuesTheSave()
	{
		// The new folder holds no save, so Continue falls through to car selection.
		string save = Play.NewSaveFolder();
		Play.Menu();
		Play.Press(StringTags.MODE_ENDURANCE_RACE);
		Play.Press(StringTags.CONTINUE);
		Assert.True(Play.Shows(StringTags.SELECT_CAR));
		Play.Press(StringTags.CANCEL);
		Assert.True(Play.Shows(StringTags.MODE_ENDURANCE_RACE));

		// With an unreadable save, the menu only has to reach the endurance intro and accept
		// Continue and Cancel.
		File.WriteAllText(save, "<RaceProxy><raceTime>x");
		Play.Press(StringTags.MODE_ENDURANCE_RACE);
		Assert.True(Play.Shows(StringTags.INTRO_ENDURANCE));
		Play.Press(StringTags.CONTINUE);
		Play.Press(StringTags.CANCEL);

		RaceSerializer.SaveRace(new RaceProxy { playerLivery = 2, raceTime = 100 });
		// SaveRace finishes in the background, and spinning on IsSaving keeps the menu from
		// reading a partial file.
		while (RaceSerializer.IsSaving()) { }
		Play.Press(StringTags.MODE_ENDURANCE_RACE);
		// Restart only asks for confirmation, so cancelling it leaves the save for Continue to
		// load.
		Play.Press(StringTags.RESTART);
		Assert.True(Play.Shows(StringTags.ENDURANCE_RESTART));
		Play.Press(StringTags.CANCEL);
		Play.Press(StringTags.CONTINUE);

		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal(RaceModes.TwentyFour, Race.mode);
		Assert.Equal(2, Race.playerLivery);
		Assert.Equal(100, Race.saved.raceTime);
	}

	[Fact]
	public void FirstStartAsksToSignInAndWelcomesOnce()
	{
		// Social -1 is the state that brings up the sign-in prompt on first start.
		Play.Menu(firstStart: true, social: -1, tutorials: 1);
		Assert.True(Play.Shows(StringTags.SOCIAL_SIGN_IN));
		Play.Press(StringTags.CANCEL);
		Assert.Equal(0, SocialManager.getPreference());
		Assert.True(Play.Shows(StringTags.TUTORIAL_MAIN));
		Play.Press(StringTags.OK);
		Assert.Equal(33, PlayerPrefs.GetInt("Tutorials", 0));
		// Reloading level 0 without Play.Start must go straight to the main menu, so the prompts
		// appear only once.
		Play.Load(0);
		Assert.True(Play.Shows(StringTags.MODE_QUICK_RACE));
	}

	[Fact]
	public void FirstStartConnectsWhenSignedInBeforeAndSignsOut()
	{
		Play.Menu(firstStart: true, social: 1);
		Play.Frames(1);
		Assert.True(SocialManager.social);
		Play.Press("Social");
		Assert.True(Play.Shows(StringTags.SOCIAL_SIGN_OUT));
		Play.Press(StringTags.BUTTON_SIGN_OUT);
		Assert.False(SocialManager.social);
		Assert.Equal(0, SocialManager.getPreference());
		Assert.True(Play.Shows("[Social off]"));
	}

	[Fact]
	public void AFailedSignInShowsTheErrorOnce()
	{
		// The flag is cleared only after Press has run its frames, so only the first sign-in
		// attempt fails.
		Social.localUser.fails = true;
		Play.Menu();
		Play.Press("Social off");
		Play.Press(StringTags.BUTTON_SIGN_IN);
		Social.localUser.fails = false;
		Assert.True(Play.Shows(StringTags.SOCIAL_ERROR));
		Play.Press(StringTags.OK);
		Assert.True(Play.Shows(StringTags.MODE_QUICK_RACE));
		Assert.False(SocialManager.social);
		Play.Press("Social off");
		Play.Press(StringTags.BUTTON_SIGN_IN);
		Assert.True(SocialManager.social);
		Assert.Equal(1, SocialManager.getPreference());
	}

	[Fact]
	public void AFailedGenuineCheckIsFatalOnceSignInWasDeclined()
	{
		// With Application.genuine false and sign-in declined (social 0), first start shows the
		// fatal error, and OK quits.
		Play.Menu(firstStart: true, social: 0);
		Assert.True(Play.Shows(StringTags.ERROR_FATAL));
		Play.Press(StringTags.OK);
		Assert.True(PlayerLoop.quit);

		Application.genuine = true;
		Play.Menu(firstStart: true, social: 0);
		Application.genuine = false;
		Assert.True(Play.Shows(StringTags.MODE_QUICK_RACE));
	}

	[Fact]
	public void IconsOpenTheServiceViewsAndHideAWhile()
	{
		Play.Menu();
		SocialManager.social = true;
		Play.Frames(1);
		// The views are detected through console output, and the writer is restored before any
		// assertion can throw.
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		Play.Press("Leaderboards");
		// Opening a view hides the icons, and they come back after 150 frames.
		Assert.False(Play.Shows("Achievements"));
		Play.Frames(150);
		Play.Press("Achievements");
		Console.SetOut(console);
		Assert.Contains("leaderboards", output.ToString());
		Assert.Contains("achievements", output.ToString());
	}

	[Fact]
	public void QuitWaitsForTheSaveThenQuits()
	{
		Play.Menu();
		// Audio fades in: it is near silent on load and at full volume after 60 frames.
		Assert.True(AudioListener.volume < 0.1f);
		Play.Frames(60);
		Assert.Equal(1, AudioListener.volume);

		// The pipe blocks the save just started until the test reads it, so quitting has to wait.
		string save = Play.HoldSaves();
		RaceSerializer.SaveRace(new RaceProxy());
		Play.Press("X");
		Play.Frames(30);
		Assert.True(Play.Shows(StringTags.QUITTING));
		Assert.Equal(0.5f, AudioListener.volume);
		Assert.False(PlayerLoop.quit);
		// Reading the pipe lets the save finish; the game quits one frame after IsSaving turns
		// false.
		File.ReadAllText(save);
		while (RaceSerializer.IsSaving()) { }
		Play.Frames(1);
		Assert.True(PlayerLoop.quit);
	}

	[Fact]
	public void TheCameraMovesToMainOrTheChosenCar()
	{
		Race.playerLivery = 0;
		Play.Menu();
		Play.Frames(40);
		Transform camera = Camera.main.transform, main = GameObject.FindGameObjectWithTag("MM_Main").transform;
		Assert.True(camera.position == main.position && camera.rotation == main.rotation);
		Play.Press(StringTags.MODE_TIME_TRIAL);
		Play.Press(StringTags.OK);
		// Previous from livery 0 must bring the camera to the MM_3 marker within 40 frames.
		Play.Press(StringTags.PREVIOUS);
		Play.Frames(40);
		Assert.True(camera.position == GameObject.FindGameObjectWithTag("MM_3").transform.position);
	}

	[Fact]
	public void EveryTagHasATextOfItsOwn()
	{
		// Distinct fails if any two tags, BLANK included, share a text.
		string[] texts = Enum.GetValues<StringTags>().Select(StringTable.Get).ToArray();
		Assert.Equal("", StringTable.Get(StringTags.BLANK));
		Assert.Equal(texts.Length, texts.Distinct().Count());
	}
}
