// The scenes as the engine would load them, built in code with blank placeholder art (clips, sprites,
// materials), and their controls wired as the scene's inspector wires them.
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace Example
{
	/// <summary>
	/// Builds the two scenes in code. Each public method creates the objects, parents them, and
	/// fills in the scripts' fields and the controls' listeners. The host reaches these methods
	/// through EngineLoop.LoadScene.
	/// </summary>
	public static class Scenes
	{
		/// <summary>
		/// A null parent leaves the object at the root. The listed component types are added by the
		/// GameObject constructor.
		/// </summary>
		static GameObject Make(string name, GameObject parent, params Type[] types)
		{
			GameObject o = new GameObject(name, types);
			if (parent)
				o.transform.parent = parent.transform;
			return o;
		}

		/// <summary>
		/// Sets the local position, which is the world position for a root object. Returning the
		/// object lets calls nest.
		/// </summary>
		static GameObject Place(GameObject o, float x, float y, float z)
		{
			o.transform.localPosition = new Vector3(x, y, z);
			return o;
		}

		/// <summary>
		/// Anything made under a hidden object is inactive in the hierarchy, and Host.Control
		/// refuses such controls until an ancestor is shown.
		/// </summary>
		static GameObject Hidden(GameObject o)
		{
			o.SetActive(false);
			return o;
		}

		static T Add<T>(string name, GameObject parent) where T : Component => Make(name, parent, typeof(T)).GetComponent<T>();

		/// <summary>
		/// The position is local to the parent, and the tag defaults to "Untagged".
		/// </summary>
		static BoxCollider Box(string name, GameObject parent, Vector3 at, Vector3 size, string tag = "Untagged")
		{
			BoxCollider box = Add<BoxCollider>(name, parent);
			box.transform.localPosition = at;
			box.size = size;
			box.tag = tag;
			return box;
		}

		static RectTransform Rect(string name, GameObject parent, float x, float y, float width, float height, Type component)
		{
			RectTransform rect = (RectTransform)Make(name, parent, typeof(RectTransform), component).transform;
			rect.position = new Vector3(x, y, 0);
			// The rect is centred on the position: a width of 120 spans -60 to 60.
			rect.rect = new Rect(-width / 2, -height / 2, width, height);
			return rect;
		}

		/// <summary>
		/// A blank asset with only a name, which is what Host.Format prints for it.
		/// </summary>
		static T Art<T>(string name) where T : UnityEngine.Object, new() => new T { name = name };

		static Button Button(string name, GameObject parent, Action onClick)
		{
			Button b = Add<Button>(name, parent);
			b.onClick.AddListener(onClick);
			return b;
		}

		static Toggle Toggle(string name, GameObject parent, bool on, Action<Toggle> onChanged)
		{
			Toggle t = Add<Toggle>(name, parent);
			// isOn is set before the listener is added, so the starting value calls no handler.
			// Later changes pass the toggle itself to the handler, not the new value.
			t.isOn = on;
			t.onValueChanged.AddListener(value => onChanged(t));
			return t;
		}

		static Slider Slider(string name, GameObject parent, Action<Slider> onChanged)
		{
			Slider s = Add<Slider>(name, parent);
			s.onValueChanged.AddListener(value => onChanged(s));
			return s;
		}

		/// <summary>A toggle group: switching one on switches the others off.</summary>
		static void Group(params Toggle[] toggles)
		{
			// Only switching a toggle on turns the others off. Switching one off changes nothing
			// else, so a group can end up with none on.
			foreach (Toggle t in toggles)
				t.onValueChanged.AddListener(on => { if (on) foreach (Toggle other in toggles) if (other != t) other.isOn = false; });
		}

		/// <summary>The gameplay scene, as loaded level <paramref name="level"/>.</summary>
		public static void Gameplay(int level)
		{
			// The anchor sits under a hidden holder, so it is inactive in the hierarchy. It serves
			// as each vehicle's winch anchor.
			GameObject prefabs = Hidden(Make("Prefabs", null));
			GameObject anchor = Box("Anchor", prefabs, Vector3.zero, new Vector3(0.5f, 0.5f, 0.5f), "anchor").gameObject;

			// The world: a 2000 by 2000 ground, tagged Terrain, with its surface at y = 0.
			GameObject ground = Box("Terrain", null, new Vector3(1000, -0.5f, 1000), new Vector3(2000, 1, 2000), "Terrain").gameObject;
			// The Terrain component is what Terrain.activeTerrain looks for.
			ground.AddComponent<Terrain>();
			GameObject trees = Make("Trees", null), grass = Make("GrassAndShrubs", null), sun = Make("DirectionalLight", null);
			GameObject mainCamera = Make("Main Camera", null, typeof(Camera), typeof(SmoothFollow2));
			mainCamera.tag = "MainCamera";
			// The follow camera starts disabled.
			mainCamera.GetComponent<SmoothFollow2>().enabled = false;

			GameObject gui = Make("GamePlayGUI", null, typeof(AudioSource), typeof(GamePlayGUI));
			GamePlayGUI play = gui.GetComponent<GamePlayGUI>();

			// The HUD.
			GameObject hud = Make("MainUI", null);
			// These HUD controls get no listeners, so clicking one invokes an empty onClick.
			foreach (string button in new[] { "CameraBtn", "SettingsBtn", "PauseBtn", "ResetBtn" })
				Add<Button>(button, hud);
			foreach (string text in new[] { "TimerTxt", "PitchTxt", "RollTxt", "SpeedoMeterTxt" })
				Add<Text>(text, hud);
			foreach (string image in new[] { "SteeringImg", "PitchImg", "RollImg", "NeedleImg" })
				Add<Image>(image, hud);
			// The pedals carry an EventTrigger with no entries here, so "down" and "up" invoke
			// nothing on them.
			foreach (string pedal in new[] { "RightArrowImg", "LeftArrowImg", "AcceleratorImg", "BrakeImg" })
				Make(pedal, hud, typeof(Image), typeof(EventTrigger));
			Toggle handBrake = Toggle("HandBrakeTgl", hud, false, play.OnHandBrakeValueChanged);
			Add<Image>("HandBrakeCheckmark", handBrake.gameObject);
			// A toggle with a screen rect of 120 by 80 centred at (1800, 100). It has no listener.
			Rect("WinchTgl", hud, 1800, 100, 120, 80, typeof(Toggle));
			// Gear group: only 1stGearTgl starts on.
			Group(Toggle("1stGearTgl", hud, true, play.OnToggleValueChanged), Toggle("2ndGearTgl", hud, false, play.OnToggleValueChanged),
				Toggle("3rdGearTgl", hud, false, play.OnToggleValueChanged), Toggle("RevGearTgl", hud, false, play.OnToggleValueChanged));
			// Drive group: only 4wdGearTgl starts on.
			Group(Toggle("2wdGearTgl", hud, false, play.OnToggleValueChanged), Toggle("4wdGearTgl", hud, true, play.OnToggleValueChanged));
			Make("GearInfoTxt", hud, typeof(Text), typeof(Animator));
			Add<Slider>("DamageSlider", hud);
			play.UIBlockingTxt = Hidden(Make("BlockingTxt", hud, typeof(Text)));
			play.CameraInfoAnimator = Add<Animator>("CameraInfo", hud);
			play.CameraNoText = Add<Text>("CameraNoTxt", play.CameraInfoAnimator.gameObject);
			play.CameraNameText = Add<Text>("CameraNameTxt", play.CameraInfoAnimator.gameObject);
			RectTransform map = Rect("MiniMap", hud, 1800, 900, 200, 200, typeof(MiniMapUIScript));
			MiniMapUIScript miniMap = map.GetComponent<MiniMapUIScript>();
			miniMap.miniMap = map;
			miniMap.playerIcon = Rect("PlayerIcon", map.gameObject, 1800, 900, 10, 10, typeof(Image));
			// Even levels face DOWN and odd ones UP: level 1 gives UP and level 2 gives DOWN.
			miniMap.Map_Direction = level % 2 == 0 ? Map_Directions.DOWN : Map_Directions.UP;
			// One icon per level, handed to LevelObjects below in order.
			Image[] targetIcons = { Add<Image>("TargetIcon1", hud), Add<Image>("TargetIcon2", hud) };

			// The dialogs.
			GameObject dialogs = Hidden(Make("DialogsUI", null, typeof(Animator)));
			play.pauseAnimator = Add<Animator>("PauseDialog", dialogs);
			Button("ResumeBtn", play.pauseAnimator.gameObject, () => play.Resume("pause"));
			play.levelCompleteAnimator = Add<Animator>("LevelCompleteDialog", dialogs);
			play.UIReward1Txt = Add<Text>("Reward1Txt", play.levelCompleteAnimator.gameObject);
			play.UIReward2Txt = Add<Text>("Reward2Txt", play.levelCompleteAnimator.gameObject);
			play.levelFailedAnimator = Add<Animator>("LevelFailedDialog", dialogs);
			play.levelFailedTitle = Add<Text>("FailedTitleTxt", play.levelFailedAnimator.gameObject);
			play.levelFailedTitle.text = "Level Failed";
			Button("RestartBtn", dialogs, play.Restart);
			Button("MenuBtn", dialogs, play.Menu);

			// The in-game settings screen.
			GameObject settingsScreen = Hidden(Make("SettingsScreen", null, typeof(SettingsScript)));
			SettingsScript settings = settingsScreen.GetComponent<SettingsScript>();
			settings.MainUI = hud;
			settings.gamePlayGUI = play;
			settings.TickSound = Art<AudioClip>("Tick");
			settings.GraphicsTxt = Add<Text>("GraphicsTxt", settingsScreen);
			settings.GraphicsSlider = Slider("GraphicsSlider", settingsScreen, settings.OnSliderValueChanged);
			settings.AudioSlider = Slider("AudioSlider", settingsScreen, settings.OnSliderValueChanged);
			// Group returns nothing, so the settings fields are assigned inside its arguments. All
			// three control toggles start off.
			Group(settings.SteeringTgl = Toggle("SteeringTgl", settingsScreen, false, settings.OnToggleValueChanged),
				settings.ArrowsTgl = Toggle("ArrowsTgl", settingsScreen, false, settings.OnToggleValueChanged),
				settings.AccelerometerTgl = Toggle("AccelerometerTgl", settingsScreen, false, settings.OnToggleValueChanged));
			settings.TreesTgl = Toggle("TreesTgl", settingsScreen, true, settings.OnToggleValueChanged);
			settings.GrassTgl = Toggle("GrassTgl", settingsScreen, true, settings.OnToggleValueChanged);
			settings.DustTgl = Toggle("DustTgl", settingsScreen, true, settings.OnToggleValueChanged);
			Button("SettingsResumeBtn", settingsScreen, () => play.Resume("settings"));

			// Stays active at the root, and a click calls DisableHelpScreen.
			play.HelpScreenUI = Button("HelpScreen", null, play.DisableHelpScreen).gameObject;
			GameObject loading = Hidden(Make("LoadingScreen", null));

			// Each level's start, end and spawn, then the spawn used where no level's objects show.
			GameObject levels = Make("LevelObjects", null, typeof(LevelObjScript));
			LevelObjects[] perLevel = new LevelObjects[2];
			for (int i = 0; i < 2; i++)
			{
				GameObject holder = Make("Level" + (i + 1), levels);
				// i = 0 places Level1's start at (500, 0, 500) with its end 400 further along z. i
				// = 1 places Level2's start at (1500, 0, 1500). Spawns sit one unit higher.
				float at = 500 + 1000 * i;
				perLevel[i] = new LevelObjects {
					LevelInd = i + 1,
					StartingPos = Place(Make("StartingPos", holder), at, 0, at),
					EndPos = Place(Make("EndPos", holder), at, 0, at + 400),
					SpawnPosition = Place(Make("SpawnPosition", holder), at, 1, at),
					TargetIcon = targetIcons[i]
				};
			}
			levels.GetComponent<LevelObjScript>().LevelSpecificObjects = perLevel;
			// A root-level spawn at the middle of the ground. It shares its name with the
			// per-level spawns, so a lookup by name may hit any of them.
			Place(Make("SpawnPosition", null), 1000, 1, 1000);

			// Scenery: the finish, a rock that deals damage, a fence of scenery, goats and a pair of lights.
			Box("FinishCollider", null, new Vector3(1000, 1, 1400), new Vector3(20, 4, 2));
			Box("Rock", null, new Vector3(1020, 1, 1000), new Vector3(2, 2, 2));
			Box("Fence", null, new Vector3(980, 1, 1000), new Vector3(1, 2, 10), "SceneCollider");
			Goat("RestingGoat", AnimStates.REST, 1100, 1100);
			// The jumping goat's three points lie 10 apart along x and rise 2 each, from (1200, 0)
			// to (1220, 4).
			GoatScript jumper = Goat("JumpingGoat", AnimStates.JUMP, 1200, 1000);
			jumper.Pos1 = Place(Make("GoatPos1", null), 1200, 0, 1000).transform;
			jumper.Pos2 = Place(Make("GoatPos2", null), 1210, 2, 1000).transform;
			jumper.Pos3 = Place(Make("GoatPos3", null), 1220, 4, 1000).transform;
			GameObject light1 = Make("Light1", null), light2 = Make("Light2", null), spot = Make("SpotLight", null);
			// Each post's first light is the other post's second light. Only LightPost1 gets an
			// off-road light, and LightPost2 passes null.
			Lights("LightPost1", light1, light2, spot, Make("Light1Dim", null), Make("OffRoadLight", null));
			Lights("LightPost2", light2, light1, spot, Make("Light2Dim", null), null);

			// Index 0 is the LandCruiser and index 1 is the DodgeRam, the only one with a double
			// silencer.
			play.VehiclesArr = new[] { Vehicle("LandCruiser", anchor, false), Vehicle("DodgeRam", anchor, true) };
			play.ClickSound = Art<AudioClip>("Click");
			play.GearSound = Art<AudioClip>("Gear");
			play.PowerGearSound = Art<AudioClip>("PowerGear");
			play.HandBrakeApplied = Art<AudioClip>("HandBrakeApplied");
			play.HandBrakeReleased = Art<AudioClip>("HandBrakeReleased");
			play.UIHandBrakeOffSp = Art<Sprite>("HandBrakeOff");
			play.UIHandBrakeOnSp = Art<Sprite>("HandBrakeOn");
			play.MainUI = hud;
			play.DialogsUI = dialogs;
			play.SettingsScreen = settingsScreen;
			play.DialogAnimator = dialogs.GetComponent<Animator>();
			play.DesertSkybox = Art<Material>("DesertSkybox");
			play.MoonShineSkybox = Art<Material>("MoonShineSkybox");
			play.DirectionalLight = sun;
			play.LoadingScreen = loading;
			play.LevelObjects = levels;
			play.TreesObj = trees;
			play.GrassAndShrubsObj = grass;
		}

		static GoatScript Goat(string name, AnimStates state, float x, float z)
		{
			GameObject goat = Place(Make(name, null, typeof(Animation), typeof(GoatScript)), x, 0, z);
			GoatScript script = goat.GetComponent<GoatScript>();
			script.AnimState = state;
			// The goat's idle point is its own transform, and it has no run waypoints.
			script.IdlePos = goat.transform;
			script.RunWayPoints = new Transform[0];
			return script;
		}

		static void Lights(string name, GameObject light, GameObject second, GameObject spot, GameObject dim, GameObject offRoad)
		{
			LightsCollisionScript post = Add<LightsCollisionScript>(name, null);
			post.LightObject = light;
			post.SecondLightObject = second;
			post.SpotLight = spot;
			post.DimIndicator = dim;
			post.OffRoadLight = offRoad;
		}

		/// <summary>A vehicle, inactive until picked, named as PlayerCarScript knows it.</summary>
		static GameObject Vehicle(string name, GameObject anchor, bool doubleSilencer)
		{
			// Hidden and tagged Player, so each vehicle stays inactive until one is picked.
			GameObject v = Hidden(Make(name, null, typeof(Rigidbody), typeof(AudioSource), typeof(PlayerCarScript)));
			v.tag = "Player";
			v.GetComponent<Rigidbody>().mass = 1500;
			v.GetComponent<AudioSource>().enabled = false;
			PlayerCarScript car = v.GetComponent<PlayerCarScript>();
			// Wheels sit at local height 0.4, 0.9 to each side and 1.5 ahead or behind, and are
			// marked grounded from the start.
			WheelCollider Wheel(string wheel, float x, float z)
			{
				WheelCollider w = Add<WheelCollider>(wheel, v);
				w.transform.localPosition = new Vector3(x, 0.4f, z);
				w.tag = "WheelCollider";
				w.isGrounded = true;
				return w;
			}
			car.FrontLeftWheel = Wheel("FrontLeftWheel", -0.9f, 1.5f);
			car.FrontRightWheel = Wheel("FrontRightWheel", 0.9f, 1.5f);
			car.RearLeftWheel = Wheel("RearLeftWheel", -0.9f, -1.5f);
			car.RearRightWheel = Wheel("RearRightWheel", 0.9f, -1.5f);
			// Three settings whose torque drops from 1500 to 1000 to 700, with slip, force and
			// stiffness falling alongside.
			car.wheelSettings = new[] {
				new WheelSettings { mTorque = 1500, mExtremumSlip = 1, mExtremumValue = 20000, mAsymptoteSlip = 2, mAsymptoteValue = 10000, mStiffness = 1 },
				new WheelSettings { mTorque = 1000, mExtremumSlip = 0.8f, mExtremumValue = 15000, mAsymptoteSlip = 1.5f, mAsymptoteValue = 8000, mStiffness = 0.8f },
				new WheelSettings { mTorque = 700, mExtremumSlip = 0.6f, mExtremumValue = 12000, mAsymptoteSlip = 1.2f, mAsymptoteValue = 6000, mStiffness = 0.6f }
			};
			car.emitterFirst = Add<ParticleEmitter>("Exhaust1", v);
			car.emitterSecond = Add<ParticleEmitter>("Exhaust2", v);
			car.DoubleSilencer = doubleSilencer;
			car.BrakeSound = Art<AudioClip>("Brake");
			car.SmallBrakeSound = Art<AudioClip>("SmallBrake");
			car.CrashSound = Art<AudioClip>("Crash");
			car.HeadLights = Hidden(Make("HeadLights", v));
			car.Indicators = Hidden(Make("Indicators", v));
			car.DimIndicators = Hidden(Make("DimIndicators", v));
			// The body box is centred at 0.75 with a height of 1.5, so it spans y 0 to 1.5. The
			// top collider spans 1.75 to 2.05.
			Box("Body", v, new Vector3(0, 0.75f, 0), new Vector3(2, 1.5f, 4.5f), "PlayerCollider");
			Box("TopCollider", v, new Vector3(0, 1.9f, 0), new Vector3(1.8f, 0.3f, 3));
			Place(Make("InternalCamera", v, typeof(Camera)), 0, 1.4f, 0.3f);
			// The name TPCamera.UseExistingOrCreateNewMainCamera looks up for its aim.
			Place(Make("targetLookAt", v), 0, 1, 0);
			// The winch sits at the front, 2.1 ahead, and is tied to the hidden anchor.
			GameObject winch = Place(Make("Winch", v, typeof(LineRenderer), typeof(AudioSource), typeof(Winch)), 0, 0.6f, 2.1f);
			winch.GetComponent<Winch>().AnchorObj = anchor;
			return v;
		}

		/// <summary>The main-menu scene, loaded as "MainMenu".</summary>
		public static void MainMenu()
		{
			GameObject menu = Make("MainMenu", null);
			GameObject panel = Hidden(Make("MainSettings", null, typeof(AudioSource), typeof(MainSettingsScript)));
			// Hides the menu and shows the settings panel; no other listener is added here.
			Button("SettingsBtn", menu, () => { menu.SetActive(false); panel.SetActive(true); });
			MainSettingsScript s = panel.GetComponent<MainSettingsScript>();
			s.MainMenu = menu;
			s.audioSource = panel.GetComponent<AudioSource>();
			s.TickSound = Art<AudioClip>("Tick");
			s.ClickSound = Art<AudioClip>("Click");
			// Only the controls panel starts shown, matching ControlsTgl, the only tab toggle that
			// starts on.
			s.ControlsPanel = Make("ControlsPanel", panel);
			s.GraphicsPanel = Hidden(Make("GraphicsPanel", panel));
			s.AudioPanel = Hidden(Make("AudioPanel", panel));
			s.DifficultyPanel = Hidden(Make("DifficultyPanel", panel));
			Group(Toggle("ControlsTgl", panel, true, s.OnToggleValueChanged), Toggle("GraphicsTgl", panel, false, s.OnToggleValueChanged),
				Toggle("AudioTgl", panel, false, s.OnToggleValueChanged), Toggle("DifficultyTgl", panel, false, s.OnToggleValueChanged));
			Group(s.SteeringTgl = Toggle("SteeringTgl", s.ControlsPanel, false, s.OnToggleValueChanged),
				s.ArrowsTgl = Toggle("ArrowsTgl", s.ControlsPanel, false, s.OnToggleValueChanged),
				s.AccelerometerTgl = Toggle("AccelerometerTgl", s.ControlsPanel, false, s.OnToggleValueChanged));
			s.GraphicsTxt = Add<Text>("GraphicsTxt", s.GraphicsPanel);
			s.GraphicsSlider = Slider("GraphicsSlider", s.GraphicsPanel, s.OnSliderValueChanged);
			s.TreesTgl = Toggle("TreesTgl", s.GraphicsPanel, true, s.OnToggleValueChanged);
			s.GrassTgl = Toggle("GrassTgl", s.GraphicsPanel, true, s.OnToggleValueChanged);
			s.DustTgl = Toggle("DustTgl", s.GraphicsPanel, true, s.OnToggleValueChanged);
			s.AudioSlider = Slider("AudioSlider", s.AudioPanel, s.OnSliderValueChanged);
			s.DifficultyTxt = Add<Text>("DifficultyTxt", s.DifficultyPanel);
			// Both difficulty toggles start off.
			Group(s.EasyTgl = Toggle("EasyTgl", s.DifficultyPanel, false, s.OnToggleValueChanged),
				s.HardTgl = Toggle("HardTgl", s.DifficultyPanel, false, s.OnToggleValueChanged));
			Button("BackBtn", panel, s.ButtonClick);
		}
	}
}
