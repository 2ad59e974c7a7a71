/*
 * Plays music and sound effects through one AudioSystem object that Instance() builds from a
 * prefab on first use. Background music runs on a single AudioSource that PlayLoopMusic creates
 * lazily. Effects come from a pool of extra AudioSources on the same GameObject, which
 * GetAudioSource reuses or grows. Clips are picked by name from the audio_sources array. Music
 * calls check the player's music switch and effect calls check the sound-effect switch before
 * starting anything.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Audio;
using System.Collections.Generic;
using System.Linq;


public class AudioSystem : MonoBehaviour {

	private const float defaultMusicVolume = 0.5f;
	public bool isPlayFx = true;
	public bool isPlayMusic = true;
	private static AudioSystem instance = null;
	private AudioSource audio_source;
	/// <summary>
	/// Pool of effect sources. A source is reused once isPlaying is false, and that includes paused
	/// sources, so a later PlayVoice may take over a paused voice.
	/// </summary>
	private List<AudioSource> list_audio_source = new List<AudioSource>();
	public AudioClip[] audio_sources;

	private void Initialize () {
		
	}

	public static AudioSystem Instance() {
		if (instance == null) {

			GameObject instanceGO = Instantiate (Resources.Load("Prefabs/Sound")) as GameObject;
			instanceGO.name = "AudioSystem";
			instance = instanceGO.GetComponent<AudioSystem>();

			// Only do one time operation
			instance.Initialize();
			// Keeps the object, and every source later added to it, alive across scene loads.
			DontDestroyOnLoad(instanceGO);
			return instance;
		}

		return instance;
	}

	private AudioSource _bgm_Source;

	public void FadeOutMusic() {
		if (_bgm_Source == null) {
			return;
		}

		// Steps of 0.005 every 0.01 s take the default volume of 0.5 to zero in 100 steps, so the
		// fade lasts about a second or longer. The source keeps playing silently until
		// PlayLoopMusic restores its volume.
		StartCoroutine(fadeOutMusic(0.005f));

	}

	private IEnumerator fadeOutMusic (float value) {
		while (_bgm_Source.volume > 0f)
		{
			_bgm_Source.volume -= value;
			yield return new WaitForSeconds(0.01f);
		}
	}

	public void PlayVoice (string file_name, float vol = 1f) {
		if (!GameDataController.getInstance._playerSetting.isSoundFxEnabled) {
			return;
		}

		AudioClip clip = GetClipByName(file_name);
		if (clip != null) {
			AudioSource audioSource = GetAudioSource();
			audioSource.clip = clip;
			audioSource.loop = false;
			audioSource.volume = vol;
			audioSource.Play();
			// Remembered so that PauseVoice acts on the most recently started effect.
			audio_source = audioSource;
		}
	}

	public void PlayLoopVoice (string file_name) {

		if (!GameDataController.getInstance._playerSetting.isSoundFxEnabled) {
			return;
		}

		AudioClip clip = GetClipByName(file_name);
		if (clip != null) {
			// A pooled source that already holds this clip, playing or not, is restarted instead
			// of taking another one from the pool.
			AudioSource audioSource = list_audio_source.Where(p => p.clip == clip).FirstOrDefault();
			if (audioSource) {
				audioSource.loop = true;
				audioSource.Play();
			} else {

				//PlayLoop at the first time
				audioSource = GetAudioSource();

				audioSource.volume = 1;
				audioSource.clip = clip;
				audioSource.loop = true;
				audioSource.Play();
			}
			audio_source = audioSource;
		}
	}

	public void PauseMusic() {

		if (_bgm_Source == null) {
			return;
		}

		_bgm_Source.Pause();
	}

	public void ResaumMuic() {

		if (!GameDataController.getInstance._playerSetting.isSoundEnabled) {
			return;
		}

		if (_bgm_Source == null) {
			// If no music has been started yet, resuming starts the clip named music_home_map.
			PlayLoopMusic("music_home_map");
		} else {
			_bgm_Source.Play();
		}
	}

	public void RestartCurrentMusic(string file_name) {
		if (!GameDataController.getInstance._playerSetting.isSoundEnabled) {
			return;
		}

		AudioClip clip = GetClipByName(file_name);
		if (clip != null && _bgm_Source != null) {
			// Only rewinds a music source PlayLoopMusic has created; does not switch clips.
			_bgm_Source.time = 0;
		}
	}

	public void PlayLoopMusic (string file_name) {
		if (!GameDataController.getInstance._playerSetting.isSoundEnabled) {
			return;
		}

		AudioClip clip = GetClipByName(file_name);
		if (clip != null) {
			if (_bgm_Source == null) {
				_bgm_Source = gameObject.AddComponent<AudioSource>();
				_bgm_Source.loop = true;
			}
			// Resetting the volume here undoes any earlier FadeOutMusic.
			_bgm_Source.volume = defaultMusicVolume;
			_bgm_Source.clip = clip;
			_bgm_Source.Play();
		}
	}

	public void PauseVoice() {
		if (audio_source == null) {
			return;
		}

		audio_source.Pause();
	}

	public void PauseVoiceByName(string name) {
		var track = list_audio_source.Where(p => p.clip.name == name).FirstOrDefault();
		if (track) {
			track.Pause();
		} else {
			return;
		}
	}

	public void StopMusicByName (string name) {
		var track = list_audio_source.Where(p => p.clip.name == name).FirstOrDefault();
		if (track) {
			track.Stop();
		} else {
			return;
		}
	}

	public void ResumeVoice (string name) {

		if (!GameDataController.getInstance._playerSetting.isSoundFxEnabled) {
			return;
		}

		var track = list_audio_source.Where(p => p.clip.name == name).FirstOrDefault();
		if (track) {
			track.Play();
		} else {
			return;
		}
	}

	private AudioSource GetAudioSource() {
		
		var item = list_audio_source.Where(w => w.isPlaying == false).FirstOrDefault();
		if (item == null) {
			item = gameObject.AddComponent<AudioSource>();
			list_audio_source.Add(item);
			return item;
		}

		return item;
	}

	private AudioClip GetClipByName(string name) {
		// Returns the first clip with this exact name, or null, in which case the calling methods
		// do nothing.
		return audio_sources.Where(oc => oc.name == name).FirstOrDefault();
	}

}
