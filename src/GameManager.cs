/*
 * Persistent singleton that sets up shared services once: FairyGUI packages, content scaling to a
 * 1080x1920 reference, the button sound, the UIManager and the AudioSourceManager. It also holds
 * match counters and adds frame time to ads_time every frame.
 */
using FairyGUI;
using MoreMountains.NiceVibrations;
using UnityEngine;
using UnityEngine.Serialization;
using Random = UnityEngine.Random;

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// 是否开始游戏
    /// </summary>
    [HideInInspector] public bool isInGame;
    public AudioSource audioSource;
    public AudioClip[] AudioClips;
	[FormerlySerializedAs("_audioSourceManager")] public AudioSourceManager audioSourceManager = null;

	public static GameManager Instance { get; set; }
	public UIManager currentUiManager;
	public int playerGetNumber;
	public int enemyGetNumber;
	public int select_ballNumber;
	public float ads_time;
	public int player_Number;
	public int enemy_icon;
	void Awake()
	{
		enemy_icon = 1;


		// The first instance persists. Destroy is deferred, so a duplicate returns at once.
		if (Instance == null)
		{
			Instance = this;
			DontDestroyOnLoad(gameObject);
			MMVibrationManager.iOSInitializeHaptics();
		}
		else
		{
			Destroy(gameObject);
			return;
		}

		UIPackage.AddPackage("UI/Res_Common");
		UIPackage.AddPackage("UI/AudioClips");
		GRoot.inst.SetContentScaleFactor(1080, 1920, UIContentScaler.ScreenMatchMode.MatchWidthOrHeight);
		UIConfig.buttonSound =
			(NAudioClip) UIPackage.GetItemAssetByURL("ui://AudioClips/Button");
		Stage.inst.soundVolume = 0.3f;
		if (currentUiManager == null)
		{
			currentUiManager = new UIManager();
			currentUiManager.MainUIManager();

		}
		if (audioSourceManager == null)
		{
			// audioSource must be set before AudioSourceManager is built, because ChangeBGM,
			// ChangeVolume and ReadAudioState all use it. Starting the music and then applying the
			// saved state leaves it paused when the saved flag is off.
			audioSource = GetComponent<AudioSource>();
			audioSourceManager = new AudioSourceManager(this);
			audioSourceManager.ChangeBGM(0);
			audioSourceManager.ChangeVolume(80);
			audioSourceManager.ReadAudioState();
		}
	}

	void Update()
	{
        ads_time += Time.deltaTime;
    }
}
