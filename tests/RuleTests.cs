/*
 * Exercises gameplay rules by feeding text commands to the host through the Play base class and
 * then reading back UI components, saved PlayerPrefs, wheel colliders and static game state. Each
 * test starts from the settings the Play constructor resets, so tests that call Start or Finish
 * more than once see state carried over between loads within that test. Finish loads a level,
 * spends a number of frames, and then fires the finish trigger, so the stars and reward tests can
 * control the elapsed time.
 */
using System.Linq;
using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The rules and branches that the jobs rest on.</summary>
public class RuleTests : Play
{
	/// <summary>
	/// The frame count is the time spent before crossing the finish, so a larger count leaves less
	/// time for stars.
	/// </summary>
	void Finish(int level, int frames)
	{
		// The level index is set before Start issues the load, so the loaded scene reads data for
		// the same level.
		Start(level, $"set SelectedLevelInd {level}");
		// The extra frame after the trigger lets the level-complete dialog fill in its stars and
		// reward texts before the asserts read them.
		Run($"frames {frames}", "trigger LandCruiser FinishCollider", "frames 1");
	}

	[Fact]
	public void QualitySliderMapsOneToFiveAndIgnoresOtherValues()
	{
		Start(1);
		Run("click SettingsBtn");
		string[] labels = { "Lowest", "Low", "Medium", "High", "Highest" };
		// These are the terrain pixel-error values per quality step; the Distinct check below
		// keeps a swapped or repeated mapping from passing unnoticed.
		int[] errors = { AppLevelData.QUALITY_LOWEST_VALUE, AppLevelData.QUALITY_LOW_VALUE, AppLevelData.QUALITY_MEDIUM_VALUE, AppLevelData.QUALITY_HIGH_VALUE, AppLevelData.QUALITY_HIGHEST_VALUE };
		Assert.Equal(5, errors.Distinct().Count());
		for (int i = 0; i < 5; i++)
		{
			// Slider value i + 1 maps to labels[i], so value 3 shows "Medium" and saves
			// QUALITY_MEDIUM_VALUE.
			Run($"slide GraphicsSlider {i + 1}");
			Assert.Equal(labels[i], Get<Text>("GraphicsTxt").text);
			Assert.Equal(errors[i], Terrain.activeTerrain.heightmapPixelError);
			Assert.Equal(errors[i], PlayerPrefs.GetInt(AppLevelData.GRAPHICS_QUALITY_KEY, 0));
		}
		// The last in-range step was 5, so this only shows that 7 leaves "Highest" in place; the
		// saved key is not checked here.
		Run("slide GraphicsSlider 7");
		Assert.Equal("Highest", Get<Text>("GraphicsTxt").text);
		Assert.Equal(AppLevelData.QUALITY_HIGHEST_VALUE, Terrain.activeTerrain.heightmapPixelError);
	}

	[Fact]
	public void AnUnknownSavedControlTypeSelectsTheAccelerometer()
	{
		// An unrecognised control name is stored before the level loads, so the in-level settings
		// panel reads it.
		PlayerPrefs.SetString(AppLevelData.CONTROL_TYPE_KEY, "Joystick");
		Start(1);
		Run("click SettingsBtn");
		Assert.True(Get<Toggle>("AccelerometerTgl").isOn);
		Assert.False(Get<Toggle>("SteeringTgl").isOn || Get<Toggle>("ArrowsTgl").isOn);

		// The value is stored again before the main menu reloads, so the menu's panel is checked
		// against the same unknown value.
		PlayerPrefs.SetString(AppLevelData.CONTROL_TYPE_KEY, "Joystick");
		Run("load MainMenu", "frames 1", "click SettingsBtn");
		Assert.True(Get<Toggle>("AccelerometerTgl").isOn);
		Assert.False(Get<Toggle>("SteeringTgl").isOn || Get<Toggle>("ArrowsTgl").isOn);
	}

	[Fact]
	public void FreestyleCountsUpAndAnUnlistedCareerLevelFailsAtOnce()
	{
		// Level 99 has no career entry, so the game reaches GAME_OVER right after loading.
		Start(99, "set SelectedLevelInd 99");
		Assert.Equal(GameState.GAME_OVER, GamePlayGUI.gameState);

		Start(99, "set Game_Mode FREESTYLE");
		Run("frames 60");
		Assert.Equal(GameState.PLAY, GamePlayGUI.gameState);
		// After 60 frames the count-up timer shows one second.
		Assert.Equal("Time 0:01", Get<Text>("TimerTxt").text);
	}

	[Fact]
	public void DaylightFollowsTheSceneIndex()
	{
		(int level, float red)[] scenes = { (2, 0.7138f), (5, 0.5764f), (1, 0.7333f) };
		// The scenes are loaded out of order and end on level 1, so lighting left over from an
		// earlier load would fail the check.
		foreach (var (level, red) in scenes)
		{
			Run($"load {level}", "frames 1");
			Assert.Equal(red, RenderSettings.ambientLight.r, 4);
			Assert.Equal("DesertSkybox", RenderSettings.skybox.name);
			Assert.True(Obj("DirectionalLight").activeSelf);
			Assert.False(Car.HeadLights.activeSelf);
		}
	}

	[Fact]
	public void StarsFollowTheTimeLeftAndOnlyTwoOrMoreUnlock()
	{
		// On level 1, 14000 frames still earns 2 stars, which is enough to unlock the vehicle
		// reward.
		Finish(1, 14000);
		Assert.Equal(2, Get<Animator>("LevelCompleteDialog").GetInteger("Stars"));
		Assert.Equal("- Dodge Ram Unlocked", Get<Text>("Reward1Txt").text);

		Finish(2, 22500);
		Assert.Equal(1, Get<Animator>("LevelCompleteDialog").GetInteger("Stars"));
		Assert.Equal("", Get<Text>("Reward1Txt").text);
		// The default of 1 means the key was never written, so vehicle 2 is still locked after a
		// 1-star finish.
		Assert.Equal(1, PlayerPrefs.GetInt("IsVehicle_2_Locked", 1));
		Assert.Equal(1, PlayerPrefs.GetInt("Stars_in_level2", 0));
	}

	[Fact]
	public void RewardsComeOnceAndUnlockedLevelsNeverDrop()
	{
		// Five unlocked levels are saved first, so finishing level 3 must not lower the count.
		PlayerPrefs.SetInt(AppLevelData.UNLOCKED_LEVELS, 5);
		Finish(1, 1);
		Assert.Equal("- Dodge Ram Unlocked", Get<Text>("Reward1Txt").text);
		Finish(1, 1);
		Assert.Equal("", Get<Text>("Reward1Txt").text);

		Finish(3, 1);
		Assert.Equal("- Map 2 Unlocked", Get<Text>("Reward2Txt").text);
		Assert.Equal(2, PlayerPrefs.GetInt(AppLevelData.UNLOCKED_MAPS, 0));
		Finish(3, 1);
		Assert.Equal("", Get<Text>("Reward2Txt").text);
		Assert.Equal(5, PlayerPrefs.GetInt(AppLevelData.UNLOCKED_LEVELS, 0));
	}

	[Fact]
	public void GearsCapTheWheelsCutTorqueAndReverse()
	{
		Start(1);
		Run("down AcceleratorImg", "rpm 60", "frames 2");
		Assert.Equal(0, Car.RearLeftWheel.motorTorque);
		Assert.Equal(0, Car.RearLeftWheel.brakeTorque);
		// At 200 rpm in third gear, the front and rear wheels each get 280 torque.
		Run("toggle 3rdGearTgl on", "rpm 200", "frames 1");
		Assert.Equal(280, Car.RearLeftWheel.motorTorque, 3);
		Assert.Equal(280, Car.FrontLeftWheel.motorTorque, 3);
		// At 370 rpm, torque drops to zero.
		Run("rpm 370", "frames 1");
		Assert.Equal(0, Car.RearLeftWheel.motorTorque);
		Run("toggle RevGearTgl on", "rpm 0", "frames 1");
		Assert.Equal(-1500, Car.RearLeftWheel.motorTorque);
		Assert.Equal(1.2f, Car.targetPitch);
	}

	[Fact]
	public void BrakeAndHandbrakeOverrideTheWheels()
	{
		Start(1);
		Run("toggle 3rdGearTgl on", "down BrakeImg", "toggle HandBrakeTgl on", "frames 1");
		Assert.Equal(300, Car.FrontLeftWheel.brakeTorque);
		Assert.Equal(400, Car.RearRightWheel.brakeTorque);
		Assert.Equal(1f, Car.RearRightWheel.forwardFriction.extremumSlip);
		// The sound list is not cleared between runs, so exactly one "Brake" clip is expected
		// across both presses.
		Run("up BrakeImg", "toggle HandBrakeTgl off", "frames 1", "rpm 60", "down BrakeImg", "frames 2");
		Assert.Equal(1, Car.audio.playedOneShots.Count(c => c.name == "Brake"));
	}

	[Fact]
	public void OnlyHitsOnThePlayerColliderDealDamage()
	{
		Start(1);
		Run("collide FrontLeftWheel Rock 300", "collide TopCollider Rock 300", "collide Body Fence 300", "frames 1");
		Assert.Equal(0, Get<Slider>("DamageSlider").value);
		Assert.Equal(GameState.PLAY, GamePlayGUI.gameState);
		Assert.True(Obj("BlockingTxt").activeSelf);
		// This 200 hit is lighter than the ignored 300 hits, so the collider, not the force,
		// decides whether damage is dealt.
		Run("collide Body Rock 200", "frames 1");
		Assert.Equal(GameState.WRECKED, GamePlayGUI.gameState);
	}

	[Fact]
	public void RopeBendsOverABlocker()
	{
		Start(1, "set Game_Mode FREESTYLE");
		// The touch attaches the winch, and the anchor is then moved so the rope bends at z 999 on
		// its way to the anchor.
		Run("toggle WinchTgl on", "place LandCruiser 1020 3 990", "frames 2", "touch 0 960 700 Began", "frames 1",
			"place Anchor 1020 0.25 1003", "frames 6");
		Vector3[] rope = Get<LineRenderer>("Winch").positions;
		Assert.Equal(3, rope.Length);
		Assert.Equal(999, rope[1].z, 3);
		Assert.Equal(new Vector3(1020, 0.25f, 1003), rope[2]);
		Run("velocity 0 0 0", "down AcceleratorImg", "frames 1");
		// The pull follows the first rope segment toward the bend, not a straight line to the
		// anchor.
		Vector3 towardBend = (rope[1] - rope[0]).normalized;
		Assert.Equal(towardBend.y, Car.rigidbody.velocity.normalized.y, 3);
		Assert.Equal(towardBend.z, Car.rigidbody.velocity.normalized.z, 3);
	}

	[Fact]
	public void WinchHoldsItsLengthUntilPaidOutAndPullsOnlyBelowLiftSpeed()
	{
		Start(1, "set Game_Mode FREESTYLE");
		// While the winch holds its length, a velocity of (0, -1, -1) pulling away is reduced, so
		// z stays above -0.99.
		Run("toggle WinchTgl on", "frames 1", "touch 0 960 700 Began", "frames 2", "velocity 0 -1 -1", "frames 20");
		Assert.True(Car.rigidbody.velocity.z > -0.99f);
		Run("button Fire2 held", "frames 30");
		Vector3 paidOut = Car.rigidbody.velocity;
		Run("frames 20");
		Assert.Equal(paidOut, Car.rigidbody.velocity);
		// At a speed of 5, the winch leaves the velocity untouched.
		Run("button Fire2 up", "velocity 0 0 5", "down AcceleratorImg", "frames 5");
		Assert.Equal(new Vector3(0, 0, 5), Car.rigidbody.velocity);
	}

	[Fact]
	public void RestingGoatLiesDownOnceAndStandsAgainOnTheNextApproach()
	{
		Start(1);
		Animation goat = Get<Animation>("RestingGoat");
		Run("place LandCruiser 1100 1 1065", "frames 1");
		Assert.Null(goat.playing);
		// The car moves away, back in to z 1055, and away again, after which the goat plays "Stand
		// Up".
		Run("place LandCruiser 1100 1 1080", "frames 1", "place LandCruiser 1100 1 1055", "frames 1", "place LandCruiser 1100 1 1080", "frames 1");
		Assert.Equal("Stand Up", goat.playing);
	}

	[Fact]
	public void DifficultyIsLockedOutsideTheMainMenu()
	{
		EngineLoop.LoadScene(4, "Level4", Scenes.MainMenu);
		Run("frames 1", "click SettingsBtn", "toggle DifficultyTgl on");
		Assert.True(Get<Toggle>("EasyTgl").isOn);
		// Carriage returns are stripped so the match does not depend on the platform's line
		// endings.
		Assert.Equal("'HardTgl' is not interactable\n", Run("toggle HardTgl on").Replace("\r", ""));
		Assert.Equal(AppLevelData.EASY_MODE_VALUE, PlayerPrefs.GetString(AppLevelData.DIFFICULTY_MODE_KEY, ""));
	}
}
