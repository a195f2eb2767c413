	/*
	 * Central audio controller with a static instance and static mute flags, loaded from saved
	 * prefs in Awake. Background music plays through MUSICSOURCE using bg_music_clip, and effects
	 * play through four sources, each with its own clip array. The Enable and Disable methods
	 * change both the flag and each source's enabled and mute state. The play methods check the
	 * flag first, so while muted they skip silently. Music arrays pair by index: PlayBgM uses
	 * element 0 of both and PlayBgM2 uses element 1.
	 */
	using UnityEngine;
	
	public class SoundManager : MonoBehaviour
	{
		public delegate void musicStatus();
		public static event musicStatus musicStatusEvent = null;
		
		public AudioSource[] MUSICSOURCE;
		
		public AudioSource SORUCE1 , SOURCE2 , SOURCE3 , SOURCE4 ;
		
		public AudioClip[] source1clips = new AudioClip[0] , 
		source2clips = new AudioClip[0] ,
		source3clips = new AudioClip[0] ,
		source4clips = new AudioClip[0] ;
		public AudioClip[] bg_music_clip;
		
		public bool PlayMusicDefault = true ;
		public bool PlayMusicLoop = true ;
		
		
		public static bool ismutesound = false ;
		public static bool ismutemusic = false;
		public static SoundManager obj ;


	    public float bgMusicDelay;
	    void Awake()
	    {
	        SoundManager.obj = this;
		
			// A default of 1 means an unsaved key counts as unmuted, and only a stored 0 mutes.
			int musicStats = PlayerPrefManager.getIntVal(PlayerPrefManager.musicKEY, 1);
			SoundManager.ismutemusic = musicStats == 0;
			SoundManager.ismutesound = PlayerPrefManager.getIntVal(PlayerPrefManager.soundsKey, 1) == 0;
       
		

		    Debug.Log(" ismutemusic" + SoundManager.ismutemusic + " musicStats" + musicStats);

		
			// PlayBgM still checks ismutemusic, so muted players hear nothing. The second track
			// starts only with two or more music sources, without delay, and needs a second clip
			// in bg_music_clip.
			if (PlayMusicDefault){
				PlayBgM(PlayMusicLoop,bgMusicDelay);

                if (MUSICSOURCE.Length > 1)
                {
                    PlayBgM2(PlayMusicLoop,0f);
                }
		   	}

	    }

		

		/// <summary>
		/// Null checks let unassigned sources be skipped. Both enabled and mute are restored, so
		/// sources also work after DisableSounds.
		/// </summary>
		public void EnableSounds()
	    {
		    SoundManager.ismutesound = false;
		    if (this.SORUCE1)
		    {
			    this.SORUCE1.enabled = true;
		    }
		    if (this.SOURCE2)
		    {
			    this.SOURCE2.enabled = true;
		    }
		    if (this.SOURCE3)
		    {
			    this.SOURCE3.enabled = true;
		    }
		    if (this.SOURCE4)
		    {
			    this.SOURCE4.enabled = true;
		    }
		    if (this.SORUCE1)
		    {
			    this.SORUCE1.mute = false;
		    }
		    if (this.SOURCE2)
		    {
			    this.SOURCE2.mute = false;
		    }
		    if (this.SOURCE3)
		    {
			    this.SOURCE3.mute = false;
		    }
		    if (this.SOURCE4)
		    {
			    this.SOURCE4.mute = false;
		    }
	    }

	    public void DisableSounds()
	    {
		    SoundManager.ismutesound = true;
		    if (this.SORUCE1)
		    {
			    this.SORUCE1.enabled = false;
		    }
		    if (this.SOURCE2)
		    {
			    this.SOURCE2.enabled = false;
		    }
		    if (this.SOURCE3)
		    {
			    this.SOURCE3.enabled = false;
		    }
		    if (this.SOURCE4)
		    {
			    this.SOURCE4.enabled = false;
		    }
		    if (this.SORUCE1)
		    {
			    this.SORUCE1.mute = true;
		    }
		    if (this.SOURCE2)
		    {
			    this.SOURCE2.mute = true;
		    }
		    if (this.SOURCE3)
		    {
			    this.SOURCE3.mute = true;
		    }
		    if (this.SOURCE4)
		    {
			    this.SOURCE4.mute = true;
		    }
	    }

	    public void EnableMusic()
	    {
		    // Every music source is re-enabled, but only element 0 is restarted, looping and
		    // without delay.
		    for (int i = 0; i < this.MUSICSOURCE.Length; i++)
		    {
                this.MUSICSOURCE[i].enabled= true;
                this.MUSICSOURCE[i].mute = false;
            }
		    // The flag must be cleared before PlayBgM, because PlayBgM returns early while music
		    // is muted.
		    SoundManager.ismutemusic = false;
			PlayBgM (true,0f);
		    print("EnableMusic");

	    }

	    /// <summary>
	    /// Disabling an AudioSource halts its playback, so no explicit Stop is needed here.
	    /// </summary>
	    public void DisableMusic()
	    {

		    print("DisableMusic");
		    SoundManager.ismutemusic = true;
		    
			for (int i = 0; i < this.MUSICSOURCE.Length; i++)
		    {
                this.MUSICSOURCE[i].enabled = false;
                this.MUSICSOURCE[i].mute = true;
            }
		
	    }

	public void PlayBgM (bool sloop , float _delay = 0)
	{
		if(!ismutemusic){
			MUSICSOURCE[0].clip = bg_music_clip[0];
			MUSICSOURCE[0].loop = sloop;
			MUSICSOURCE[0].GetComponent<AudioSource>().PlayDelayed(_delay);

		}
	}

	public void PlayBgM2 (bool sloop , float _delay = 0)
	{
		if(!ismutemusic){
			MUSICSOURCE[1].enabled = false;
			MUSICSOURCE[1].clip = bg_music_clip[1];
			MUSICSOURCE[1].loop = sloop;
			MUSICSOURCE[1].GetComponent<AudioSource>().PlayDelayed(_delay);
			MUSICSOURCE[1].enabled = true;
		}
	}

	/// <summary>
	/// When music is muted, the sources are already disabled, so Stop is skipped.
	/// </summary>
	public void StopBgM(){
		if(!ismutemusic){
			MUSICSOURCE[0].Stop();		
		}
	}
	
	
	public void PlaySource1Clip(int clipindex , float delayy ){
				
		// Out-of-range indices return early; with three clips, index 3 plays nothing.
		if (clipindex >= this.source1clips.Length) {
			return;
		}

		if(!ismutesound)
		{
		SORUCE1.clip = source1clips[clipindex];
		SORUCE1.PlayDelayed(delayy);
		}
	}
	
	public void PlaySource2Clip(int clipindex , float delayy ){
		
		// Index equal to Length passes this check, but the inner check below rejects it, so only
		// valid indices play.
		if (clipindex > this.source2clips.Length) {
			return;
		}
		if(!ismutesound)
		{
			
			if (clipindex < source2clips.Length) {		
			SOURCE2.clip = source2clips[clipindex];
			SOURCE2.PlayDelayed(delayy);
			}

		}
		
		
	}
	
	public void PlaySource3Clip(int clipindex , float delayy , string Empty = " no char sound" ){
		
		if (clipindex >= this.source3clips.Length) {
			return;
		}
		if(!ismutesound)
		{
		
			SOURCE3.clip = source3clips[clipindex];
			SOURCE3.PlayDelayed(delayy);

		}
		
		
	}
	
		public void PlaySource4Clip(int clipindex , float delayy ){
			
			if (clipindex >= this.source4clips.Length) {
				return;
			}
			if(!ismutesound) {

				// Unlike playButtonSound, this does not interrupt: a new request is dropped while
				// SOURCE4 is still playing.
				if(!SOURCE4.isPlaying)
				{
				SOURCE4.clip = source4clips[clipindex];			
				SOURCE4.PlayDelayed(delayy);

				}
		
		}


	}

	/// <summary>
	/// Shares SOURCE4 with PlaySource4Clip but always replaces whatever clip is playing.
	/// </summary>
	public void playButtonSound( int clipindex  , float _delay = 0){
		if (clipindex >= this.source4clips.Length) {
			return;
		}
		if(!ismutesound)
		{
			SOURCE4.clip = source4clips[clipindex];			
			SOURCE4.PlayDelayed(_delay);			
		}
		
	}
	
	/// <summary>
	/// The pitch persists on SOURCE4, so it affects every later clip played there, button sounds
	/// included.
	/// </summary>
	public void setPitch( float _pitch){
		
		SOURCE4.pitch = _pitch ;
	}


	public void stopBikeSound(){
		if(!ismutesound)
		{
			SOURCE4.Stop();
		}
	}


	public void StopSource2()
	{
		if (!ismutesound)
		{
			SOURCE2.Stop();
		}
    }
	/// <summary>
	/// Reports the real playing state without checking the mute flag.
	/// </summary>
	public bool IsSource2Playing()
	{
		return SOURCE2.isPlaying;
	}
}
