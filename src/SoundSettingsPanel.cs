using Welnora.Core.Utils;
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// Sound/Music pop-up
/// </summary>
public class SoundSettingsPanel : MonoBehaviour
{
	private Button _freeSpace;
	private Toggle _tglSound; // Sound toggler
	private Toggle _tglMusic; // Music toggler

	public static SoundSettingsPanel Instance { get; private set; }

	[HideInInspector]
	public GameObject buttons; // Sound/Music buttons container

	/// <summary>
	/// Show this popup
	/// </summary>
	public void Show()
	{
		// Set same states for togglers
		_tglMusic.isOn = AudioPlayer.MusicMute;
		_tglSound.isOn = AudioPlayer.SoundMute;

		// Activation this object (Popup)
		gameObject.SetActive(true);
	}

	/// <summary>
	/// Hide this popup
	/// </summary>
	public void Hide()
	{
		// Deactivation this object (Popup)
		gameObject.SetActive(false);
	}

	/// <summary>
	/// Initialization instance
	/// </summary>
	public void Init()
	{
		Instance = this;

		buttons = transform.FindChild("Buttons").gameObject;

		// Get components
		_tglMusic = gameObject.GetChild<Toggle>("Buttons/BtnMusic/Button");
		_tglSound = gameObject.GetChild<Toggle>("Buttons/BtnSounds/Button");

		_tglMusic.isOn = AudioPlayer.MusicMute;
		_tglSound.isOn = AudioPlayer.SoundMute;

		InitListeners();
	}

	public void SetSoundToggleState(bool isOn)
	{
		_tglSound.isOn = isOn;
	}

	/// <summary>
	/// Initialization all listeners to ui elements
	/// </summary>
	private void InitListeners()
	{
		_tglSound.onValueChanged.AddListener(OnSoundToggled);

		_tglMusic.onValueChanged.AddListener(OnMusicToggled);
	}

	/// <summary>
	/// Sound Toggled event
	/// </summary>
	private void OnSoundToggled(bool state)
	{
		AudioPlayer.Instance.MuteSounds(state);
	}

	/// <summary>
	/// Music Toggled event
	/// </summary>
	private void OnMusicToggled(bool state)
	{
		AudioPlayer.Instance.MuteMusic(state);
	}
}
