/*
 * Plays one looping music source and five effect sources, each with its own clip array. Awake
 * reads the saved music and sound settings into the mute flags and starts the background music
 * unless it is muted. The Enable and Disable methods change a source's enabled state, its mute
 * state and the flag the Play methods check, all together. Other pages reach this class through
 * the static obj and check it for null first.
 */
using UnityEngine;
public class RPlayer:MonoBehaviour
{
    public AudioSource MUSICSOURCE;
    public AudioSource SOUNDSOURCE;
	public AudioSource SOURCE3;
	public AudioSource SOURCE4;
	public AudioSource SOURCE5;
	public AudioSource SOURCE6;
    public AudioClip bg_music_clip;
    public bool PlayMusicDefault = true;
    public bool PlayMusicLoop = true;
    public bool ismutemusic = false;
    public bool ismutesound = false;
    public static RPlayer obj;
        
	public AudioClip[] soundclips = new AudioClip[]{ };

	public AudioClip[] source3clips = new AudioClip[]{ };

	public AudioClip[] source4clips = new AudioClip[]{ };

	public AudioClip[] source5clips = new AudioClip[]{ };

	public AudioClip[] source6clips = new AudioClip[]{ };

    void Awake()
    {
		obj = this;
		SETTINGUTILS.GetSaved_MusicStatus ();
		ismutemusic = !SETTINGUTILS.music;
		SETTINGUTILS.GetSaved_SoundStatus ();
		ismutesound = !SETTINGUTILS.sound;
		// PlayBgM checks ismutemusic itself, so music stays silent when the saved setting is off.
		if (PlayMusicDefault == true) {
			PlayBgM (PlayMusicLoop);
		
		}
    }



    public void EnableSounds()
    {
		ismutesound = false;
		SOUNDSOURCE.enabled = true;
		SOURCE3.enabled = true;
		SOURCE4.enabled = true;
		SOURCE5.enabled = true;
		SOURCE6.enabled = true;

        SOUNDSOURCE.mute = false;
		SOURCE3.mute = false;
		SOURCE4.mute = false;
		SOURCE5.mute = false;
		SOURCE6.mute = false;

    }

    public void DisableSounds()
    {
		ismutesound = true;
		SOUNDSOURCE.enabled = false;
		SOURCE3.enabled = false;
		SOURCE4.enabled = false;
		SOURCE5.enabled = false;
		SOURCE6.enabled = false;

        SOUNDSOURCE.mute = true;
		SOURCE3.mute = true;
		SOURCE4.mute = true;
		SOURCE5.mute = true;
		SOURCE6.mute = true;

    }

    public void EnableMusic()
    {
        MUSICSOURCE.enabled = true;
        MUSICSOURCE.mute = false;
        ismutemusic = false;

        // Turning music back on restarts the clip from the beginning, always looping.
        PlayBgM(true);
    }

    public void DisableMusic()
    {
        ismutemusic = true;
        MUSICSOURCE.enabled = false;
        MUSICSOURCE.mute = true;
    }
      
	public void PlayBgM(bool sloop)
    {
		if (ismutemusic == false) {
			MUSICSOURCE.clip = bg_music_clip;
			MUSICSOURCE.loop = sloop;
			MUSICSOURCE.GetComponent<AudioSource> ().Play ();
		}
    }

    public void StopBgM()
    {
        if (ismutemusic == false)
        {
            MUSICSOURCE.Stop();
        }
    }


	public void PlayClip(int clipindex, ulong delayy) {
        // An index past the end of the array is ignored, so a source with no clips stays silent.
        if (clipindex >= soundclips.Length)
            return;
		if (ismutesound == false) {
			SOUNDSOURCE.clip = soundclips [clipindex];
			SOUNDSOURCE.Play ();	
		}
	}

	public void PlaySource3Clip(int clipindex, ulong delayy,string Empty = " no char sound") {
		if (clipindex >= source3clips.Length)
			return;
		if (ismutesound == false) {
			SOURCE3.clip = source3clips [clipindex];
			// The delay goes to AudioSource.Play(ulong), where Unity counts the delay in samples.
			SOURCE3.Play (delayy);	
		}
	}

	//while click sounds and misc regular old sounds
	public void PlaySource4Clip(int clipindex, ulong delayy) {
		if (clipindex >= source4clips.Length)
			return;
		// A request that comes while SOURCE4 is still playing is dropped, not queued.
		if (ismutesound == false && SOURCE4.isPlaying == false) {
			SOURCE4.clip = source4clips [clipindex];
			SOURCE4.Play (delayy);	
		}
	}


	public void PlaySource5Clip(int clipindex, ulong delayy) {
		// Together with the check below, only indexes under the array length get through.
		if (clipindex > source5clips.Length)
			return;
		if (ismutesound == false && clipindex<source5clips.Length) {
			SOURCE5.clip = source5clips [clipindex];
			SOURCE5.Play (delayy);	
		}
	}

	public void PlaySource6Clip(int clipindex, ulong delayy) {
		if (clipindex > source6clips.Length)
			return;
		if (ismutesound == false && clipindex < source6clips.Length) {
			SOURCE6.clip = source6clips [clipindex];
			SOURCE6.Play (delayy);	
		}
	}

 }
