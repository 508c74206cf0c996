/*
 * Shows a settings screen that loads stored preferences into its UI controls when enabled and
 * writes each change back to PlayerPrefs, saving it at once. OnEnable sets the difficulty and
 * control toggles and then calls GetGraphicsValues to place the quality slider and effect toggles.
 * The UI then calls OnSliderValueChanged and OnToggleValueChanged, which branch on the sending
 * control's GameObject name, so renaming a control in the scene quietly stops it being handled.
 * Tab toggles choose which one of four panels is active, and ButtonClick hides this screen and
 * reactivates the main menu.
 */
using UnityEngine;
using UnityEngine.UI;
	
	[System.Serializable]
	public class MainSettingsScript : MonoBehaviour {
		
		public GameObject MainMenu;
		public GameObject ControlsPanel;
		public GameObject GraphicsPanel;
		public GameObject AudioPanel;
		public GameObject DifficultyPanel;

		public Text DifficultyTxt;
		public Text GraphicsTxt;
		public Slider GraphicsSlider;
		public Slider AudioSlider;
		public Toggle SteeringTgl;
		public Toggle ArrowsTgl;
		public Toggle AccelerometerTgl;

		public Toggle TreesTgl;
		public Toggle GrassTgl;
		public Toggle DustTgl;

		public Toggle EasyTgl;
		public Toggle HardTgl;

		public AudioSource audioSource;
		public AudioClip TickSound;
		public AudioClip ClickSound;
		
		 public virtual void 	OnEnable (){
			// A missing key counts as easy mode. Only the matching toggle is switched on; the
			// other is left as it is.
			if (PlayerPrefs.GetString(AppLevelData.DIFFICULTY_MODE_KEY, AppLevelData.EASY_MODE_VALUE).Equals(AppLevelData.EASY_MODE_VALUE)) {
				EasyTgl.isOn = true;		
			} else {
				HardTgl.isOn = true;
			}
			// Difficulty can be changed only while the loaded scene is named "MainMenu"; in any
			// other scene both toggles are shown but locked.
			if (!Application.loadedLevelName.Equals("MainMenu")) {
				EasyTgl.interactable = false;
				HardTgl.interactable = false;
			}

			// A missing key means steering. Any stored value other than steering or arrows,
			// including an unknown one, turns on the accelerometer toggle.
			if (PlayerPrefs.GetString(AppLevelData.CONTROL_TYPE_KEY, AppLevelData.STEERING_VALUE).Equals(AppLevelData.STEERING_VALUE)) {
				SteeringTgl.isOn = true;
			} else if (PlayerPrefs.GetString(AppLevelData.CONTROL_TYPE_KEY, AppLevelData.STEERING_VALUE).Equals(AppLevelData.ARROWS_VALUE)) {
				ArrowsTgl.isOn = true;
			} else {
				AccelerometerTgl.isOn = true;
			}
			// Setting isOn or a slider value raises that control's change event when the value
			// actually changes, so the handlers below may run during OnEnable and save the same
			// values again.
			GetGraphicsValues();
			AudioSlider.value = PlayerPrefs.GetFloat(AppLevelData.AUDIO_VOLUME_KEY, 1);
		}

		public virtual	void OnSliderValueChanged(Slider slider) {
			// The float slider value is truncated to an int before lookup, so 3.7 becomes 3 and
			// selects Medium.
			if (slider.name.Equals("GraphicsSlider")) {
				SetQualityValue((int)slider.value);
			} else if (slider.name.Equals("AudioSlider")) {
				PlayerPrefs.SetFloat(AppLevelData.AUDIO_VOLUME_KEY, slider.value);
				PlayerPrefs.Save();
				// AudioListener.volume is global, so the new level applies to all audio straight
				// away.
				AudioListener.volume = slider.value;
			}
		}

		public virtual	void OnToggleValueChanged(Toggle tgl) {
			// The isOn checks mean only the toggle being switched on acts; the one switching off
			// in the same change is ignored.
			if (tgl.name.Equals("SteeringTgl") && tgl.isOn) {
				playAudio();
				PlayerPrefs.SetString(AppLevelData.CONTROL_TYPE_KEY, AppLevelData.STEERING_VALUE);
				PlayerPrefs.Save();
			} else if (tgl.name.Equals("ArrowsTgl") && tgl.isOn) {
				playAudio();
				PlayerPrefs.SetString(AppLevelData.CONTROL_TYPE_KEY, AppLevelData.ARROWS_VALUE);
				PlayerPrefs.Save();
			} else if (tgl.name.Equals("AccelerometerTgl") && tgl.isOn) {
				playAudio();
				PlayerPrefs.SetString(AppLevelData.CONTROL_TYPE_KEY, AppLevelData.ACCELEROMETER_VALUE);
				PlayerPrefs.Save();
			}

			// Effect toggles act on both on and off and store the strings "true" or "false", which
			// GetGraphicsValues compares against.
			if (tgl.name.Equals("TreesTgl")) {
				if (tgl.isOn) {
					PlayerPrefs.SetString(AppLevelData.TREES_ENABLED_KEY, "true");
				} else {
					PlayerPrefs.SetString(AppLevelData.TREES_ENABLED_KEY, "false");
				}
				PlayerPrefs.Save();
			} else if (tgl.name.Equals("GrassTgl")) {
				if (tgl.isOn) {
					PlayerPrefs.SetString(AppLevelData.GRASS_ENABLED_KEY, "true");
				} else {
					PlayerPrefs.SetString(AppLevelData.GRASS_ENABLED_KEY, "false");
				}
				PlayerPrefs.Save();
			} else if (tgl.name.Equals("DustTgl")) {
				if (tgl.isOn) {
					PlayerPrefs.SetString(AppLevelData.DUST_ENABLED_KEY, "true");
					// Dust also sets a static flag on AppLevelData, so running code can see the
					// change without reading prefs.
					AppLevelData.DustEnabled = true;
				} else {
					PlayerPrefs.SetString(AppLevelData.DUST_ENABLED_KEY, "false");
					AppLevelData.DustEnabled = false;
				}
				PlayerPrefs.Save();
			}

			// Each tab toggle activates its own panel and deactivates the other three.
			if (tgl.name.Equals("ControlsTgl") && tgl.isOn) {
				playAudio();
				ControlsPanel.SetActive(true);
				GraphicsPanel.SetActive(false);
				AudioPanel.SetActive(false);
				DifficultyPanel.SetActive(false);
			} else if (tgl.name.Equals("GraphicsTgl") && tgl.isOn) {
				playAudio();
				ControlsPanel.SetActive(false);
				GraphicsPanel.SetActive(true);
				AudioPanel.SetActive(false);
				DifficultyPanel.SetActive(false);
			} else if (tgl.name.Equals("AudioTgl") && tgl.isOn) {
				playAudio();
				ControlsPanel.SetActive(false);
				GraphicsPanel.SetActive(false);
				AudioPanel.SetActive(true);
				DifficultyPanel.SetActive(false);
			} else if (tgl.name.Equals("DifficultyTgl") && tgl.isOn) {
				playAudio();
				ControlsPanel.SetActive(false);
				GraphicsPanel.SetActive(false);
				AudioPanel.SetActive(false);
				DifficultyPanel.SetActive(true);
			}

			if (tgl.name.Equals("EasyTgl") && tgl.isOn) {
				playAudio();
				PlayerPrefs.SetString(AppLevelData.DIFFICULTY_MODE_KEY, AppLevelData.EASY_MODE_VALUE);
				PlayerPrefs.Save();
				DifficultyTxt.text = "Easy";
			} else if (tgl.name.Equals("HardTgl") && tgl.isOn) {
				playAudio();
				PlayerPrefs.SetString(AppLevelData.DIFFICULTY_MODE_KEY, AppLevelData.HARD_MODE_VALUE);
				PlayerPrefs.Save();
				DifficultyTxt.text = "Hard";
			}
		}

		/// <summary>
		/// Maps slider positions 1 to 5 to a stored quality constant and a label. Any other value
		/// matches no case, so nothing is saved or shown.
		/// </summary>
		public virtual void SetQualityValue(int val) {
			switch (val) {
			case 1:	
				PlayerPrefs.SetInt(AppLevelData.GRAPHICS_QUALITY_KEY, AppLevelData.QUALITY_LOWEST_VALUE);
				PlayerPrefs.Save();
				GraphicsTxt.text = "Lowest";
				break;
			case 2:
				PlayerPrefs.SetInt(AppLevelData.GRAPHICS_QUALITY_KEY, AppLevelData.QUALITY_LOW_VALUE);
				PlayerPrefs.Save();
				GraphicsTxt.text = "Low";
				break;
			case 3:		
				PlayerPrefs.SetInt(AppLevelData.GRAPHICS_QUALITY_KEY, AppLevelData.QUALITY_MEDIUM_VALUE);
				PlayerPrefs.Save();
				GraphicsTxt.text = "Medium";
				break;
			case 4:
				PlayerPrefs.SetInt(AppLevelData.GRAPHICS_QUALITY_KEY, AppLevelData.QUALITY_HIGH_VALUE);
				PlayerPrefs.Save();
				GraphicsTxt.text = "High";
				break;
			case 5:			
				PlayerPrefs.SetInt(AppLevelData.GRAPHICS_QUALITY_KEY, AppLevelData.QUALITY_HIGHEST_VALUE);
				PlayerPrefs.Save();
				GraphicsTxt.text = "Highest";
				break;
			}
		}

		public virtual void GetGraphicsValues() {
			// This reverses SetQualityValue and defaults to medium. A stored value matching none
			// of the five leaves the slider and label unchanged.
			int activeQuality = PlayerPrefs.GetInt(AppLevelData.GRAPHICS_QUALITY_KEY, AppLevelData.QUALITY_MEDIUM_VALUE);
			if (activeQuality == AppLevelData.QUALITY_LOWEST_VALUE) {
				GraphicsTxt.text = "Lowest";
				GraphicsSlider.value = 1;
			} else if (activeQuality == AppLevelData.QUALITY_LOW_VALUE) {
				GraphicsTxt.text = "Low";
				GraphicsSlider.value = 2;
			} else if (activeQuality == AppLevelData.QUALITY_MEDIUM_VALUE) {
				GraphicsTxt.text = "Medium";
				GraphicsSlider.value = 3;
			} else if (activeQuality == AppLevelData.QUALITY_HIGH_VALUE) {
				GraphicsTxt.text = "High";
				GraphicsSlider.value = 4;
			} else if (activeQuality == AppLevelData.QUALITY_HIGHEST_VALUE) {
				GraphicsTxt.text = "Highest";
				GraphicsSlider.value = 5;
			}

			// These toggles are only ever turned off here. A stored "true" or a missing key leaves
			// each toggle in its scene state.
			if (PlayerPrefs.GetString(AppLevelData.TREES_ENABLED_KEY, "true").Equals("false")) {
				TreesTgl.isOn = false;
			}

			if (PlayerPrefs.GetString(AppLevelData.GRASS_ENABLED_KEY, "true").Equals("false")) {
				GrassTgl.isOn = false;
			}

			if (PlayerPrefs.GetString(AppLevelData.DUST_ENABLED_KEY, "true").Equals("false")) {
				DustTgl.isOn = false;
			}
			
		}

		public virtual void ButtonClick() {
			// The click sound plays only when the audio source is active and enabled; otherwise
			// the close still goes ahead silently.
			if (audioSource.isActiveAndEnabled) {
				audioSource.PlayOneShot(ClickSound);
			}
			// Deactivating this object means OnEnable runs again the next time the screen is
			// shown, reloading every control from prefs.
			this.gameObject.SetActive(false);
			MainMenu.SetActive(true);
		}

		/// <summary>
		/// Plays the tick sound for option changes, which is separate from the ClickSound used when
		/// closing.
		/// </summary>
		public virtual void playAudio() {
			if (audioSource.isActiveAndEnabled) {
				audioSource.PlayOneShot(TickSound);
			}
		}
	}
