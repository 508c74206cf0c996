using System.IO;
using System.Linq;
using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>One test for each job of the game, driven through the example host's commands.</summary>
public class JobTests : Play
{
	/// <summary>
	/// Counts the one-shot plays of a clip by name, so a repeated sound shows as a higher count.
	/// </summary>
	static int Count(AudioSource source, string clip) => source.playedOneShots.Count(c => c.name == clip);

	[Fact]
	public void LevelStartPlacesTheVehicleAndAppliesTheModeAndSavedSettings()
	{
		PlayerPrefs.SetInt(AppLevelData.GRAPHICS_QUALITY_KEY, AppLevelData.QUALITY_LOW_VALUE);
		PlayerPrefs.SetString(AppLevelData.TREES_ENABLED_KEY, "false");
		PlayerPrefs.SetFloat(AppLevelData.AUDIO_VOLUME_KEY, 0.4f);
		Run("set SelectedVehicleInd 1", "set SelectedLevelInd 2", "set DayNight_Mode NIGHT", "load 2", "frames 1");
		// Until the help screen is clicked away, time scale stays 0, so the 50 frames below must
		// leave this level clock unchanged.
		float frozenAt = Time.timeSinceLevelLoad;
		Run("velocity 0 0 10", "frames 50");
		Assert.Equal("DodgeRam", Car.name);
		Assert.False(Obj("LandCruiser").activeSelf);
		Assert.Equal(new Vector3(1500, 1, 1500), Car.transform.position);
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(frozenAt, Time.timeSinceLevelLoad);
		Assert.True(Car.HeadLights.activeSelf);
		Assert.True(Car.DimIndicators.activeSelf);
		Assert.Equal("MoonShineSkybox", RenderSettings.skybox.name);
		Assert.False(RenderSettings.fog);
		Assert.False(Obj("DirectionalLight").activeSelf);
		Assert.Equal(AppLevelData.QUALITY_LOW_VALUE, Terrain.activeTerrain.heightmapPixelError);
		Assert.Equal(0, Terrain.activeTerrain.treeDistance);
		Assert.Equal(250, Terrain.activeTerrain.detailObjectDistance);
		Assert.False(Obj("Trees").activeSelf);
		Assert.Equal(0.4f, Car.audio.volume);
		// Dismissing the help screen is what sets time scale back to 1.
		Run("click HelpScreen", "frames 10");
		Assert.Equal(1, Time.timeScale);
		Assert.Equal("Time 7:39", Get<Text>("TimerTxt").text);
		// Fog was off at night; reloading in day mode must turn it back on.
		Run("set DayNight_Mode DAY", "load 1", "frames 1");
		Assert.True(RenderSettings.fog);
	}

	[Fact]
	public void HudShowsSpeedTiltResetAndTheBlockingNotice()
	{
		Start(1);
		// The place arguments are a position, then Euler angles x, y, z, so this gives pitch 10
		// and roll 80.
		Run("velocity 0 0 10", "place LandCruiser 500 1 500 10 0 80", "frames 6");
		// 10 m/s forward is 10 × 3.6 = 36 km/h.
		Assert.Equal("36 km/h", Get<Text>("SpeedoMeterTxt").text);
		Assert.Equal("10°", Get<Text>("PitchTxt").text);
		Assert.Equal("80°", Get<Text>("RollTxt").text);
		Assert.Equal(80, Obj("RollImg").transform.eulerAngles.z, 2);
		Assert.True(Get<Button>("ResetBtn").interactable);
		// A roll of 290 is -70 read the other way; at this tilt the reset button must be disabled.
		Run("place LandCruiser 500 1 500 0 0 290", "frames 1");
		Assert.False(Get<Button>("ResetBtn").interactable);
		Run("collide Body Fence 5", "frames 1");
		Assert.True(Obj("BlockingTxt").activeSelf);
		// The blocking notice must hide again within 101 frames of the fence hit.
		Run("frames 101");
		Assert.False(Obj("BlockingTxt").activeSelf);
	}

	[Fact]
	public void SteeringFollowsTheSavedControlType()
	{
		Start(1);
		Run("touch 0 292 400 Began", "frames 1", "touch 0 450 270 Moved", "frames 1");
		Assert.Equal(7.17f, Car.FrontLeftWheel.steerAngle, 2);
		Assert.True(Get<Image>("SteeringImg").enabled);

		PlayerPrefs.SetString(AppLevelData.CONTROL_TYPE_KEY, AppLevelData.ARROWS_VALUE);
		Start(1);
		Run("down RightArrowImg", "frames 100");
		// Holding the arrow for 100 frames reaches the full 40 degrees, and releasing it returns
		// the wheel to centre.
		Assert.Equal(40, Car.FrontRightWheel.steerAngle, 2);
		Run("up RightArrowImg", "frames 100");
		Assert.Equal(0, Car.FrontRightWheel.steerAngle, 2);

		PlayerPrefs.SetString(AppLevelData.CONTROL_TYPE_KEY, AppLevelData.ACCELEROMETER_VALUE);
		Start(1);
		Run("tilt -0.5", "frames 1");
		Assert.Equal(-35, Car.FrontLeftWheel.steerAngle, 2);
	}

	[Fact]
	public void PedalsDriveBrakeAndHoldTheWheels()
	{
		Start(1, "set DayNight_Mode NIGHT");
		Run("down AcceleratorImg", "frames 1");
		Assert.Equal(1500, Car.RearLeftWheel.motorTorque);
		Assert.Equal(1500, Car.FrontRightWheel.motorTorque);
		Run("up AcceleratorImg", "down BrakeImg", "frames 3");
		Assert.All(new[] { Car.FrontLeftWheel, Car.FrontRightWheel, Car.RearLeftWheel, Car.RearRightWheel }, w => Assert.Equal(300, w.brakeTorque));
		Assert.True(Car.Indicators.activeSelf);
		Assert.False(Car.DimIndicators.activeSelf);
		Assert.Equal(1, Count(Car.audio, "Brake"));
		// Each new press plays the brake sound once more; holding it for three frames above played
		// it only once.
		Run("up BrakeImg", "frames 1", "down BrakeImg", "frames 1");
		Assert.Equal(2, Count(Car.audio, "Brake"));
		Run("up BrakeImg", "frames 1");
		Assert.False(Car.Indicators.activeSelf);
		Assert.True(Car.DimIndicators.activeSelf);
		Run("toggle HandBrakeTgl on", "frames 1");
		Assert.Equal("HandBrakeOn", Get<Image>("HandBrakeCheckmark").sprite.name);
		// The handbrake acts on the rear wheels only.
		Assert.Equal(400, Car.RearLeftWheel.brakeTorque);
		Assert.Equal(0, Car.FrontLeftWheel.brakeTorque);
		Run("toggle HandBrakeTgl off", "frames 1");
		Assert.Equal(0, Car.RearLeftWheel.brakeTorque);
	}

	[Fact]
	public void GearboxSetsTorqueFrictionPitchNeedleNoticeAndSmoke()
	{
		Start(1);
		Run("toggle 2ndGearTgl on", "down AcceleratorImg", "frames 2");
		Assert.Equal(2, GamePlayGUI.CurrentGear);
		Assert.Equal(1, Count(Get<AudioSource>("GamePlayGUI"), "Gear"));
		Assert.Equal(1000, Car.RearLeftWheel.motorTorque);
		Assert.Equal(0.8f, Car.RearLeftWheel.forwardFriction.extremumSlip);
		Assert.True(Get<Animator>("GearInfoTxt").GetBool("Start"));
		Run("rpm 60", "frames 55");
		// At rpm 60 the 2nd-gear torque falls from 1000 to 600.
		Assert.Equal(600, Car.RearLeftWheel.motorTorque);
		Assert.Equal(200, Car.emitterFirst.maxEmission);
		Assert.Equal(1.0f, Car.audio.pitch, 3);
		Assert.False(Get<Animator>("GearInfoTxt").GetBool("Start"));
		Assert.InRange(Get<Image>("NeedleImg").transform.eulerAngles.z, 80, 130);
		Run("toggle 2wdGearTgl on", "frames 1");
		// Two-wheel drive reads as power gear 1: the front wheels lose torque while the rear keep
		// theirs.
		Assert.Equal(1, GamePlayGUI.CurrentPwrGear);
		Assert.Equal(0, Car.FrontLeftWheel.motorTorque);
		Assert.Equal(600, Car.RearRightWheel.motorTorque);
		Run("up AcceleratorImg", "frames 100");
		Assert.Equal(0.8f, Car.audio.pitch, 3);
	}

	[Fact]
	public void CameraButtonCyclesOrbitInternalFollow()
	{
		Start(1);
		Run("click CameraBtn");
		Assert.True(Obj("InternalCamera").activeInHierarchy);
		Assert.False(Obj("Main Camera").activeSelf);
		Assert.Equal("2", Get<Text>("CameraNoTxt").text);
		Assert.True(Get<Animator>("CameraInfo").GetBool("Start"));
		Run("frames 51");
		Assert.False(Get<Animator>("CameraInfo").GetBool("Start"));

		Run("click CameraBtn", "frames 100");
		GameObject camera = Obj("Main Camera");
		Assert.Equal("Follow Camera", Get<Text>("CameraNameTxt").text);
		Assert.Equal("targetLookAt", camera.GetComponent<SmoothFollow2>().target.name);
		Assert.False(camera.GetComponent<TPCamera>().enabled);
		// Near allows 5 cm because the follow camera eases towards its target instead of snapping
		// to it.
		Assert.Equal(new Vector3(500, 7, 490), camera.transform.position, new Near(0.05f));

		Run("click CameraBtn", "touch 0 100 500 Began", "frames 1", "touch 0 150 500 Moved", "frames 1");
		Assert.Equal("Orbit Camera", Get<Text>("CameraNameTxt").text);
		Assert.False(camera.GetComponent<SmoothFollow2>().enabled);
		Vector3 target = Obj("targetLookAt").transform.position;
		// The orbit camera keeps 10 units from the look-at target; a drag to the right swings it
		// to the target's left.
		Assert.Equal(10, Vector3.Distance(camera.transform.position, target), 3);
		Assert.True(camera.transform.position.x < target.x - 1);
	}

	[Fact]
	public void PauseFreezesTheVehicleAndResumeCreditsThePausedTime()
	{
		Start(1);
		Run("frames 99", "click PauseBtn", "frames 1");
		Assert.Equal(GameState.PAUSE, GamePlayGUI.gameState);
		Assert.True(Get<Animator>("PauseDialog").GetBool("Open"));
		Assert.False(Obj("MainUI").activeSelf);
		Run("velocity 0 0 10", "frames 250");
		// While paused, the velocity set before the 250 frames must not move the vehicle off z =
		// 500.
		Assert.Equal(500, Car.transform.position.z);
		Run("click ResumeBtn", "frames 6");
		Assert.Equal(GameState.PLAY, GamePlayGUI.gameState);
		Assert.False(Obj("DialogsUI").activeSelf);
		Assert.False(Car.rigidbody.isKinematic);
		// The timer must not count the paused frames.
		Assert.Equal("Time 5:07", Get<Text>("TimerTxt").text);
	}

	[Fact]
	public void InGameSettingsShowTheSavedChoicesAndApplyChanges()
	{
		PlayerPrefs.SetString(AppLevelData.CONTROL_TYPE_KEY, AppLevelData.ARROWS_VALUE);
		PlayerPrefs.SetInt(AppLevelData.GRAPHICS_QUALITY_KEY, AppLevelData.QUALITY_HIGH_VALUE);
		Start(1);
		Run("click SettingsBtn");
		Assert.True(Obj("SettingsScreen").activeSelf);
		Assert.True(Get<Toggle>("ArrowsTgl").isOn);
		Assert.Equal(4, Get<Slider>("GraphicsSlider").value);
		Assert.Equal("High", Get<Text>("GraphicsTxt").text);
		Run("slide GraphicsSlider 2", "toggle AccelerometerTgl on", "slide AudioSlider 0.3", "toggle TreesTgl off", "toggle GrassTgl off", "toggle DustTgl off");
		Assert.Equal("Low", Get<Text>("GraphicsTxt").text);
		Assert.Equal(AppLevelData.QUALITY_LOW_VALUE, Terrain.activeTerrain.heightmapPixelError);
		Assert.Equal(AppLevelData.QUALITY_LOW_VALUE, PlayerPrefs.GetInt(AppLevelData.GRAPHICS_QUALITY_KEY, 0));
		Assert.Equal(AppLevelData.ACCELEROMETER_VALUE, GamePlayGUI.ControlType);
		Assert.Equal(0.3f, Car.audio.volume);
		Assert.Equal(0, Terrain.activeTerrain.treeDistance);
		Assert.Equal(0, Terrain.activeTerrain.detailObjectDistance);
		Assert.False(AppLevelData.DustEnabled);
		Run("click SettingsResumeBtn");
		Assert.False(Obj("SettingsScreen").activeSelf);
		Assert.True(Obj("MainUI").activeSelf);
	}

	[Fact]
	public void ResetLiftsAndLevelsTheVehicleKeepingItsHeading()
	{
		Start(1);
		Run("place LandCruiser 500 1 500 20 45 100", "frames 1", "click ResetBtn");
		// Reset lifts the vehicle 5 units (1 to 6), clears pitch and roll and keeps the yaw of 45.
		Assert.Equal(new Vector3(500, 6, 500), Car.transform.position);
		Assert.Equal(new Vector3(0, 45, 0), Car.transform.eulerAngles, new Near(0.01f));
	}

	[Fact]
	public void WreckRolloverAndTimeoutShowTheFailureDialog()
	{
		Start(1);
		Run("collide Body Rock 120", "frames 1");
		Assert.Equal(GameState.PLAY, GamePlayGUI.gameState);
		Run("collide Body Rock 90", "frames 1");
		// The two hits add up to 120 + 90 = 210; the first hit alone left the game in play.
		Assert.Equal(210, Get<Slider>("DamageSlider").value);
		Assert.Equal(GameState.WRECKED, GamePlayGUI.gameState);
		Assert.Equal("Wrecked", Get<Text>("FailedTitleTxt").text);
		Assert.True(Get<Animator>("LevelFailedDialog").GetBool("Open"));
		Assert.True(Car.rigidbody.isKinematic);

		Start(1);
		Run("collide TopCollider Terrain 1", "frames 1");
		Assert.Equal(GameState.GAME_OVER, GamePlayGUI.gameState);
		Assert.True(Get<Animator>("LevelFailedDialog").GetBool("Open"));
		Assert.Equal("Level Failed", Get<Text>("FailedTitleTxt").text);

		Start(1);
		// The time-out falls between frame 15400 and frame 15510 of play.
		Run("frames 15400");
		Assert.Equal(GameState.PLAY, GamePlayGUI.gameState);
		Run("frames 110");
		Assert.Equal(GameState.GAME_OVER, GamePlayGUI.gameState);
		Assert.True(Obj("DialogsUI").activeSelf);
	}

	[Fact]
	public void TheExampleCompletesACareerLevel()
	{
		// The career script is read from the test's working directory and run line by line as host
		// commands.
		Run(File.ReadAllLines("career.txt"));
		Assert.Equal(GameState.LEVEL_COMPLETE, GamePlayGUI.gameState);
		Animator dialog = Get<Animator>("LevelCompleteDialog");
		Assert.True(dialog.GetBool("Open"));
		Assert.Equal(3, dialog.GetInteger("Stars"));
		Assert.Equal("- Dodge Ram Unlocked", Get<Text>("Reward1Txt").text);
		Assert.Equal("", Get<Text>("Reward2Txt").text);
		Assert.Equal(3, PlayerPrefs.GetInt("Stars_in_level1", 0));
		Assert.Equal(2, PlayerPrefs.GetInt(AppLevelData.UNLOCKED_LEVELS, 0));
		Assert.True(Car.rigidbody.isKinematic);
	}

	[Fact]
	public void RestartReloadsTheLevelAndMenuLoadsTheMainMenu()
	{
		Start(1);
		GameObject before = Obj("GamePlayGUI");
		Run("click PauseBtn", "click RestartBtn");
		Assert.False(Get<Animator>("PauseDialog").GetBool("Open"));
		Run("frames 2");
		// The old object is destroyed by the reload, and a destroyed object reads as false.
		Assert.False(before);
		Assert.Equal(1, Application.loadedLevel);
		Assert.True(Obj("HelpScreen").activeSelf);

		Run("click HelpScreen", "collide TopCollider Terrain 1", "frames 1", "click MenuBtn");
		Assert.False(Get<Animator>("LevelFailedDialog").GetBool("Open"));
		Assert.True(Obj("LoadingScreen").activeSelf);
		Run("frames 1");
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.True(Obj("MainMenu").activeSelf);
	}

	[Fact]
	public void WinchAnchorsWhereTouchedPullsAndReleases()
	{
		Start(1);
		// Carriage returns are stripped so the expected output matches whatever line endings the
		// platform writes.
		Assert.Equal("'WinchTgl' is not interactable\n", Run("toggle WinchTgl on").Replace("\r", ""));
		Assert.False(Obj("Winch").activeInHierarchy);

		Start(1, "set Game_Mode FREESTYLE");
		Run("toggle WinchTgl on", "frames 1", "touch 0 1800 100 Began", "frames 2");
		// A touch at (1800, 100) must place no anchor; the touch at (960, 700) below must place
		// one.
		Assert.Null(GameObject.Find("Anchor"));
		Run("touch 0 960 700 Began", "frames 2");
		Transform anchor = GameObject.Find("Anchor").transform;
		// The anchor sits on the ground, 10 to 30 units ahead of the vehicle at z = 500.
		Assert.Equal(0, anchor.position.y, 3);
		Assert.InRange(anchor.position.z, 510, 530);
		LineRenderer rope = Get<LineRenderer>("Winch");
		Assert.True(rope.enabled);
		Assert.Equal(new[] { Obj("Winch").transform.position, anchor.position }, rope.positions);
		Run("down AcceleratorImg", "frames 10");
		Assert.True(Get<AudioSource>("Winch").isPlaying);
		Assert.InRange(Car.rigidbody.velocity.z, 0.2f, 0.3f);
		Run("up AcceleratorImg", "button Jump down", "frames 1", "button Jump up", "frames 2");
		// A press of Jump releases the winch: the anchor goes and the rope is hidden.
		Assert.Null(GameObject.Find("Anchor"));
		Assert.False(rope.enabled);

		Run("touch 0 960 700 Began", "frames 2");
		Assert.NotNull(GameObject.Find("Anchor"));
		// Switching the winch off also removes an anchor that is still set.
		Run("toggle WinchTgl off", "frames 1");
		Assert.Null(GameObject.Find("Anchor"));
		Assert.False(Obj("Winch").activeInHierarchy);
	}

	[Fact]
	public void MinimapPlacesAndTurnsThePlayerIcon()
	{
		Start(1);
		Run("place LandCruiser 1000 1 500 0 90 0", "frames 1");
		Transform icon = Obj("PlayerIcon").transform;
		Assert.Equal(new Vector3(1800, 850, 0), icon.position);
		// Facing yaw 90, the icon turns to 270 on level 1 but to 90 on level 2; each level's map
		// differs.
		Assert.Equal(270, icon.eulerAngles.z, 2);

		Start(2);
		Run("place LandCruiser 1000 1 500 0 90 0", "frames 1");
		icon = Obj("PlayerIcon").transform;
		Assert.Equal(new Vector3(1800, 950, 0), icon.position);
		Assert.Equal(90, icon.eulerAngles.z, 2);
	}

	[Fact]
	public void GoatsStandUpLieDownAndHop()
	{
		Start(1);
		Animation resting = Get<Animation>("RestingGoat");
		Run("place LandCruiser 1100 1 1080", "frames 1");
		Assert.Equal("Stand Up", resting.playing);
		Assert.Equal("Idle", resting.queued);
		Run("place LandCruiser 1100 1 1055", "frames 1");
		Assert.Equal("Lie Down", resting.playing);
		Assert.Equal("Rest", resting.queued);

		Run("place LandCruiser 1200 1 990", "frames 1");
		Assert.Equal("Jump", Get<Animation>("JumpingGoat").playing);
		Run("frames 100");
		// After its jump the goat must end exactly on GoatPos3 and go back to idle.
		Assert.Equal(Obj("GoatPos3").transform.position, Obj("JumpingGoat").transform.position);
		Assert.Equal("Idle", Get<Animation>("JumpingGoat").playing);
	}

	[Fact]
	public void BreakableLightsGoOffAndTheSpotlightWithTheSecond()
	{
		Start(1);
		Run("trigger LightPost1 Body");
		Assert.False(Obj("Light1").activeSelf);
		Assert.False(Obj("Light1Dim").activeSelf);
		Assert.False(Obj("OffRoadLight").activeSelf);
		Assert.True(Obj("SpotLight").activeSelf);
		// Breaking the second post also turns the spotlight off.
		Run("trigger LightPost2 Body");
		Assert.False(Obj("Light2").activeSelf);
		Assert.False(Obj("SpotLight").activeSelf);
	}

	[Fact]
	public void OnlyTheSelectedLevelsObjectsShowAndNoneInTimeTrial()
	{
		Start(2, "set SelectedLevelInd 2");
		LevelObjects[] levels = Get<LevelObjScript>("LevelObjects").LevelSpecificObjects;
		Assert.False(levels[0].EndPos.activeSelf);
		Assert.False(levels[0].TargetIcon.enabled);
		// Level objects are indexed from 0, so selected level 2 shows entry 1.
		Assert.True(levels[1].EndPos.activeSelf);
		Assert.True(levels[1].TargetIcon.enabled);
		Assert.Equal(new Vector3(1500, 1, 1500), Car.transform.position);

		Start(1, "set Game_Mode TIME_TRIAL");
		levels = Get<LevelObjScript>("LevelObjects").LevelSpecificObjects;
		// In time trial the whole level-objects group is hidden and the vehicle starts at (1000,
		// 1, 1000).
		Assert.False(Obj("LevelObjects").activeSelf);
		Assert.False(levels[0].TargetIcon.enabled || levels[1].TargetIcon.enabled);
		Assert.Equal(new Vector3(1000, 1, 1000), Car.transform.position);
	}

	[Fact]
	public void MainMenuSettingsRestoreTabsChangeAndGoBack()
	{
		PlayerPrefs.SetString(AppLevelData.DIFFICULTY_MODE_KEY, AppLevelData.HARD_MODE_VALUE);
		PlayerPrefs.SetString(AppLevelData.CONTROL_TYPE_KEY, AppLevelData.ARROWS_VALUE);
		PlayerPrefs.SetInt(AppLevelData.GRAPHICS_QUALITY_KEY, AppLevelData.QUALITY_LOWEST_VALUE);
		Run("load MainMenu", "frames 1", "click SettingsBtn");
		Assert.False(Obj("MainMenu").activeSelf);
		Assert.True(Get<Toggle>("HardTgl").isOn);
		Assert.True(Get<Toggle>("ArrowsTgl").isOn);
		Assert.Equal("Lowest", Get<Text>("GraphicsTxt").text);
		// Slider value 5 reads "Highest", as 4 reads "High" and 2 reads "Low" in the in-game
		// settings.
		Run("toggle GraphicsTgl on", "slide GraphicsSlider 5", "toggle GrassTgl off");
		Assert.True(Obj("GraphicsPanel").activeSelf);
		Assert.False(Obj("ControlsPanel").activeSelf);
		Assert.Equal("Highest", Get<Text>("GraphicsTxt").text);
		Assert.Equal(AppLevelData.QUALITY_HIGHEST_VALUE, PlayerPrefs.GetInt(AppLevelData.GRAPHICS_QUALITY_KEY, 0));
		Assert.Equal("false", PlayerPrefs.GetString(AppLevelData.GRASS_ENABLED_KEY, ""));
		Run("toggle AudioTgl on", "slide AudioSlider 0.5", "toggle DifficultyTgl on", "toggle EasyTgl on", "toggle ControlsTgl on", "toggle SteeringTgl on");
		Assert.Equal(0.5f, AudioListener.volume);
		Assert.Equal("Easy", Get<Text>("DifficultyTxt").text);
		Assert.Equal(AppLevelData.EASY_MODE_VALUE, PlayerPrefs.GetString(AppLevelData.DIFFICULTY_MODE_KEY, ""));
		Assert.Equal(AppLevelData.STEERING_VALUE, PlayerPrefs.GetString(AppLevelData.CONTROL_TYPE_KEY, ""));
		Run("click BackBtn");
		Assert.False(Obj("MainSettings").activeSelf);
		Assert.True(Obj("MainMenu").activeSelf);
	}
}

/// <summary>Compares vectors within a distance.</summary>
public class Near : System.Collections.Generic.IEqualityComparer<Vector3>
{
	readonly float within;
	public Near(float within) { this.within = within; }
	/// <summary>
	/// Equal means no more than the given distance apart, so this relation is not transitive.
	/// </summary>
	public bool Equals(Vector3 a, Vector3 b) => Vector3.Distance(a, b) <= within;
	/// <summary>
	/// A constant hash keeps hashing consistent with distance-based equality; vectors that are near
	/// each other could otherwise hash differently.
	/// </summary>
	public int GetHashCode(Vector3 v) => 0;
}
