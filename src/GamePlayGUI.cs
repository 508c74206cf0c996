/*
 * Runs the in-level heads-up display and session flow for a driving game. Awake activates the
 * chosen vehicle. Start sets the level timer, lighting, terrain detail and camera culling from
 * saved preferences, then finds the scene's UI objects by name and wires their listeners. Each
 * frame Update branches on the static gameState: in PLAY it turns wheel, tilt or arrow input into
 * PlayerCarScript.xAxis, counts time, refreshes the labels and fails the run when time is up; the
 * other states freeze the vehicle and open a dialog. Buttons, toggles, collisions and the finish
 * trigger call back in, so Start must run first to fill the references they use.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

[System.Serializable]
public class GamePlayGUI : MonoBehaviour, IDragHandler
{


    /// <summary>
    /// One-shot clips played through this component's own AudioSource (the audio property), not
    /// through the vehicle's engine source held in Audio.
    /// </summary>
    public AudioClip ClickSound;
    public AudioClip GearSound;
    public AudioClip PowerGearSound;
    public AudioClip HandBrakeApplied;
    public AudioClip HandBrakeReleased;
    bool showHelpScreen = true;
    /// <summary>
    /// Identifies which control fired; the lambdas in Start and AddEventListener each capture one
    /// value, so a single handler can branch on it.
    /// </summary>
    public enum ButtonID { CAMERA, SETTINGS, PAUSE, ACCELERATOR, BRAKE, RIGTH_ARROW, LEFT_ARROW, RESET }
    /// <summary>
    /// The CAMERA button cycles ORBIT, INTERNAL, FOLLOW and back to ORBIT; BUMPER is never reached
    /// by the code here.
    /// </summary>
    public enum CameraView { BUMPER, FOLLOW, ORBIT, INTERNAL }
    /// <summary>
    /// Guards the LEVEL_COMPLETE branch of Update so grading, saving and the dialog happen once,
    /// even though that state persists across frames.
    /// </summary>
    bool Animated = false;
	/// <summary>
	/// Gears 1 to 3 go forward and 4 is reverse, set by OnToggleValueChanged; static, so other code
	/// can read it without a reference to this component.
	/// </summary>
	public static int CurrentGear = 1;

	/// <summary>
	/// 1 when the 2wd toggle is on, 2 for 4wd; Start resets it to 2.
	/// </summary>
	public static int CurrentPwrGear = 1;
	/// <summary>
	/// Holds one of the AppLevelData steering, accelerometer or arrows values, loaded in Start;
	/// Update compares it every frame to choose the input path.
	/// </summary>
	public static string ControlType = string.Empty;
	/// <summary>
	/// One-shot request flag: when Update finds it true, it clears it, shows UIBlockingTxt and
	/// schedules DisableBlockingText two seconds later.
	/// </summary>
	public static bool AnimateBlockingTxt = false;


    //UI Handling
    Button UICameraBtn;
    /// <summary>
    /// These UI fields are filled in Start by GameObject.Find on fixed object names, not from the
    /// inspector, so renaming those scene objects breaks the lookups.
    /// </summary>
    Button UISettingsBtn;
    Button UIPauseBtn;
    Button UIResetBtn;
    Image UISteeringImg;
    Image UIPitchImg;
    Image UIRollImg;
    Image UIRightArrowImg;
    Image UILeftArrowImg;            
    Image UIHandBrakeImg;
    /// <summary>
    /// Sprites swapped onto UIHandBrakeImg by OnHandBrakeValueChanged.
    /// </summary>
    public Sprite UIHandBrakeOffSp;
    public Sprite UIHandBrakeOnSp;
    /// <summary>
    /// Public, but Start overwrites it with the object found as WinchTgl.
    /// </summary>
    public Toggle UIWinchTgl; 

    Text UITimerTxt;
    Text UIPitchTxt;
    Text UIRollTxt;
    Text UISpeedoMeterTxt;
    public Text UIReward1Txt;
    public Text UIReward2Txt;
    public GameObject UIBlockingTxt;
    EventTrigger UIAcceleratorTrigger;
    EventTrigger UIBrakeTrigger;
    EventTrigger UIRightArrowTrigger;
    EventTrigger UILeftArrowTrigger;
    /// <summary>
    /// Pause and end-of-run paths hide MainUI and show DialogsUI, settings shows SettingsScreen
    /// instead, and Resume restores MainUI.
    /// </summary>
    public GameObject MainUI;
    public GameObject DialogsUI;
    public GameObject SettingsScreen;
    public GameObject HelpScreenUI; 
    /// <summary>
    /// DialogAnimator's Start bool drives the shared dialog layer, while the Open bool of the
    /// pause, complete or failed animator picks which panel shows.
    /// </summary>
    public Animator DialogAnimator;
    public Animator pauseAnimator;
    public Animator levelCompleteAnimator;
    public Animator levelFailedAnimator;
    public Text levelFailedTitle;   
    public Animator CameraInfoAnimator;
    public Text CameraNoText;
    public Text CameraNameText;


    //SteeringWheel Calculaction
    float maximumAngle = 500.0f;
    Vector2 deltaPivot = Vector2.zero;
    /// <summary>
    /// Degrees per second the wheel springs back toward zero after it is released.
    /// </summary>
    float wheelFreeSpeed = 300.0f;
    /// <summary>
    /// Current wheel rotation in degrees, kept within plus or minus maximumAngle; the steering
    /// output is -0.08 times this value.
    /// </summary>
    float wheelAngle = 0;
    bool wheelBeingHeld = false;
    /// <summary>
    /// A fraction of screen height here; Start replaces it with a pixel size of 0.4 times the
    /// height.
    /// </summary>
    float wheelSize = 0.8f;
    /// <summary>
    /// Rectangle in GUI coordinates (origin top-left), used for the hit test when a touch begins.
    /// </summary>
    Rect wheelPosition;
    /// <summary>
    /// The same wheel centre in touch coordinates (origin bottom-left), so it can be compared with
    /// Touch.position.
    /// </summary>
    Vector2 wheelCenter;
    /// <summary>
    /// Angle from screen-up to the finger on the previous frame; the wheel turns by the difference
    /// between this and the new angle.
    /// </summary>
    float wheelTempAngle;
    /// <summary>
    /// fingerId of the touch holding the wheel; -1 until a touch grabs it.
    /// </summary>
    int touchId = -1;

    /// <summary>
    /// Indexed by AppLevelData.SelectedVehicleInd; Awake activates only that entry and leaves the
    /// others as the scene has them.
    /// </summary>
    public GameObject[] VehiclesArr;
	PlayerCarScript PlayerScript; 
  
    //steer control handling   
    int SteerSensitivity = 70; 
    /// <summary>
    /// -1 while the left arrow is held, 1 for the right arrow, 0 otherwise; set by the pointer
    /// handlers.
    /// </summary>
    public int ArrowSteer = 0;
    /// <summary>
    /// Lerp factors that grow while an arrow is held or released; each resets to 0 when the other
    /// phase starts.
    /// </summary>
    float ArrowSteerTimer = 0;
    float ArrowSteerDownTimer = 0;

    //sound Handling
    public static AudioSource Audio;

    //external scripts
    Transform Winch;
    Winch WinchScript;

    //game handling
    Transform mtransform;
    /// <summary>
    /// Countdown length in seconds for career levels and 0 in freestyle; Resume extends it by the
    /// time spent paused.
    /// </summary>
    float TimeDuration;
    /// <summary>
    /// Seconds left in career mode or seconds elapsed in freestyle; also used to grade stars.
    /// </summary>
    float TimeRemaining;
    /// <summary>
    /// Whole seconds since level load, recorded when pause or settings opens.
    /// </summary>
    int PauseTime;
    int CompletedInTime;
    /// <summary>
    /// Static, so the collision callbacks and other scripts share the current state that Update
    /// branches on.
    /// </summary>
    public static GameState gameState;
    AppLevelData AppData;

    //camerahandling
    CameraView cameraView;
    GameObject MainCamera;
    GameObject InternalCamera;
    SmoothFollow2 SmoothFollowScript;
    TPCamera TPCameraScript;

    //engine sound pitch per gear
    float PowerPitch = 1.2f;
    float AccelerationPitch = 1.0f;
    float FastAccelerationPitch = 0.9f;

    //environment
    public Material DesertSkybox;
    public Material MoonShineSkybox;
    public GameObject DirectionalLight;
    public GameObject LoadingScreen;
    Vector2 firstTouch;
    bool GearChange;
    bool PwrGearChange;
    public GameObject LevelObjects;
    public GameObject TreesObj;
    public GameObject GrassAndShrubsObj;


    public void Awake()
    {       
        // The saved index must be a valid VehiclesArr index; mtransform, cached here, is the
        // vehicle every later method drives.
        VehiclesArr [AppLevelData.SelectedVehicleInd].SetActive(true);
        mtransform = VehiclesArr [AppLevelData.SelectedVehicleInd].transform;
       
        // Called in Awake so it runs before Start, which looks the camera up by the name Main
        // Camera.
        TPCamera.UseExistingOrCreateNewMainCamera();
    }


    public void Start()
    {

        // Game time and physics stay frozen until DisableHelpScreen sets timeScale back to 1, so
        // the run waits on the help screen.
        Time.timeScale = 0;
        // Labels refresh every 0.1 s instead of every frame; this replaces the field's default
        // value.
        Delay = 0.1f;     
        Delay_Timer = 0;
        
        // Created once here and cleared with Length = 0 before each label refresh.
        RollSb = new System.Text.StringBuilder();
		PitchSb = new System.Text.StringBuilder ();
        TimeSb = new System.Text.StringBuilder();
        SpeedoMeterSb = new System.Text.StringBuilder();


        // handle selected levels time duration
        if (AppLevelData.Game_Mode == AppLevelData.GameMode.FREESTYLE) TimeDuration = 0.0f;
        else
            switch (AppLevelData.SelectedLevelInd)
            {

                // Each career level gets its listed time plus 10 seconds, for example 310 s for
                // level 1; an index without a case leaves TimeDuration at 0.
                case 1:
                    TimeDuration = 300.0f + 10.0f;
                    break;

                case 2:
                    TimeDuration = 450.0f + 10.0f;
                    break;

                case 3:
                    TimeDuration = 470.0f + 10.0f;
                    break;

                case 4:
                    TimeDuration = 550.0f + 10.0f;
                    break;

                case 5:
                    TimeDuration = 540.0f + 10.0f;                   
                    break;

                case 6:
                    TimeDuration = 500.0f + 10.0f;
                    break;

                case 7:
                    TimeDuration = 530.0f + 10.0f;
                    break;

                case 8:
                    TimeDuration = 490.0f + 10.0f;
                    break;

                case 9:
                    TimeDuration = 520.0f + 10.0f;
                    break;

                case 10:
                    TimeDuration = 620.0f + 10.0f;
                    break;

                case 11:
                    TimeDuration = 500.0f + 10.0f;
                    break;

                case 12:
                    TimeDuration = 520.0f + 10.0f;
                    break;

                case 13:
                    TimeDuration = 700.0f + 10.0f;
                    break;

                case 14:
                    TimeDuration = 960.0f + 10.0f;
                    break;
               

            }       
               

        // set skyboxe, ambience and lights per Day/Night mode      
        if (AppLevelData.DayNight_Mode == AppLevelData.DayNightMode.NIGHT)
        {
            // Night mode: no fog, the night skybox, flat grey ambient light and the directional
            // light turned off.
            RenderSettings.fog = false;
            RenderSettings.skybox = MoonShineSkybox;
            RenderSettings.ambientLight = new Color(0.274f, 0.274f, 0.274f);
            DirectionalLight.SetActive(false);

        }
        else
        {
            bool showDesertEnvironment = false;
            bool showSnowEnvironment = false;
            bool showApocalypseEnvironment = false;

            // All day scenes share the desert skybox; only the ambient colour differs between
            // them.
            RenderSettings.skybox = DesertSkybox;
            // Chooses the day ambient colour by scene build index: 2, 3, 4, 7, 9 and 10 are
            // desert, 5 and 6 are snow, and any other index is apocalypse.
            switch (Application.loadedLevel)
            {

                case 2:
                    showDesertEnvironment = true;
                    break;
                case 3:
                    showDesertEnvironment = true;
                    break;
                case 4:
                    showDesertEnvironment = true;
                    break;
                case 7:
                    showDesertEnvironment = true;
                    break;
                case 9:
                    showDesertEnvironment = true;
                    break;

                case 10:
                    showDesertEnvironment = true;
                    break;


                default:

                    if (Application.loadedLevel == 5 || Application.loadedLevel == 6)
                        showSnowEnvironment = true;
                    else
                        showApocalypseEnvironment = true;

                    break;

            }

            
            // Exactly one of the three flags is true, so exactly one of these ambient assignments
            // runs.
            if (showDesertEnvironment)
            // DESERT ENVIRONMENT
            RenderSettings.ambientLight = new Color(0.7138f, 0.545f, 0.447f);

            if (showSnowEnvironment)
            //SNOW ENVIRONMENT
            RenderSettings.ambientLight = new Color(0.5764f, 0.545f, 0.5726f);

            if (showApocalypseEnvironment)
            // APOCALYPSE ENVIRONMENT
            RenderSettings.ambientLight = new Color(0.7333f, 0.479f, 0.338f);

            DirectionalLight.SetActive(true);
        }
        

        // set terrain graphical features
        Terrain.activeTerrain.basemapDistance = 10000;
        // The stored quality value is used directly as the heightmap pixel error. For trees and
        // grass, only the stored string false sets the draw distance to 0; any other value keeps
        // them visible.
        Terrain.activeTerrain.heightmapPixelError = PlayerPrefs.GetInt(AppLevelData.GRAPHICS_QUALITY_KEY, AppLevelData.QUALITY_MEDIUM_VALUE);
        Terrain.activeTerrain.treeDistance = (PlayerPrefs.GetString(AppLevelData.TREES_ENABLED_KEY, "true").Equals("false") ? 0 : 1000);
        Terrain.activeTerrain.detailObjectDistance = (PlayerPrefs.GetString(AppLevelData.GRASS_ENABLED_KEY, "true").Equals("false") ? 0 : 250);
		AppLevelData.DustEnabled = (PlayerPrefs.GetString (AppLevelData.DUST_ENABLED_KEY, "true").Equals ("false") ? false : true);
        TreesGrassOnOff();

        // camera clipping
        float[] clipingLayer = new float[32] { 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 
            0f, 450f, 250f, 100f, 950f, 350f, 0f, 0f, 
            0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 
            0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, };        
        // One cull distance per layer, 32 in all; 0 leaves a layer at the camera's far clip plane,
        // so only layers 9 to 13 are cut early, at 450, 250, 100, 950 and 350 units.
        Camera.main.layerCullDistances = clipingLayer;

        // Audio is the vehicle's source; EnableAudio switches it on 0.5 s later, while the saved
        // volume (default 1) is applied at once.
        Audio = mtransform.audio;
        Invoke("EnableAudio", 0.5f);
        Audio.volume = PlayerPrefs.GetFloat(AppLevelData.AUDIO_VOLUME_KEY, 1.0f);   
        AppLevelData.GameStart = false;

        //UI Handling
        UICameraBtn =(Button)GameObject.Find("CameraBtn").GetComponent(typeof(Button));
        // GameObject.Find sees only active objects, so each named object must exist and be active
        // when Start runs, or the GetComponent call throws.
        UISettingsBtn = (Button)GameObject.Find("SettingsBtn").GetComponent(typeof(Button));
        UIPauseBtn = (Button)GameObject.Find("PauseBtn").GetComponent(typeof(Button));
        UIResetBtn = (Button)GameObject.Find("ResetBtn").GetComponent(typeof(Button));

        UITimerTxt = (Text)GameObject.Find("TimerTxt").GetComponent(typeof(Text));
        UIPitchTxt = (Text)GameObject.Find("PitchTxt").GetComponent(typeof(Text));
        UIRollTxt = (Text)GameObject.Find("RollTxt").GetComponent(typeof(Text));
        UISpeedoMeterTxt = (Text)GameObject.Find("SpeedoMeterTxt").GetComponent(typeof(Text));

        UISteeringImg = (Image)GameObject.Find("SteeringImg").GetComponent(typeof(Image));
        UIPitchImg = (Image)GameObject.Find("PitchImg").GetComponent(typeof(Image));
        UIRollImg = (Image)GameObject.Find("RollImg").GetComponent(typeof(Image));
        UIRightArrowImg = (Image)GameObject.Find("RightArrowImg").GetComponent(typeof(Image));
        UILeftArrowImg = (Image)GameObject.Find("LeftArrowImg").GetComponent(typeof(Image));        
        UIHandBrakeImg = (Image)GameObject.Find("HandBrakeCheckmark").GetComponent(typeof(Image)); 
        UIWinchTgl = (Toggle)GameObject.Find("WinchTgl").GetComponent(typeof(Toggle));
        // In career mode the winch toggle is not interactable, so the winch stays off as Start
        // leaves it.
        if (AppLevelData.Game_Mode == AppLevelData.GameMode.CAREER)
            UIWinchTgl.interactable = false;

        UIAcceleratorTrigger =(EventTrigger)GameObject.Find("AcceleratorImg").GetComponent(typeof(EventTrigger));
        UIBrakeTrigger = (EventTrigger)GameObject.Find("BrakeImg").GetComponent(typeof(EventTrigger)); ;
        UIRightArrowTrigger = (EventTrigger)GameObject.Find("RightArrowImg").GetComponent(typeof(EventTrigger));
        UILeftArrowTrigger = (EventTrigger)GameObject.Find("LeftArrowImg").GetComponent(typeof(EventTrigger));
        
        // Each lambda captures its own ButtonID, routing all four buttons through
        // ButtonClickListener.
        UICameraBtn.onClick.AddListener(() =>ButtonClickListener(ButtonID.CAMERA));
        UISettingsBtn.onClick.AddListener(() => ButtonClickListener(ButtonID.SETTINGS));
        UIPauseBtn.onClick.AddListener(() => ButtonClickListener(ButtonID.PAUSE));
        UIResetBtn.onClick.AddListener(() => ButtonClickListener(ButtonID.RESET));
        // The lambda ignores its argument and reads isOn, which already holds the new value.
        UIWinchTgl.onValueChanged.AddListener((value) => OnWinchValueChanged(UIWinchTgl.isOn));
        // Pedals and arrows need both press and release, so they get EventTrigger entries rather
        // than onClick.
        AddEventListener(UIAcceleratorTrigger, ButtonID.ACCELERATOR);
        AddEventListener(UIBrakeTrigger, ButtonID.BRAKE);
        AddEventListener(UIRightArrowTrigger, ButtonID.RIGTH_ARROW);
        AddEventListener(UILeftArrowTrigger, ButtonID.LEFT_ARROW);


        //car script
        AppData = AppLevelData.Instance;      
		// PlayerScript links the UI to the vehicle: steering writes xAxis, pedals write PowerInput
		// and BrakeTorque, and gear toggles write targetPitch.
		PlayerScript = (PlayerCarScript)mtransform.GetComponent("PlayerCarScript");
        gameState = GameState.PLAY;


        //Camera script
        SmoothFollowScript = (SmoothFollow2)GameObject.Find("Main Camera").GetComponent("SmoothFollow2");
        TPCameraScript = (TPCamera)GameObject.Find("Main Camera").GetComponent("TPCamera");   
        MainCamera = GameObject.Find("Main Camera");
        // The internal camera is a child of the vehicle and starts off, matching the ORBIT
        // starting view.
        InternalCamera = mtransform.FindChild("InternalCamera").gameObject;
        InternalCamera.SetActive(false);
        cameraView = CameraView.ORBIT;


        // steering handling
        ControlType = PlayerPrefs.GetString(AppLevelData.CONTROL_TYPE_KEY, AppLevelData.STEERING_VALUE);
        CurrentGear = 1;
        CurrentPwrGear = 2;
      
        wheelSize = 0.4f;
        wheelBeingHeld = false;
        wheelSize *= Screen.height;
        // On a 1920x1080 screen the wheel is 432 px, its rect sits at x 76.8, y 594, and its
        // centre in touch space is (292.8, 270).
        wheelPosition = new Rect((Screen.width * 0.04f), (Screen.height - (wheelSize + Screen.height * 0.05f)), wheelSize, wheelSize);
        // Flips y from GUI space to touch space by subtracting from the screen height.
        wheelCenter = new Vector2(wheelPosition.x + wheelPosition.width * 0.5f, Screen.height - wheelPosition.y - wheelPosition.height * 0.5f);
        wheelAngle = 0;
        Winch = mtransform.Find("Winch");
        // The winch starts inactive and OnWinchValueChanged toggles it; GetComponent still finds
        // Winch on the inactive object.
        Winch.gameObject.SetActive(false);
        WinchScript = Winch.GetComponent<Winch>();
    }

 




    public void Update()
    {
		
        switch (gameState)
        {

            // Speed is the rigidbody's m/s times 3.6, so 12.5 m/s shows as 45 km/h. In this state
            // any kinematic flag is cleared every frame, so freezing the vehicle holds only while
            // gameState is something other than PLAY.
            case GameState.PLAY:

                //for display
                int SpeedRounded = (int)Mathf.Abs(Mathf.Round((mtransform.rigidbody.velocity.magnitude * 3.6f)));

                //quick fix        
                if (mtransform.rigidbody.isKinematic == true)
                    mtransform.rigidbody.isKinematic = false;


                // handling Controls

                if (ControlType == AppLevelData.STEERING_VALUE)
                {
                    // In wheel mode RotateSteeringWheel writes xAxis itself, and only the wheel
                    // image is shown.
                    RotateSteeringWheel();
                    UISteeringImg.enabled = true;
                    UIRightArrowImg.enabled = false;
                    UILeftArrowImg.enabled = false;
                }
                else if (ControlType == AppLevelData.ACCELEROMETER_VALUE)
                {
                    // In tilt mode xAxis follows the device's x acceleration times
                    // SteerSensitivity (70), so a reading of 0.5 gives 35.
                    PlayerScript.xAxis = Input.acceleration.x * SteerSensitivity;
                    UISteeringImg.enabled = false;
                    UIRightArrowImg.enabled = false;
                    UILeftArrowImg.enabled = false;
                }

                else if (ControlType == AppLevelData.ARROWS_VALUE)
                {
                    // Arrow mode eases xAxis toward plus or minus 40 while held and back to 0 on
                    // release. The factor grows 0.55 per second while held (about 1.8 s to reach
                    // 1) and 0.7 per second after release (about 1.4 s); Lerp treats factors above
                    // 1 as 1.
                    if (ArrowSteer != 0)
                    {
                        ArrowSteerDownTimer = 0;
                        PlayerScript.xAxis = Mathf.Lerp(PlayerScript.xAxis, (ArrowSteer * 10) * 4, ArrowSteerTimer);
                        ArrowSteerTimer += 0.55f * Time.deltaTime;
                    }
                    else
                    {
                        ArrowSteerTimer = 0;
                        PlayerScript.xAxis = Mathf.Lerp(PlayerScript.xAxis, 0, ArrowSteerDownTimer);
                        ArrowSteerDownTimer += 0.7f * Time.deltaTime;
                    }
                    UISteeringImg.enabled = false;
                    UIRightArrowImg.enabled = true;
                    UILeftArrowImg.enabled = true;
                }
                          

                // update time elapsed

                if (gameState != GameState.LEVEL_COMPLETE)
                    if (AppLevelData.Game_Mode == AppLevelData.GameMode.FREESTYLE)
                        TimeRemaining = Time.timeSinceLevelLoad - TimeDuration;
                    else
                         TimeRemaining = TimeDuration - Time.timeSinceLevelLoad;

                // end game if Time is over           
                
                if ((TimeRemaining <= 0.0f) && (gameState != GameState.PAUSE) &&
                    (gameState != GameState.LEVEL_COMPLETE) && (AppLevelData.Game_Mode != AppLevelData.GameMode.FREESTYLE))
                {
                    // Reached only in career mode once TimeRemaining, computed just above as
                    // TimeDuration minus time since level load, drops to 0; in freestyle it
                    // instead counts up as elapsed time minus TimeDuration.
                    audio.Stop();
                    mtransform.rigidbody.isKinematic = true;
                    gameState = GameState.GAME_OVER;
                    MainUI.SetActive(false);
					DialogsUI.SetActive(true);
					DialogAnimator.SetBool(Animator.StringToHash("Start"), true);
                	levelFailedAnimator.SetBool(Animator.StringToHash("Open"), true);                    
                }





                // display pitch and roll values                  
                float pitch = mtransform.eulerAngles.x;
                // Raw Euler angles in the range 0 to 360; they are folded below for display and
                // for the reset check.
                float roll = mtransform.eulerAngles.z;

              
                // update steering and pitch/roll  
                UISteeringImg.transform.rotation = Quaternion.Euler(0.0f, 0.0f, wheelAngle);
                // Only the z Euler angle of each indicator image is replaced, so each image keeps
                // its other rotation components while showing pitch or roll.
                Quaternion pitchRotation = UIPitchImg.transform.rotation;
                Vector3 pitchAngles = pitchRotation.eulerAngles;
                pitchAngles.z = pitch;
                pitchRotation.eulerAngles = pitchAngles;
                UIPitchImg.transform.rotation = pitchRotation;
                Quaternion rollRotation = UIRollImg.transform.rotation;
                Vector3 rollAngles = rollRotation.eulerAngles;
                rollAngles.z = roll;
                rollRotation.eulerAngles = rollAngles;
                UIRollImg.transform.rotation = rollRotation;

                // Folding gives the distance from upright: 350 becomes 10 and 120 stays 120. Reset
                // is offered only beyond 75 degrees, for example at a roll of 80.
                if (((roll <= 200 ? roll : 360 - roll) <= 75))
                    UIResetBtn.interactable = false;
                else
                    UIResetBtn.interactable = true;



                Delay_Timer += Time.deltaTime;

                // Throttled refresh: with Delay at 0.1, the four labels rebuild about ten times a
                // second.
                if (Delay_Timer >= Delay)
                {
                    Delay_Timer = 0;

					PitchSb.Length = 0;
					PitchSb.Append(Mathf.Round(pitch <= 200 ? pitch : 360 - pitch).ToString()).Append("°");
					UIPitchTxt.text = PitchSb.ToString();

					RollSb.Length = 0;
					RollSb.Append(Mathf.Round(roll <= 200 ? roll : 360 - roll).ToString()).Append("°");;
					UIRollTxt.text = RollSb.ToString();
                                   
					TimeSb.Length = 0;
					// The int cast truncates toward zero, so 12.9 seconds shows as 12.
					TimeSb.Append("Time ").Append(AppLevelData.FormatTime((int)TimeRemaining));
					UITimerTxt.text = TimeSb.ToString();

                  
					SpeedoMeterSb.Length = 0;
					SpeedoMeterSb.Append(SpeedRounded.ToString()).Append(" km/h");
					UISpeedoMeterTxt.text = SpeedoMeterSb.ToString();


                }

                //show blocking text when mud bog
				if (AnimateBlockingTxt == true) {
					// Cleared first, so each request shows the message once.
					AnimateBlockingTxt = false;
					UIBlockingTxt.SetActive (true); 
					Invoke ("DisableBlockingText", 2f);
				}


                break;


            case GameState.LEVEL_COMPLETE:
                        // Runs once because of Animated; the vehicle is frozen and its engine
                        // audio stopped before grading.
                        if (!Animated)
                        {
                                  
							int starsWon = 0;
							int SelectedLevel = AppLevelData.SelectedLevelInd;
                          

							mtransform.rigidbody.isKinematic = true;
							Animated = true;
							Audio.Stop();


							// Stars by time left: 40 s or more gives 3, 15 up to 40 gives 2, under
							// 15 gives 1, so 22 s left earns 2. Only 2 and 3 stars grant the car
							// and map unlocks.
							if (TimeRemaining >= 40)
							{

								starsWon = 3;
								UIReward1Txt.text = UnlockCar(SelectedLevel);
								UIReward2Txt.text = UnlockMap(SelectedLevel);
							}
							else
								if (TimeRemaining < 40 && TimeRemaining >= 15)
							{
								starsWon = 2;
								UIReward1Txt.text = UnlockCar(SelectedLevel);
								UIReward2Txt.text = UnlockMap(SelectedLevel);
							}
								else if (TimeRemaining < 15)
							{
								starsWon = 1;
								UIReward1Txt.text = string.Empty;
								UIReward2Txt.text = string.Empty;
							}


							// Written as is, replacing any earlier star count for this level.
							PlayerPrefs.SetInt("Stars_in_level" + SelectedLevel, starsWon);

                            
							// The default equals SelectedLevel, so a missing key counts as
							// unlocked up to here. Completing level 3 with 3 or less stored writes
							// 4, while a stored 5 is left alone.
							if (PlayerPrefs.GetInt(AppLevelData.UNLOCKED_LEVELS, SelectedLevel) <= SelectedLevel)
								PlayerPrefs.SetInt(AppLevelData.UNLOCKED_LEVELS, SelectedLevel + 1);
							
							PlayerPrefs.Save();

							MainUI.SetActive(false);
							DialogsUI.SetActive(true);

							DialogAnimator.SetBool (Animator.StringToHash ("Start"), true);
							levelCompleteAnimator.SetBool (Animator.StringToHash ("Open"), true);
							levelCompleteAnimator.SetInteger (Animator.StringToHash ("Stars"), starsWon);



                        }

                break;


            // Repeats every frame while the state stays GAME_OVER, keeping the vehicle frozen and
            // the failed dialog open; OnCollisionEnter is one way into this state.
            case GameState.GAME_OVER:

                audio.Stop();
                mtransform.rigidbody.isKinematic = true;
                gameState = GameState.GAME_OVER;
                MainUI.SetActive(false);
                DialogsUI.SetActive(true);
                DialogAnimator.SetBool(Animator.StringToHash("Start"), true);
                levelFailedAnimator.SetBool(Animator.StringToHash("Open"), true);               
                break;

            // Same as GAME_OVER, except that the failed dialog's title is changed.
            case GameState.WRECKED:

                audio.Stop();
                mtransform.rigidbody.isKinematic = true;
                gameState = GameState.WRECKED;
                MainUI.SetActive(false);
                DialogsUI.SetActive(true);
                DialogAnimator.SetBool(Animator.StringToHash("Start"), true);
                levelFailedAnimator.SetBool(Animator.StringToHash("Open"), true);
                levelFailedTitle.text = "Wrecked";
                break;
        }

    }

    /// <summary>
    /// Shows or hides the tree and grass objects from the same PlayerPrefs keys Start uses for
    /// terrain distances; any value except the string false means on.
    /// </summary>
    public void TreesGrassOnOff()
    {

        if (PlayerPrefs.GetString(AppLevelData.TREES_ENABLED_KEY, "true").Equals("false"))
            TreesObj.SetActive(false);
        else
            TreesObj.SetActive(true);

        if (PlayerPrefs.GetString(AppLevelData.GRASS_ENABLED_KEY, "true").Equals("false"))
            GrassAndShrubsObj.SetActive(false);
        else
            GrassAndShrubsObj.SetActive(true);

    }

    /// <summary>
    /// Invoked two seconds after Update shows the blocking message.
    /// </summary>
    public void DisableBlockingText()
    {

       
        UIBlockingTxt.SetActive(false);

    }


    /// <summary>
    /// Invoked 0.5 s after Start, which has already assigned Audio.
    /// </summary>
    public void EnableAudio()
    {
        Audio.enabled = true;
    }

    /// <summary>
    /// Toggles are told apart by GameObject name, so a renamed toggle falls through the switch and
    /// does nothing. Only a toggle turning on acts; the callback for one turning off changes
    /// nothing.
    /// </summary>
    public void OnToggleValueChanged(Toggle tgl)
    {


		switch (tgl.name) {

		case "1stGearTgl":
			if (tgl.isOn) {
				CurrentGear = 1;
				audio.PlayOneShot (GearSound);
                PlayerScript.targetPitch = PowerPitch;
			}
			break;

		case "2ndGearTgl":
			if (tgl.isOn) {
				CurrentGear = 2;
				audio.PlayOneShot (GearSound);
                PlayerScript.targetPitch = AccelerationPitch;
			}
			break;

		case "3rdGearTgl":
			if (tgl.isOn) {
				CurrentGear = 3;
				audio.PlayOneShot (GearSound);
                PlayerScript.targetPitch = FastAccelerationPitch;
			}
			break;

		// Reverse is stored as gear 4 and uses first gear's pitch.
		case "RevGearTgl":
			if (tgl.isOn) {
				CurrentGear = 4;
				audio.PlayOneShot (GearSound);
                PlayerScript.targetPitch = PowerPitch;
			}
			break;

		// Power gear toggles change only CurrentPwrGear and play their own sound; engine pitch is
		// left as it is.
		case "2wdGearTgl":
			if (tgl.isOn) {
				CurrentPwrGear = 1;
				audio.PlayOneShot (PowerGearSound);
			}
			break;
		case "4wdGearTgl":
			if (tgl.isOn) {
				CurrentPwrGear = 2;
				audio.PlayOneShot (PowerGearSound);
			}
			break;
		}
    }


    public void ButtonClickListener(ButtonID BtnID)
    {

        switch (BtnID)
        {
            case ButtonID.CAMERA:
                {
                    audio.PlayOneShot(ClickSound);

                    // Each step of the cycle shows the camera's number and name, and
                    // SetCameraParameter clears the animator's Start flag one second later.
                    if (cameraView == CameraView.FOLLOW)
                    {
                        SmoothFollowScript.enabled = false;
                        TPCameraScript.enabled = true;
                        cameraView = CameraView.ORBIT;
                        CameraNoText.text = "1";
                        CameraNameText.text = "Orbit Camera";
                        CameraInfoAnimator.SetBool(Animator.StringToHash("Start"), true);
                       	Invoke ("SetCameraParameter", 1);
						   

                    }

                    else if (cameraView == CameraView.INTERNAL)
                    {
                        // Places the main camera 10 units above and 20 units back along world z
                        // from the vehicle before follow mode takes over.
                        MainCamera.transform.position = new Vector3(mtransform.position.x, mtransform.position.y + 10, mtransform.position.z - 20);
                        InternalCamera.SetActive(false);
                        MainCamera.SetActive(true);
                        SmoothFollowScript.enabled = true;
                        SmoothFollowScript.target = mtransform.FindChild("targetLookAt");                        
                        TPCameraScript.enabled = false;
                        cameraView = CameraView.FOLLOW;
                        CameraNoText.text = "3";
                        CameraNameText.text = "Follow Camera";
                        CameraInfoAnimator.SetBool(Animator.StringToHash("Start"), true);
                       	Invoke ("SetCameraParameter", 1);
						
                    }

                    else if (cameraView == CameraView.ORBIT)
                    {
                        // The internal view swaps whole camera objects rather than scripts: the
                        // main camera goes off and the vehicle's child camera comes on.
                        MainCamera.SetActive(false);
                        InternalCamera.SetActive(true);
                        cameraView = CameraView.INTERNAL;
                        CameraNoText.text = "2";
                        CameraNameText.text = "Internal Camera";
                        CameraInfoAnimator.SetBool(Animator.StringToHash("Start"), true);
                       	Invoke ("SetCameraParameter", 1);
					


                    }

              
                    break;

                }

            case ButtonID.SETTINGS:
                {

                    // Settings stops the engine audio, freezes the vehicle and records PauseTime,
                    // but leaves gameState at PLAY.
                    Audio.Stop();
                    audio.PlayOneShot(ClickSound);
                    mtransform.rigidbody.isKinematic = true;
                    PauseTime = (int)Time.timeSinceLevelLoad;
                    MainUI.SetActive(false);
                    SettingsScreen.SetActive(true);
                    break;
                }

            case ButtonID.PAUSE:

                {
                    // Pause freezes the vehicle, opens the pause panel and records PauseTime so
                    // that Resume can extend the countdown.
                    Audio.Stop();
                    mtransform.rigidbody.isKinematic = true;
                    MainUI.SetActive(false);
                    DialogsUI.SetActive(true);
                    DialogAnimator.SetBool(Animator.StringToHash("Start"), true);
                    pauseAnimator.SetBool(Animator.StringToHash("Open"), true);
                    audio.PlayOneShot(ClickSound);
                    PauseTime = (int)Time.timeSinceLevelLoad;
                    gameState = GameState.PAUSE;

                    break;
                }

            case ButtonID.RESET:
                {
                  
					// Lifts the vehicle 5 units, then clears roll (z) and pitch (x) in two passes,
					// keeping its heading.
					Vector3 position = mtransform.position;
					position.y = mtransform.position.y + 5;
					mtransform.position = position;
					Quaternion rotation = mtransform.rotation;
					Vector3 angles = rotation.eulerAngles;
					angles.z = 0;
					rotation.eulerAngles = angles;
					mtransform.rotation = rotation;
					rotation = mtransform.rotation;
					angles = rotation.eulerAngles;
					angles.x = 0;
					rotation.eulerAngles = angles;
					mtransform.rotation = rotation;
                    break;
                }

        }

    }

    public void SetCameraParameter()
    {
        CameraInfoAnimator.SetBool(Animator.StringToHash ("Start"), false);
    }


    // Add a listener for pointer down and pointer up events
    public void AddEventListener(EventTrigger trigger, ButtonID btnID)
    {

        // pointer down
        EventTrigger.Entry entry = new EventTrigger.Entry();
        // Entries are appended to the trigger's existing list, so calling this twice on one
        // trigger runs every callback twice.
        entry.eventID = EventTriggerType.PointerDown;
        entry.callback.AddListener((eventData) => { PointerDownEvent(btnID); });
        trigger.delegates.Add(entry);
        //pointer up
        EventTrigger.Entry entry1 = new EventTrigger.Entry();
        entry1.eventID = EventTriggerType.PointerUp;
        entry1.callback.AddListener((eventData) => { PointerUpEvent(btnID); });
        trigger.delegates.Add(entry1);

    }

    /// <summary>
    /// Pressing the accelerator calls StartWinch and sets PowerInput to 1; PointerUpEvent reverses
    /// both on release.
    /// </summary>
    public void PointerDownEvent(ButtonID BtnID)
    {

        if (BtnID == ButtonID.ACCELERATOR)
        {
            WinchScript.StartWinch();
            PlayerScript.PowerInput = 1;
        }
        else
            if (BtnID == ButtonID.BRAKE)
        {
            PlayerScript.BrakeTorque = 300;
            PlayerScript.SetGearPower(1);

        }
        else
            if (BtnID == ButtonID.RIGTH_ARROW)
            ArrowSteer = 1;
        else
            if (BtnID == ButtonID.LEFT_ARROW)
            ArrowSteer = -1;


    }

    /// <summary>
    /// Releasing either arrow sets ArrowSteer to 0, even while the other arrow is still held.
    /// </summary>
    public void PointerUpEvent(ButtonID BtnID)
    {

        if (BtnID == ButtonID.ACCELERATOR)
        {
            WinchScript.StopWinch();
            PlayerScript.PowerInput = 0;
        }
        else
            if (BtnID == ButtonID.BRAKE)
        {
            PlayerScript.BrakeTorque = 0;
        }
        else
            if (BtnID == ButtonID.RIGTH_ARROW)
            ArrowSteer = 0;
        else
            if (BtnID == ButtonID.LEFT_ARROW)
            ArrowSteer = 0;


    }



	/// <summary>
	/// The checkmark sprite and the PlayerScript flag follow the toggle state, and each change
	/// plays its own clip.
	/// </summary>
	public void OnHandBrakeValueChanged(Toggle tgl)
	{
		
		if (tgl.isOn) {
			audio.PlayOneShot (HandBrakeApplied);
			UIHandBrakeImg.sprite = UIHandBrakeOnSp;
			PlayerScript.isHandBrakeApplied = true;
		} else {
			audio.PlayOneShot (HandBrakeReleased);
			UIHandBrakeImg.sprite = UIHandBrakeOffSp;
			PlayerScript.isHandBrakeApplied = false;
		}

		
	}

	public void OnWinchValueChanged(bool tgl)
	{

		
		if (tgl)
		 {	
			audio.PlayOneShot(ClickSound);
			Winch.gameObject.SetActive(true);

		}

		else
		{
			   	audio.PlayOneShot(ClickSound);
                // Turning the winch off calls DestroyAnchor before the winch object is
                // deactivated.
                WinchScript.DestroyAnchor();               
				Winch.gameObject.SetActive(false);

			 
		}
		
	}


	/// <summary>
	/// fromState is the literal pause or settings passed by the UI; any other value does nothing.
	/// </summary>
	public void Resume(string fromState)
	{

		if (fromState.Equals ("pause")) {
            
			audio.PlayOneShot(ClickSound);
			Audio.Play();		
			mtransform.rigidbody.isKinematic = false;         
			// Adds the pause length so TimeRemaining carries on from where it was. Paused at 100.7
			// s (PauseTime 100) and resumed at 130.7 s, this adds 30.7; because PauseTime holds
			// whole seconds, up to one extra second can be added.
			TimeDuration = TimeDuration + (Time.timeSinceLevelLoad - PauseTime);
			gameState = GameState.PLAY;
			DialogAnimator.SetBool(Animator.StringToHash("Start"), false);
			pauseAnimator.SetBool(Animator.StringToHash("Open"), false);
			DialogsUI.SetActive(false);
			MainUI.SetActive(true);



		}
		// The settings path leaves gameState unchanged; it restores the HUD and shifts the
		// countdown in the same way.
		if (fromState.Equals ("settings")) {

			audio.PlayOneShot(ClickSound);
			Audio.Play();
			SettingsScreen.SetActive(false);
			MainUI.SetActive(true);
			TimeDuration = TimeDuration + (Time.timeSinceLevelLoad - PauseTime);;
            

		}
	

	}


	/// <summary>
	/// Closes the panel matching the current state, then reloads the current scene by index; Start
	/// then resets gameState and the gears.
	/// </summary>
	public void Restart()
	{
		
		audio.PlayOneShot(ClickSound);
		if (gameState == GameState.PAUSE)
			pauseAnimator.SetBool(Animator.StringToHash("Open"), false);
		else if (gameState == GameState.GAME_OVER)
			levelFailedAnimator.SetBool(Animator.StringToHash("Open"), false);
		else if (gameState == GameState.LEVEL_COMPLETE)
			levelCompleteAnimator.SetBool(Animator.StringToHash("Open"), false);
        Application.LoadLevel(Application.loadedLevel);
	}

	public void Menu()
	{
		
		audio.PlayOneShot(ClickSound);
		if (gameState == GameState.PAUSE)
			pauseAnimator.SetBool(Animator.StringToHash("Open"), false);
		else if (gameState == GameState.GAME_OVER)
			levelFailedAnimator.SetBool(Animator.StringToHash("Open"), false);
		else if (gameState == GameState.LEVEL_COMPLETE)
			levelCompleteAnimator.SetBool(Animator.StringToHash("Open"), false);
        // Loads the scene named MainMenu after closing the open panel, and shows LoadingScreen.
        Application.LoadLevel("MainMenu");
        LoadingScreen.SetActive(true);

    }

    /// <summary>
    /// Called when the help screen is dismissed; setting timeScale to 1 is what starts game time
    /// after Start froze it.
    /// </summary>
    public void DisableHelpScreen()
    {

        HelpScreenUI.SetActive(false);
        Time.timeScale = 1;
    }


	/// <summary>
	/// The run fails as soon as any contact pairs the collider named TopCollider with an object
	/// tagged Terrain.
	/// </summary>
	public void OnCollisionEnter(Collision collision) {
		
			
				foreach ( ContactPoint contact in collision.contacts) {
				if (contact.thisCollider.name == "TopCollider" && contact.otherCollider.tag == "Terrain")
						gameState = GameState.GAME_OVER;
					
				}
       
	}


	public void OnTriggerEnter(Collider other)
	{

		// Entering the collider named FinishCollider completes the level; Update's LEVEL_COMPLETE
		// branch does the rest on the next frame.
		if (other.collider.name.Equals ("FinishCollider"))
			gameState = GameState.LEVEL_COMPLETE;
	}


    /// <summary>
    /// While the wheel is held, the finger's angle around wheelCenter turns wheelAngle. Otherwise a
    /// new touch inside wheelPosition grabs the wheel, and the angle springs back toward 0.
    /// </summary>
    public void RotateSteeringWheel()
    {
        if (wheelBeingHeld)
        {
            // Only the touch that grabbed the wheel moves it; if that touch ends, the wheel is
            // released, but this frame still uses its last position.
            foreach (Touch t in Input.touches)
            {
                if (t.fingerId == touchId)
                {
                    touchPosition = t.position;

                    if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled)
                        wheelBeingHeld = false;
                }
            }

            // Vector2.Angle is unsigned, 0 to 180 from straight up, so the side of the centre sets
            // the sign: a finger on the right moving from 30 to 50 degrees lowers wheelAngle by
            // 20.
            wheelNewAngle = Vector2.Angle(Vector2.up, touchPosition - wheelCenter);



            // Within 20 px of the centre the angle is unstable, so no turn is applied, though the
            // new angle is still stored below.
            if (Vector2.Distance(touchPosition, wheelCenter) > 20)
            {
                if (touchPosition.x > wheelCenter.x)
                    wheelAngle -= wheelNewAngle - wheelTempAngle;
                else
                    wheelAngle += wheelNewAngle - wheelTempAngle;

            }

            if (wheelAngle > maximumAngle)
                wheelAngle = maximumAngle;
            else if (wheelAngle < -maximumAngle)
                wheelAngle = -maximumAngle;

            // Stored every frame, so the next frame turns only by the difference.
            wheelTempAngle = wheelNewAngle;

        }
        else
        {
            // Iterate over the touches
            foreach (Touch t in Input.touches)
            {
                //First frame for new touches
                if (t.phase == TouchPhase.Began)
                {
                    // A touch inside the wheel bounds starts rotating it
                    if (wheelPosition.Contains(new Vector2(t.position.x, Screen.height - t.position.y)))
                    {
                        // The rect test uses GUI coordinates, hence the flipped y; the starting
                        // angle is measured in touch space against wheelCenter.
                        wheelBeingHeld = true;
                        wheelTempAngle = Vector2.Angle(Vector2.up, t.position - wheelCenter);
                        touchId = t.fingerId;
                    }
                }
            }

            // A released wheel returns at 300 degrees per second, so from 150 it reaches 0 in half
            // a second. When a step would pass 0, the angle snaps to 0 and the method returns
            // before writing xAxis for that frame.
            if (!Mathf.Approximately(0.0f, wheelAngle))
            {
                deltaAngle = wheelFreeSpeed * Time.deltaTime;
                //Near zero
                if (Mathf.Abs(deltaAngle) > Mathf.Abs(wheelAngle))
                {
                    wheelAngle = 0;
                    return;
                }
                else
                {
                    if (wheelAngle > 0)
                        wheelAngle -= deltaAngle;
                    else
                        wheelAngle += deltaAngle;
                }

            }

        }


        // Steering output is -0.08 per degree: a wheel at -250 gives an xAxis of 20, and the
        // 500-degree clamp limits it to plus or minus 40.
        PlayerScript.xAxis = -0.08f * wheelAngle;

    }

    /// <summary>
    /// Each reward level maps to a vehicle key in PlayerPrefs, where the default 1 means locked.
    /// The first call for a locked vehicle unlocks it, saves and returns a message line; later
    /// calls, and levels with no vehicle, return an empty string.
    /// </summary>
    public string UnlockCar(int level)
    {
        int isLocked = 1;
       
        switch (level)
        {
            case 1:
                isLocked = PlayerPrefs.GetInt("IsVehicle_1_Locked", 1);
                if (isLocked == 0)
                    return string.Empty;
                    else
				{
                    PlayerPrefs.SetInt("IsVehicle_1_Locked", 0);
                    PlayerPrefs.Save();
                    return "- Dodge Ram Unlocked";
                }

            case 2:
                isLocked = PlayerPrefs.GetInt("IsVehicle_2_Locked", 1);
                if (isLocked == 0)
                    return string.Empty;
                    else
				{
                    PlayerPrefs.SetInt("IsVehicle_2_Locked", 0);
                    PlayerPrefs.Save();
                    return "- Land Rover Defender Unlocked";
                }

            case 5:
                isLocked = PlayerPrefs.GetInt("IsVehicle_3_Locked", 1);
                if (isLocked == 0)
                    return string.Empty;
                    else
				{
                    PlayerPrefs.SetInt("IsVehicle_3_Locked", 0);
                    PlayerPrefs.Save();
                    return "- Mitsubishi L200 Unlocked";
                }
                
            case 7:
                isLocked = PlayerPrefs.GetInt("IsVehicle_4_Locked", 1);
                if (isLocked == 0)
                    return string.Empty;
                    else
				{
                    PlayerPrefs.SetInt("IsVehicle_4_Locked", 0);
                    PlayerPrefs.Save();
                    return "- Range Rover Unlocked";
                }
                   
            case 8:
                isLocked = PlayerPrefs.GetInt("IsVehicle_5_Locked", 1);
                if (isLocked == 0)
                    return string.Empty;
                    else
				{
                    PlayerPrefs.SetInt("IsVehicle_5_Locked", 0);
                    PlayerPrefs.Save();
                    return "- Ford F150 SVT Raptor Unlocked";
                }
                    
            case 9:
                isLocked = PlayerPrefs.GetInt("IsVehicle_6_Locked", 1);
                if (isLocked == 0)
                    return string.Empty;
                    else
				{
                    PlayerPrefs.SetInt("IsVehicle_6_Locked", 0);
                    PlayerPrefs.Save();
                    return "- Jeep Wrangler Unlocked";
                }
                    
            case 11:
                isLocked = PlayerPrefs.GetInt("IsVehicle_7_Locked", 1);
                if (isLocked == 0)
                    return string.Empty;
                    else
				{
                    PlayerPrefs.SetInt("IsVehicle_7_Locked", 0);
                    PlayerPrefs.Save();
                    return "- Hummer H2 Unlocked";
                }
          
            case 12:
                isLocked = PlayerPrefs.GetInt("IsVehicle_8_Locked", 1);
                if (isLocked == 0)
                    return string.Empty;
                    else
				{
                    PlayerPrefs.SetInt("IsVehicle_8_Locked", 0);
                    PlayerPrefs.Save();
                    return "- Land Cruiser Unlocked";
                }
                       
            case 13:
                isLocked = PlayerPrefs.GetInt("IsVehicle_9_Locked", 1);
                if (isLocked == 0)
                    return string.Empty;
                    else
				{
                    PlayerPrefs.SetInt("IsVehicle_9_Locked", 0);
                    PlayerPrefs.Save();
                    return "- Land Rover Defender Unlocked";
                }
                   
            case 14:
                isLocked = PlayerPrefs.GetInt("IsVehicle_10_Locked", 1);
                if (isLocked == 0)
                    return string.Empty;
                    else
				{
                    PlayerPrefs.SetInt("IsVehicle_10_Locked", 0);
                    PlayerPrefs.Save();
                    return "- Hummer H1 Unlocked";
                }
              
            default:
                return string.Empty;

        }


    }

    /// <summary>
    /// Maps reward levels to map numbers 2 to 10 and raises the stored UNLOCKED_MAPS to that number
    /// only if it is lower, returning a message; level 5 with 2 stored writes 4. Otherwise, and for
    /// levels without a map, it returns an empty string.
    /// </summary>
    public string UnlockMap(int level)
    {

        int unlockedMaps = PlayerPrefs.GetInt(AppLevelData.UNLOCKED_MAPS, 0);

        switch (level)
        {
            case 3:
                if (unlockedMaps < 2)
                {
                    PlayerPrefs.SetInt(AppLevelData.UNLOCKED_MAPS, 2);
                    PlayerPrefs.Save();
                    return "- Map 2 Unlocked";
                }
                break;
            case 4:
			if (unlockedMaps < 3)
                {
                    PlayerPrefs.SetInt(AppLevelData.UNLOCKED_MAPS, 3);
                    PlayerPrefs.Save();
                    return "- Map 3 Unlocked";
                }
                break;
            case 5:
                if (unlockedMaps < 4)
                {
                    PlayerPrefs.SetInt(AppLevelData.UNLOCKED_MAPS, 4);
                    PlayerPrefs.Save();
                    return "- Map 4 Unlocked";
                }
                break;
            case 6:
                if (unlockedMaps < 5)
                {
                    PlayerPrefs.SetInt(AppLevelData.UNLOCKED_MAPS, 5);
                    PlayerPrefs.Save();
                    return "- Map 5 Unlocked";
                }
                break;
            case 8:
			if (unlockedMaps < 6)
                {
                    PlayerPrefs.SetInt(AppLevelData.UNLOCKED_MAPS, 6);
                    PlayerPrefs.Save();
                    return "- Map 6 Unlocked";
                }
                break;
			case 10:
			if (unlockedMaps < 7)
			{
				PlayerPrefs.SetInt(AppLevelData.UNLOCKED_MAPS, 7);
				PlayerPrefs.Save();
				return "- Map 7 Unlocked";
			}
			break;
		case 11:
			if (unlockedMaps < 8)
			{
				PlayerPrefs.SetInt(AppLevelData.UNLOCKED_MAPS, 8);
				PlayerPrefs.Save();
				return "- Map 8 Unlocked";
			}
			break;
		case 12:
			if (unlockedMaps< 9)
			{
				PlayerPrefs.SetInt(AppLevelData.UNLOCKED_MAPS, 9);
				PlayerPrefs.Save();
				return "- Map 9 Unlocked";
			}
			break;
		case 14:
			if (unlockedMaps < 10)
			{
				PlayerPrefs.SetInt(AppLevelData.UNLOCKED_MAPS, 10);
				PlayerPrefs.Save();
				return "- Map 10 Unlocked";
			}
			break;

        }

        return string.Empty;
    }

    public void OnDrag(PointerEventData eventData)
    {
    }


    #region PRIVATE MEMBERS   
    /// <summary>
    /// Replaced by 0.1 in Start before its first use.
    /// </summary>
    float Delay = 4.5f;
    float Delay_Timer;
	System.Text.StringBuilder RollSb;
	System.Text.StringBuilder PitchSb;
	System.Text.StringBuilder TimeSb;
	System.Text.StringBuilder SpeedoMeterSb;
    /// <summary>
    /// Last known position of the touch holding the wheel, kept between frames.
    /// </summary>
    Vector2 touchPosition;
    float wheelNewAngle;
    float deltaAngle;


    #endregion




    }
