/*
 * Loads saved preferences into the settings panel's controls when it is enabled, and saves each
 * control change back to PlayerPrefs as soon as it happens. OnEnable and GetGraphicsValues read
 * the stored values and set the sliders, toggles and label. The slider and toggle handlers save
 * the change and apply it at once to the active terrain, the static GamePlayGUI audio source and
 * control type, or the AppLevelData dust flag. Handlers pick a branch by the control's GameObject
 * name, so a renamed control matches no branch and is ignored.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class SettingsScript : MonoBehaviour {
	public GameObject MainUI;
	public Text GraphicsTxt;
	public Slider GraphicsSlider;
	public Slider AudioSlider;
	public Toggle SteeringTgl;
	public Toggle ArrowsTgl;
	public Toggle AccelerometerTgl;
	public Toggle TreesTgl;
	public Toggle GrassTgl;
	public Toggle DustTgl;
	public AudioClip TickSound;
	public GamePlayGUI gamePlayGUI;

	public virtual void OnEnable() {
		// A missing key counts as steering, and any stored value other than steering or arrows
		// selects the accelerometer toggle.
		if (PlayerPrefs.GetString (AppLevelData.CONTROL_TYPE_KEY, AppLevelData.STEERING_VALUE) == AppLevelData.STEERING_VALUE)
			SteeringTgl.isOn = true;
		else if (PlayerPrefs.GetString (AppLevelData.CONTROL_TYPE_KEY, AppLevelData.STEERING_VALUE) == AppLevelData.ARROWS_VALUE)
			ArrowsTgl.isOn = true;
		else AccelerometerTgl.isOn = true;

		// Quality is loaded before volume. The feature toggles are only ever switched off here, so
		// a flag that is stored as "true" or is absent leaves its toggle as set in the scene.
		GetGraphicsValues ();
		AudioSlider.value = PlayerPrefs.GetFloat (AppLevelData.AUDIO_VOLUME_KEY, 1f);
	}

	public virtual void OnSliderValueChanged(Slider slider) {
		// The slider value is cast to int, which truncates it. SetQualityValue acts only on 1 to
		// 5, so any other value changes nothing.
		if (slider.name.Equals ("GraphicsSlider"))
			SetQualityValue( (int)slider.value); 
		else if (slider.name.Equals ("AudioSlider")) {
			PlayerPrefs.SetFloat(AppLevelData.AUDIO_VOLUME_KEY, slider.value);
			PlayerPrefs.Save ();
			// The volume is also set on the shared audio source, so it takes effect immediately
			// instead of only on the next load.
			GamePlayGUI.Audio.volume = slider.value;
		}
	}

	public virtual void OnToggleValueChanged(Toggle tgl) {
		// The control-type branches need isOn, so only the toggle being switched on saves. The
		// toggle being switched off matches no later name and does nothing.
		if (tgl.name.Equals ("SteeringTgl") && tgl.isOn) {
			GamePlayGUI.Audio.PlayOneShot (TickSound);
			PlayerPrefs.SetString (AppLevelData.CONTROL_TYPE_KEY, AppLevelData.STEERING_VALUE);
			PlayerPrefs.Save ();
			GamePlayGUI.ControlType = AppLevelData.STEERING_VALUE;
		} else if (tgl.name.Equals ("ArrowsTgl") && tgl.isOn) {
			GamePlayGUI.Audio.PlayOneShot (TickSound);
			PlayerPrefs.SetString (AppLevelData.CONTROL_TYPE_KEY, AppLevelData.ARROWS_VALUE);
			PlayerPrefs.Save ();
			GamePlayGUI.ControlType = AppLevelData.ARROWS_VALUE;
		} else if (tgl.name.Equals ("AccelerometerTgl") && tgl.isOn) {
			GamePlayGUI.Audio.PlayOneShot (TickSound);
			PlayerPrefs.SetString (AppLevelData.CONTROL_TYPE_KEY, AppLevelData.ACCELEROMETER_VALUE);
			PlayerPrefs.Save ();
			GamePlayGUI.ControlType = AppLevelData.ACCELEROMETER_VALUE;
		} else if (tgl.name.Equals ("TreesTgl"))
		{
			if (tgl.isOn) {
				PlayerPrefs.SetString(AppLevelData.TREES_ENABLED_KEY, "true");
				// A distance of zero stops the terrain drawing trees. The grass branch does the
				// same with detailObjectDistance.
				Terrain.activeTerrain.treeDistance = 1000f;
			} else {
				PlayerPrefs.SetString(AppLevelData.TREES_ENABLED_KEY, "false");
				Terrain.activeTerrain.treeDistance = 0f;
			}
			PlayerPrefs.Save ();
		} else if (tgl.name.Equals ("GrassTgl"))
		{
			if (tgl.isOn) {
				PlayerPrefs.SetString(AppLevelData.GRASS_ENABLED_KEY, "true");
				Terrain.activeTerrain.detailObjectDistance = 250f;
			} else {
				PlayerPrefs.SetString(AppLevelData.GRASS_ENABLED_KEY, "false");
				Terrain.activeTerrain.detailObjectDistance = 0f;
			}
			PlayerPrefs.Save ();
		} else if (tgl.name.Equals ("DustTgl"))
		{
			if (tgl.isOn) {
				PlayerPrefs.SetString(AppLevelData.DUST_ENABLED_KEY, "true");
				AppLevelData.DustEnabled = true;
			} else {
				PlayerPrefs.SetString(AppLevelData.DUST_ENABLED_KEY, "false");
				AppLevelData.DustEnabled = false;
			}
			PlayerPrefs.Save ();
		}
	}

	/// <summary>
	/// Maps slider positions to AppLevelData quality constants. The same constant is stored and
	/// used as the terrain's heightmapPixelError. For example, val 3 stores QUALITY_MEDIUM_VALUE
	/// and shows "Medium".
	/// </summary>
	public virtual void SetQualityValue(int val) {
		if (val == 1) {
			PlayerPrefs.SetInt (AppLevelData.GRAPHICS_QUALITY_KEY, AppLevelData.QUALITY_LOWEST_VALUE);
			PlayerPrefs.Save ();
			GraphicsTxt.text = "Lowest";
			Terrain.activeTerrain.heightmapPixelError = AppLevelData.QUALITY_LOWEST_VALUE;
		} else if (val == 2) {
			PlayerPrefs.SetInt (AppLevelData.GRAPHICS_QUALITY_KEY, AppLevelData.QUALITY_LOW_VALUE);
			PlayerPrefs.Save ();
			GraphicsTxt.text = "Low";
			Terrain.activeTerrain.heightmapPixelError = AppLevelData.QUALITY_LOW_VALUE;
		} else if (val == 3) {
			PlayerPrefs.SetInt (AppLevelData.GRAPHICS_QUALITY_KEY, AppLevelData.QUALITY_MEDIUM_VALUE);
			PlayerPrefs.Save ();
			GraphicsTxt.text = "Medium";
			Terrain.activeTerrain.heightmapPixelError = AppLevelData.QUALITY_MEDIUM_VALUE;
		} else if (val == 4) {
			PlayerPrefs.SetInt (AppLevelData.GRAPHICS_QUALITY_KEY, AppLevelData.QUALITY_HIGH_VALUE);
			PlayerPrefs.Save ();
			GraphicsTxt.text = "High";
			Terrain.activeTerrain.heightmapPixelError = AppLevelData.QUALITY_HIGH_VALUE;
		} else if (val == 5) {
			PlayerPrefs.SetInt (AppLevelData.GRAPHICS_QUALITY_KEY, AppLevelData.QUALITY_HIGHEST_VALUE);
			PlayerPrefs.Save ();
			GraphicsTxt.text = "Highest";
			Terrain.activeTerrain.heightmapPixelError = AppLevelData.QUALITY_HIGHEST_VALUE;
		}
	}
	public virtual void GetGraphicsValues() {
		// This is the inverse of SetQualityValue, and a missing key defaults to medium, which is
		// slider position 3. A stored number matching no constant leaves the slider and label
		// unchanged.
		int quality = PlayerPrefs.GetInt (AppLevelData.GRAPHICS_QUALITY_KEY, AppLevelData.QUALITY_MEDIUM_VALUE);
		if (quality == AppLevelData.QUALITY_LOWEST_VALUE) {
			GraphicsTxt.text = "Lowest";
			GraphicsSlider.value = 1f;
		} else if (quality == AppLevelData.QUALITY_LOW_VALUE) {
			GraphicsTxt.text = "Low";
			GraphicsSlider.value = 2f;
		} else if (quality == AppLevelData.QUALITY_MEDIUM_VALUE) {
			GraphicsTxt.text = "Medium";
			GraphicsSlider.value = 3f;
		} else if (quality == AppLevelData.QUALITY_HIGH_VALUE) {
			GraphicsTxt.text = "High";
			GraphicsSlider.value = 4f;
		} else if (quality == AppLevelData.QUALITY_HIGHEST_VALUE) {
			GraphicsTxt.text = "Highest";
			GraphicsSlider.value = 5f;
		}
		// Flags are stored as the strings "true" and "false", and only an exact "false" switches a
		// toggle off.
		if (PlayerPrefs.GetString (AppLevelData.TREES_ENABLED_KEY, "true").Equals ("false"))
			TreesTgl.isOn = false;
		if (PlayerPrefs.GetString (AppLevelData.GRASS_ENABLED_KEY, "true").Equals ("false"))
			GrassTgl.isOn = false;
		if (PlayerPrefs.GetString (AppLevelData.DUST_ENABLED_KEY, "true").Equals ("false"))
			DustTgl.isOn = false;
	}
	public virtual void Main() {
	}
}
