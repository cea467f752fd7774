/*
 * Plain helper owned by GameManager that drives the looping background music on
 * GameManager.audioSource, one-shot clips parented under an "Audios" object, and FairyGUI's UI
 * sound volume. Play and stop follow the saved audio flag, and UI sound switches between 0.3 and 0
 * along with the music.
 */
using FairyGUI;
using UnityEngine;

public class AudioSourceManager
{
	private Transform parent;
	private GameManager _gameManager;
	private AudioSource audioSourceClip;

	public AudioSourceManager(GameManager gameManager)
	{
		_gameManager = gameManager;
		parent = new GameObject("Audios").transform;
	}

	public void ReadAudioState()
	{
		if (PlayerPrefs.GetInt(DataEvents.Data_audio_state) == 1)
		{
			PlayAudio();
		}
		else
		{
			StopAudio();
		}
	}

	public void ChangeVolume(int value)
	{
		// value is a percentage, so 80 becomes 0.8f; the float cast avoids integer division, which
		// would give 0.
		_gameManager.audioSource.volume = (float) value / 100;
	}

	public void ChangeBGM(int _index)
	{
		
		if (_gameManager.AudioClips.Length > 0)
		{

			// _index must be a valid index into AudioClips.
			_gameManager.audioSource.clip = _gameManager.AudioClips[_index];
			_gameManager.audioSource.loop = true;
			_gameManager.audioSource.Play();
		}
		
		if (audioSourceClip != null)
		{
			UnityEngine.Object.Destroy(audioSourceClip.gameObject);
		}
	}

	public void StopAudio()
	{
		if (_gameManager.audioSource.isPlaying)
		{
			_gameManager.audioSource.Pause();
			if (audioSourceClip != null)
			{
				audioSourceClip.Pause();
			}

			Stage.inst.soundVolume = 0;
		}
	}


	public void PlayAudio()
	{
		if (!_gameManager.audioSource.isPlaying)
		{
			_gameManager.audioSource.Play();
			if (audioSourceClip != null)
			{
				audioSourceClip.Play();
			}

			Stage.inst.soundVolume = 0.3f;
		}
	}

	public void OnPlayClip(string clipPath, float volume)
	{
		// One-shot clips play only while the music is playing, so they are muted with it. Each
		// clip gets its own GameObject, which is destroyed after the clip's length.
		if (_gameManager.audioSource.isPlaying)
		{
			audioSourceClip = new GameObject().AddComponent<AudioSource>();
			audioSourceClip.volume = volume;
			audioSourceClip.clip = Resources.Load<AudioClip>(clipPath);
			audioSourceClip.Play();
			audioSourceClip.transform.SetParent(parent);
			UnityEngine.Object.Destroy(audioSourceClip.gameObject, audioSourceClip.clip.length);
		}
	}
}
