using UnityEngine;
using System;

/// <summary>
/// Draws the in-game UI.
/// </summary>
public class HUD : MonoBehaviour
{
    /// <summary>
    /// Multiplying a speed in game units per second by 3.6 gives kilometres per hour, on the basis
    /// that one game unit is one metre; 10 units/s shows as 36 KPH.
    /// </summary>
    private const float GAME_UNITS_TO_KPH = 3.6f;

    /// <summary>
    /// The observed Car.
    /// </summary>
    public Car car;

    /// <summary>
    /// The four pedal and steering textures are found by tag in the instantiated control widget
    /// during Awake, not set in the inspector, so each stays null when the chosen widget has no
    /// child with that tag.
    /// </summary>
    public GUITexture acceleratorUI { get; private set; }
    public GUITexture brakeUI { get; private set; }
    public GUITexture steeringLeftUI { get; private set; }
    public GUITexture steeringRightUI { get; private set; }

    public GUITexture damageUI;             //Damage indicator bar
    public GUITexture fuelUI;               //Fuel indicator bar
    public GUITexture fuelOverlayUI;        //Fuel indicator frame
    public GUITexture tiresUI;              //Tire condition indicator bar
    public HUDElement speedometerUI;        //Speedometer
    public HUDElement timerUI;              //Race timer
    public HUDElement lapUI;                //Lap indicator when in 24-Hour
    public HUDElement positionUI;           //Position in the race
    public HUDElement aheadUI;              //Time to next position
    public HUDElement behindUI;             //Time since the position
    public HUDElement lastLapUI;            //Last lap timer
    public HUDElement statusUI;             //Save game indicator

    public Transform[] controlOptions;      //Possible control overlays to use
    public GUIText debugUI;                 //Debug frame rate counter

    private PlayerController player;        //Exposed player function

    /// <summary>
    /// Each colour is a tint on the texture; 0.5 in every channel is the neutral tint, so
    /// pressedColor at a quarter of that draws a pressed control darker and fainter.
    /// </summary>
    private Color baseColor = new Color(1f/2, 1f/2, 1f/2, 1f/2);
    private Color pressedColor = new Color(1f/4, 1f/4, 1f/4, 1f/4);
    private Color goodColor = new Color(0, 0.75f, 0.2f, 0.10f);
    private Color badColor = new Color(1f, 0, 0, 0.5f);

    /// <summary>
    /// This holds the scale last applied by ScaleUI. Awake sets it to 1 before the first call
    /// because the inspector layout is authored at scale 1.
    /// </summary>
    public float guiScale { get; private set; }

    /// <summary>Calculate the UI scale factor for the current window size.</summary>
    public static float CalcScale()
    {
        //Normally, the scale should be 1.0
        float scale = 1.0f;

        //If the screen height is really low, we'll shrink by the ratio of the
        //largest possible assets to what we can actually show.  Big iPads need
        //this.
        if (Screen.height < 360)
            scale = (float)Screen.height / 360;
        else
        {
            //Otherwise clamp the scale between 1 and 2.  We don't ever shrink
            //below 1, and we'll only scale up to 2.  This is just a compromise
            //between graphic fidelity and screen real estate.
            scale = Mathf.Clamp( Mathf.Min( Screen.width/1024f, Screen.height/600f ), 1, 2 );
        }

        // With a 320-pixel-high screen the result is 320/360 ≈ 0.89. At 1920x1080 it is min(1.875,
        // 1.8) = 1.8, and anything over 2048x1200 is capped at 2.
        return scale;
    }

    /// <summary>
    /// Awake picks and builds the control overlay, scales the HUD once and sets the titles and
    /// visibility for the race mode. Update later depends on every reference set here.
    /// </summary>
    void Awake()
    {
        //Instantiate the right control style.
        int ctl = PlayerPrefs.GetInt( MainMenu.ControlStyleKey, 0 );

        //Make sure the requested control style is in range.
        if ( ctl < 0 || ctl >= controlOptions.Length )
        {
            // A stored index outside the range of controlOptions falls back to 0, and 0 then goes
            // through the automatic choice below.
            ctl = 0;
        }

        //If doing something automatically (i.e., set up for first time), see
        //what we should be using.
        if ( ctl == 0 || ctl == 3 )
        {
            // Values 0 and 3 both mean automatic: screens taller than 424 pixels get overlay 3 and
            // smaller ones get overlay 0. This indexes controlOptions, so that array needs at
            // least four entries or the instantiate below goes out of range.
            ctl = (Screen.height > 424) ? 3 : 0;
        }

        //Instantiate the object whose name is the one we want.
        Transform controlWidget = Instantiate( controlOptions[ctl] ) as Transform;

        //If the control widget was instantiated, we need to find its elements
        //for later lookup.  (Note:  these are no longer assigned by
        //inspector!)
        if ( controlWidget )
        {
            //Parent it to ourselves.
            controlWidget.parent = transform;

            GUITexture[] guit = controlWidget.GetComponentsInChildren<GUITexture>();
            foreach ( GUITexture gt in guit )
            {
                // A texture with none of these four tags is ignored. If two textures share a tag,
                // the later one in the hierarchy wins.
                if ( gt.CompareTag( "Gas" ) )
                    acceleratorUI = gt;
                else if ( gt.CompareTag( "Brake" ) )
                    brakeUI = gt;
                else if ( gt.CompareTag( "Left" ) )
                    steeringLeftUI = gt;
                else if ( gt.CompareTag( "Right" ) )
                    steeringRightUI = gt;
            }
        }

        // Setting 1 first makes ScaleUI treat the authored sizes as the baseline. Without it
        // guiScale would start at 0 and the early-out check would compare against the wrong value.
        guiScale = 1.0f;
        // The control widget was parented to this object above, so this call scales it along with
        // the rest of the HUD.
        ScaleUI( CalcScale() );

        if ( speedometerUI && speedometerUI.title )
            speedometerUI.title.Set( StringTags.KPH );

        if ( !Race.enduranceRules )
        {
            //Hide the damage / fuel indicators -- not used in normal race
            //modes.
            if ( damageUI ) damageUI.enabled = false;
            if ( fuelUI ) fuelUI.enabled = false;
            if ( fuelOverlayUI ) fuelOverlayUI.enabled = false;
            if ( tiresUI ) tiresUI.enabled = false;
        }
        else
        {
            //Enable/disable the damage UI elements as appropriate.
            if ( fuelUI ) fuelHeight = fuelUI.pixelInset.height;
            // The full bar height is captured before Update starts shrinking the fuel bar. If it
            // were read later, it would pick up an already-shrunk value.
            if ( fuelOverlayUI ) fuelOverlayUI.color = new Color( 1f/2, 1f/2, 1f/2, 1f/4 );
        }

        if ( Race.mode == RaceModes.Practice )
        {
            //In practice mode we name the timer "personal best" and hide
            //information on the other drivers.
            if ( timerUI && timerUI.title )
                timerUI.title.Set( StringTags.PERSONAL_BEST );
            if ( lapUI ) lapUI.Enable( false );
            if ( positionUI ) positionUI.Enable( false );
            if ( aheadUI ) aheadUI.Enable( false );
            if ( behindUI ) behindUI.Enable( false );
        }
        else
        {
            if ( Race.mode == RaceModes.Quick )
            {
                //In quick race mode we name the timer "lap" and hide the lap
                //count indicator (the lapUI).
                if ( timerUI && timerUI.title )
                    timerUI.title.Set( StringTags.LAP_STATUS );
                // HUDElement.Enable hides the title as well.
                if ( lapUI )
                    lapUI.Enable( false );
            }
            else
            {
                //In timed mode we name the timer "time remaining" and label
                //the lap count indicator (the lapUI).
                if ( timerUI && timerUI.title )
                    timerUI.title.Set( StringTags.TIME_REMAINING );
                if ( lapUI && lapUI.title )
                    lapUI.title.Set( StringTags.LAPS_COMPLETE );
            }

            //Set the titles for the position indicators.
            if ( positionUI && positionUI.title )
                positionUI.title.Set( StringTags.POSITION );
            if ( aheadUI && aheadUI.title )
                aheadUI.title.Set( StringTags.AHEAD );
            if ( behindUI && behindUI.title )
                behindUI.title.Set( StringTags.BEHIND );
        }

        //Start out hiding the autosave icon, if any.
        if ( statusUI ) statusUI.Enable( false );

        if ( debugUI )
        {
            // The frame-rate window starts now, and the average only starts counting 2 seconds
            // later, so frames from the load stall stay out of the average.
            debugUI.text = string.Empty;
            windowStart = Time.time;
            avgStart = Time.time + 2.0f;
            frames = 0;
            avgFrames = 0;
        }
    }

    void Update()
    {
        //Make sure we're observing a car.
        if ( car )
        {
            //Get the player controller.
            if ( !player )
            {
                // The controller is looked up once and cached. A car without a PlayerController
                // leaves player null, so the lookup runs again every frame and the wrong-way check
                // never fires.
                player = car.GetComponent<PlayerController>();
            }

            //Get the car's speed in game units.
            float signed_speed = car.speed;

            //Color-code indicators.
            if ( acceleratorUI )
            {
                // Braking while moving backwards speeds the car up in reverse, so it lights the
                // accelerator. A negative throttle lights the brake below instead.
                if ( car.inputThrottle > 0 || (car.inputBrake > 0 && signed_speed < 0) )
                    acceleratorUI.color = pressedColor;
                else
                    acceleratorUI.color = baseColor;
            }
            if ( brakeUI )
            {
                if ( car.inputThrottle < 0 || (car.inputBrake > 0 && signed_speed >= 0) )
                    brakeUI.color = pressedColor;
                else
                    brakeUI.color = baseColor;
            }
            if ( steeringLeftUI )
            {
                if ( car.inputSteering < 0 )
                    steeringLeftUI.color = pressedColor;
                else
                    steeringLeftUI.color = baseColor;
            }
            if ( steeringRightUI )
            {
                if ( car.inputSteering > 0 )
                    steeringRightUI.color = pressedColor;
                else
                    steeringRightUI.color = baseColor;
            }
            if ( damageUI )
            {
                // The damage value runs from 0 to 1 and maps green to red. Values outside that
                // range are clamped by Color.Lerp.
                damageUI.color = Color.Lerp( goodColor, badColor, car.damage );
            }
            if ( fuelUI )
            {
                Rect r = fuelUI.pixelInset;
                if ( car.fuelRemaining >= 0.01f )
                {
                    // The bar height is proportional to the fuel left; with a 128-pixel bar, 0.25
                    // fuel draws a 32-pixel bar. Below 0.01 the bar is drawn full height and
                    // blinks instead.
                    r.height = car.fuelRemaining * fuelHeight;
                    fuelUI.pixelInset = r;
                    fuelUI.color = Color.Lerp( badColor, goodColor, car.fuelRemaining );
                }
                else
                {
                    r.height = fuelHeight;
                    fuelUI.pixelInset = r;
                    // Unscaled time keeps the blink going while the game is paused: hidden on even
                    // seconds, red on odd ones.
                    if ( Mathf.FloorToInt( Time.unscaledTime ) % 2 == 0 )
                        // Blink if empty.
                        fuelUI.color = Color.clear;
                    else
                        fuelUI.color = badColor;
                }
            }
            if ( tiresUI )
            {
                tiresUI.color = Color.Lerp( badColor, goodColor, car.tireCondition );
            }

            //Show the speedometer.
            if ( speedometerUI )
                speedometerUI.Set( (int)(signed_speed * GAME_UNITS_TO_KPH) );

            //Calculate lap timing information.  If we finished a lap in the
            //last 10 seconds, show our last lap time, or the wrong way
            //indicator if we made a bad turn, or show the current lap timer.
            if ( lastLapUI )
            {
                // The wrong-way warning takes priority over both the last-lap display and the
                // current-lap display.
                if ( player && player.wrongWay )
                {
                    lastLapUI.Enable( true );
                    if ( lastLapUI.title )
                        lastLapUI.title.Set( StringTags.BLANK );
                    lastLapUI.color = Color.red;
                    lastLapUI.Set( StringTags.WRONG_WAY );
                }
                else if ( car.lap > 0 && Time.time - car.lapStart < 10 )
                {
                    lastLapUI.Enable( true );
                    if ( lastLapUI.title )
                        lastLapUI.title.Set( StringTags.LAST_LAP );

                    // A positive diff means this lap was slower than the car's own best, shown
                    // yellow with the gap. Otherwise green marks a personal best and magenta marks
                    // a lap that is not slower than the race's best lap.
                    float diff = car.lastLap - car.bestLap;
                    if ( diff > 0 )
                    {
                        lastLapUI.color = Color.yellow;
                        lastLapUI.SetTime( car.lastLap, diff );
                    }
                    else
                    {
                        lastLapUI.color = (car.lastLap > Race.race.bestLap) ? Color.green : Color.magenta;
                        lastLapUI.SetTime( car.lastLap );
                    }
                }
                else if ( car.lap >= 0 && !car.doneRace )
                {
                    lastLapUI.Enable( true );
                    if ( lastLapUI.title )
                        lastLapUI.title.Set( StringTags.CURRENT_LAP );
                    float curLap = Time.time - car.lapStart;
                    lastLapUI.SetTime( curLap);
                    lastLapUI.color = Color.yellow;
                    // A lap of at least 1 and a waypoint past the first are needed because the
                    // comparison reads the ghost times at waypointIndex-1 and waypointIndex.
                    if (car.lap >= 1 && car.waypointIndex > 0)
                    {
                        // if time at last waypoint is less than or equal to the best, and the time at this waypoint is less than or equal to the best, we're in "gold time" so the color will be purple
                        float diffLastWaypoint = car.waypointTimes[car.waypointIndex - 1] - car.lapStart;
                        // Magenta means the previous split and the running time are both within
                        // the race-best ghost. Green means they are within the personal-best
                        // ghost.
                        if ( diffLastWaypoint <= Race.race.bestGhost[car.waypointIndex-1] &&
                             curLap <= Race.race.bestGhost[car.waypointIndex] )
                        {
                            lastLapUI.color = Color.magenta;
                        } else if ( diffLastWaypoint <= Race.race.personalBestGhost[car.waypointIndex-1] &&
                                    curLap <= Race.race.personalBestGhost[car.waypointIndex] ) {
                            lastLapUI.color = Color.green;
                        }
                    }
                }
                else
                {
                    lastLapUI.Enable( false );
                }
            }

            if ( Race.mode == RaceModes.Practice )
            {
                //Show the player's best lap time.
                if ( timerUI )
                {
                    float bl = Race.race.bestLap;
                    // A best lap of 0 or infinity means no lap has been set yet.
                    if ( bl > 0 && bl < float.PositiveInfinity )
                        timerUI.SetTime( bl );
                    else
                        timerUI.Set( StringTags.GAP_UNKNOWN );
                }
            }
            else if ( Race.mode == RaceModes.Quick )
            {
                if ( timerUI )
                {
                    //Show the fraction of laps completed / laps required instead
                    //of a time.
                    int llap = Mathf.Min( car.lap+1, Race.race.quickRaceLaps );
                    // The lap shown is one-based and capped at the total, so a finished car shows
                    // 5 / 5 rather than 6 / 5.
                    timerUI.SetFraction( llap, Race.race.quickRaceLaps );
                }
            }
            else if ( Race.mode == RaceModes.TwentyFour )
            {
                if ( lapUI )
                {
                    //Tell the player what lap they're on.  This is a 24-Hoour
                    //Race indicator only.
                    lapUI.Set( Mathf.Max(0,car.lap) );
                }
                if ( timerUI )
                {
                    //Show the race timer.
                    float timeLeft = Race.race.TimeRemaining();
                    Flags raceFlag = Race.race.flag;
                    if ( raceFlag == Flags.Checkered )
                    {
                        timerUI.Set( StringTags.CHECKERED_FLAG );
                    }
                    else if ( raceFlag == Flags.White )
                    {
                        timerUI.Set( StringTags.WHITE_FLAG );
                    }
                    else
                    {
                        timerUI.SetTime( timeLeft );
                    }
                }
            }

            //If we're running the race rather than practice, show the position
            //indicator as well.
            if ( Race.mode != RaceModes.Practice )
            {
                if ( positionUI )
                {
                    // Position is zero-based, so the leader of 8 cars shows 1 / 8.
                    positionUI.SetFraction( car.position+1, Race.race.cars.Length );
                }
                if ( aheadUI )
                {
                    if ( car.position > 0 )
                    {
                        Car ahead = Race.race.CarInPosition(car.position-1);
                        aheadUI.Enable( true );
                        // The argument order matters: the car ahead is passed first, then the car
                        // behind.
                        SetTimeDifference( aheadUI, ahead, car );
                    }
                    else
                    {
                        aheadUI.Enable( false );
                    }
                }
                if ( behindUI )
                {
                    if ( car.position+1 < Race.race.cars.Length )
                    {
                        Car behind = Race.race.CarInPosition(car.position+1);
                        behindUI.Enable( true );
                        SetTimeDifference( behindUI, car, behind );
                    }
                    else
                    {
                        behindUI.Enable( false );
                    }
                }
            }
        }

        //Show the "autosaving..." message if we're saving the game.
        if ( statusUI )
        {
            // This is checked even when no car is assigned, so the autosave notice still shows.
            if ( RaceSerializer.IsSaving() )
            {
                statusUI.Set( StringTags.AUTOSAVING );
                statusUI.Enable( true );
            }
            else
            {
                statusUI.Enable( false );
            }
        }

        //Calculate actual and average FPS if the debugging framecounter is
        //enabled.
        if ( debugUI )
        {
            // While the game is paused, frames are not counted, but the window keeps moving, so
            // the fps reading drops.
            if ( Time.timeScale > 0 )
            {
                ++frames;
                if ( Time.time >= avgStart )
                    ++avgFrames;
            }
            if ( Time.time - windowStart > 1.0f )
            {
                fps = frames / (Time.time - windowStart);
                // The minimum ignores the first 3 seconds of play. minFPS starts at 9999, so no
                // text is shown until a real minimum has been recorded.
                if ( Time.time > 3.0f && fps < minFPS )
                    minFPS = fps;
                frames = 0;
                windowStart = Time.time;

                // This is the shared builder; HUDElement also resets and uses it, so its contents
                // only last until the next ToString call.
                stringBuilder.Length = 0;
                if ( minFPS < 1000 ) stringBuilder.AppendFormat("fps: {0,4:F1} avg: {1,4:F1} min: {2,4:F1}", fps, avgFrames / (Time.time - avgStart), minFPS);

                if ( watch[0] != 0f || watch[1] != 0f || watch[2] != 0f )
                    stringBuilder.AppendFormat("\nwatch: {0:F2} {1:F2} {2:F2}", watch[0], watch[1], watch[2]);
                debugUI.text = stringBuilder.ToString();
            }
        }
    }

    /// <summary>Set the value of a distance difference between "gui"'s two driving cars.</summary>
    private static void SetTimeDifference( HUDElement gui, Car ahead, Car behind )
    {
        // The gap starts as the raw lap difference and drops by one when the car behind is on the
        // same lap distance or further round. Example: laps 3 and 2 with the behind car at
        // waypoint 7 against the ahead car at waypoint 2 gives 0, which is shown as a time instead
        // of laps.
        int llap = ahead.lap - behind.lap;
        if ( behind.waypointIndex > ahead.waypointIndex )
        {
            //Special case where the ahead vehicle just passed the start/finish
            //area, but the behind vehicle has not.
            --llap;
        }
        else if ( behind.waypointIndex == ahead.waypointIndex )
        {
            //Special case where they're going through the same checkpoint
            //trigger.  In this case we compare the scalar (unsigned) distace
            //from the checkpoint to see who's behind.  Also a special case
            //catching crossing the startline/finish area.
            Vector3 d1 = ahead.waypoint.transform.position - ahead.transform.position;
            // Comparing squared distances avoids square roots. The smaller value is closer to the
            // shared waypoint.
            float x1 = Vector3.SqrMagnitude( d1 );
            Vector3 d2 = behind.waypoint.transform.position - behind.transform.position;
            float x2 = Vector3.SqrMagnitude( d2 );
            if ( x2 < x1 )
            {
                //Behind is actually physically ahead (just not in the standings)
                --llap;
            }
        }

        if ( llap > 0 )
        {
            StringTags string_tag = llap == 1 ? StringTags.LAP : StringTags.LAPS;
            gui.Set( llap, string_tag );
        }
        else
        {
            // The gap is 0 or less in laps, so it is shown as time. A negative result means the
            // gap is unknown.
            float time = CalculateTimeGap( ahead, behind );
            if ( time < 0 )
                gui.Set( StringTags.GAP_UNKNOWN );
            else
                gui.SetTime( time );
        }
    }

    /// <summary>Calculate the gap between a leading and a trailing car, in
    /// seconds, or a negative value if it is unknown.</summary>
    public static float CalculateTimeGap( Car ahead, Car behind )
    {
        // Not started
        if( behind.lap < 0 ) return -1f;

        // Lap diff moving ahead
        if ( ahead.lap > behind.lap && ahead.waypointIndex >= behind.waypointIndex )
            return behind.lap>0 ? behind.lastLap : -1f; // no lastlap if behind.lap==0

        // Times at the last waypoint the behind car passed
        int behindIndex = behind.waypointIndex - 1;
        // Waypoint 0 wraps round to the last waypoint of the previous lap.
        if( behindIndex < 0 )
            behindIndex = behind.waypointTimes.Length - 1;
        float pastBehindTime = behind.waypointTimes[behindIndex];
        float pastAheadTime  =  ahead.waypointTimes[behindIndex];
        // This is how much later the car behind reached the last waypoint it passed, measured
        // against the car ahead.
        float pastDeltaTime = pastBehindTime - pastAheadTime;

        // Different waypoints: use the time since the ahead car passed the
        // behind car's next waypoint, if that is larger
        if (ahead.waypointIndex != behind.waypointIndex) {
            // If the car ahead passed the behind car's next waypoint longer ago than the split,
            // the time since then is the lower bound on the gap.
            float aheadNextTime = ahead.waypointTimes[behind.waypointIndex];
            float now = Time.time;
            if (now - aheadNextTime > pastDeltaTime)
                pastDeltaTime = now - aheadNextTime;
        }

        // Correct by the behind car's own timing between the waypoints
        if (behind.lap >= 1) {
            int last_ahead_wp = behindIndex;
            int last_behind_wp = behind.waypointIndex;
            int ahead_wp = ahead.waypointIndex;
            float ahead_past_time = Time.time - ahead.waypointTimes[last_ahead_wp];
            // The 5-second allowance added to the behind car's own segment time means only longer
            // delays reduce the gap.
            float behind_time = behind.waypointTimes[ahead_wp] - behind.waypointTimes[last_behind_wp] + 5f;

            float delay = ahead_past_time - behind_time;
            if (delay > 0) { // that means I have slower time than what I think
                 pastDeltaTime -= delay;
            }
        }

        return pastDeltaTime;
    }

    /// <summary>Scale the heads-up display to the requested pixel scale factor.</summary>
    private void ScaleUI( float scale )
    {
        // Scale changes under 0.001 are skipped. The scaling multiplies the current sizes, so
        // running it again would compound them.
        if ( Mathf.Abs( scale - guiScale ) < 0.001f )
            return;

        //Adjust everything that has an angle offset, font size, or pixel inset.
        guiScale = scale;

        GUIElement[] e = GetComponentsInChildren<GUIElement>();
        foreach ( GUIElement ge in e )
        {
            GUIText gt = ge as GUIText;
            if ( gt )
            {
                Vector2 p = gt.pixelOffset;
                p.x = Mathf.Round( scale * p.x );
                p.y = Mathf.Round( scale * p.y );
                gt.pixelOffset = p;
                // The font size is truncated rather than rounded, so a size of 15 at scale 1.5
                // becomes 22.
                gt.fontSize = (int)(scale * gt.fontSize);
            }
            else
            {
                // Any GUIElement that is not a GUIText is assumed to be a GUITexture here.
                GUITexture gi = ge as GUITexture;
                Rect r = gi.pixelInset;
                r.x = Mathf.Round( scale * r.x );
                r.y = Mathf.Round( scale * r.y );
                r.size = new Vector2( Mathf.Round( scale * r.size.x ), Mathf.Round( scale * r.size.y ) );
                gi.pixelInset = r;
            }
        }

        HUDElement[] he = GetComponentsInChildren<HUDElement>();
        foreach ( HUDElement h in he )
        {
            // Shadows run last because their offsets come from the already-scaled text size and
            // offset.
            h.PostScale();
        }
    }

    /// <summary>Used for calculating wall clock time.</summary>
    public static float[] watch = new float[3];
    /// <summary>Used to prepare a frame counter.</summary>
    public static System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
    /// <summary>Used to make a frame counter.</summary>
    private float windowStart;
    /// <summary>Used to make a frame counter.</summary>
    private int frames;
    /// <summary>Used to make a frame counter.</summary>
    private float avgStart;
    /// <summary>Used to make a frame counter.</summary>
    private int avgFrames;
    /// <summary>Used to make a frame counter.</summary>
    private float fps;
    /// <summary>Used to make a frame counter.</summary>
    private float minFPS = 9999f;
    /// <summary>Default size of the fuel indicator.  Used during fuel level update to scale indicator.</summary>
    private float fuelHeight = 128;
}
