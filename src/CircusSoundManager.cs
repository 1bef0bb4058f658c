/*
 * Persistent audio manager that adds four AudioSources to its own object: one for music and three
 * for effects, so clown swaps and drum rolls don't cut off general effects. Music plays an intro
 * clip and then a loop, or an end clip. Music volume and the effects mute flag persist in
 * PlayerPrefs. Drum rolls lower the music while they play and restore it when they finish.
 */
using SRF;
using UnityEngine;

public class CircusSoundManager : WMonoSingleton<CircusSoundManager>
{
	[SerializeField] private AudioClip clipBGMusic_Start;
	[SerializeField] private AudioClip clipBGMusic_Loop;
	[SerializeField] private AudioClip clipBGMusic_End;


	[SerializeField] private AudioClip[] clownSwapSounds;
	[SerializeField] private AudioClip[] clownLaughSounds;
	[SerializeField] private AudioClip clipSFXSimpleClaps;
	[SerializeField] private AudioClip clipSFX_HostTap;
	[SerializeField] private AudioClip clipSFX_CoinsDrop;
	[SerializeField] private AudioClip clipSFX_TabAndButtons;
	[SerializeField] private AudioClip clipSFX_CashIn;

	[SerializeField] private AudioClip clip_DrumsRolls_Start;
	[SerializeField] private AudioClip[] clip_DrumsRolls_Finishes;

	private float soundVolume;
	private float musicVolume;

	private AudioSource acBGMusic;
	private AudioSource sfx_ClownSwap;
	private AudioSource sfx_General;
	private AudioSource sfx_DrumRolls;


	public bool GetIsMusicMuted()
	{
		// Music counts as muted only at exactly 0 volume, so the music mute state lives in the
		// volume itself.
		return acBGMusic.volume == 0;
	}

	private bool isSFXMuted;

	public bool GetIsSFXMuted()
	{
		return isSFXMuted;
	}


	private void Awake()
	{
		// Only the first instance is kept; a duplicate destroys its object, and the survivor
		// outlives scene loads through DontDestroyOnLoad.
		if (instance)
		{
			Destroy(gameObject);
			return;
		}

		instance = this;
		musicVolume = PlayerPrefs.GetFloat("musicVolume", 0.5f);

		// The stored value is 1 when effects are on; any other value means muted, and the default
		// is on.
		isSFXMuted = PlayerPrefs.GetInt("sfxOn", 1) != 1;

		acBGMusic = gameObject.AddComponent<AudioSource>();
		acBGMusic.loop = true;
		acBGMusic.spatialBlend = 0;

		//sfx
		sfx_ClownSwap = gameObject.AddComponent<AudioSource>();
		sfx_ClownSwap.loop = false;
		sfx_ClownSwap.spatialBlend = 0;

		sfx_General = gameObject.AddComponent<AudioSource>();
		sfx_General.loop = false;
		sfx_General.spatialBlend = 0;

		sfx_DrumRolls = gameObject.AddComponent<AudioSource>();
		sfx_DrumRolls.loop = false;
		sfx_DrumRolls.spatialBlend = 0;


		DontDestroyOnLoad(gameObject);
	}

	public void SetMusicVolume(float vol)
	{
		musicVolume = vol;
		PlayerPrefs.SetFloat("musicVolume", vol);
		acBGMusic.volume = vol;
	}

	public void StartMusic()
	{
		acBGMusic.volume = musicVolume;
		acBGMusic.clip = clipBGMusic_Start;
		acBGMusic.loop = false;
		acBGMusic.Play();
		// Switches to the looping clip when the intro ends, unless the music is stopped or the end
		// theme starts first.
		Invoke("LoopMusic", clipBGMusic_Start.length);
	}

	/// <summary>
	/// Called by name through Invoke, so renaming it also requires changing the strings passed to
	/// Invoke and CancelInvoke.
	/// </summary>
	void LoopMusic()
	{
		acBGMusic.clip = clipBGMusic_Loop;
		acBGMusic.loop = true;
		acBGMusic.Play();
	}

	public void Play_Music_End()
	{
		CancelInvoke("LoopMusic");
		acBGMusic.volume = musicVolume;
		acBGMusic.clip = clipBGMusic_End;
		acBGMusic.loop = false;
		acBGMusic.Play();
	}
	
	
	public void StopMusic()
	{
		CancelInvoke("LoopMusic");
		acBGMusic.Stop();
	}

	public void ToggleMuteMusic()
	{
		// Unmuting always sets 0.5, not the volume in use before muting.
		if (GetIsMusicMuted()) SetMusicVolume(0.5f);
		else SetMusicVolume(0);
	}

	public void ToggleSFXMuted()
	{
		isSFXMuted = !isSFXMuted;
		// Stores 0 when muted and 1 when effects are on, matching the read in Awake.
		PlayerPrefs.SetInt("sfxOn", isSFXMuted?0:1);
	}

	public void PlaySFW_ClownSwap()
	{
		if (isSFXMuted) return;
		var clip = clownSwapSounds.Random();
		sfx_ClownSwap.clip = clip;
		sfx_ClownSwap.Play();
	}

	public void PlaySFX_SimpleClaps()
	{
		PlaySFX_Generic(clipSFXSimpleClaps);
	}

	public void PlaySFX_CoinsDrop()
	{
		PlaySFX_Generic(clipSFX_CoinsDrop);
	}

	public void PlaySFX_ClownLaugh()
	{
		PlaySFX_Generic(clownLaughSounds.Random());
	}

	public void PlaySFX_ButtonsAndTab()
	{
		PlaySFX_Generic(clipSFX_TabAndButtons);
	}

	public void PlaySFX_CashIn()
	{
		PlaySFX_Generic(clipSFX_CashIn);
	}

	public void PlaySFX_HostTap()
	{
		
	}
	
	void PlaySFX_Generic(AudioClip clip)
	{
		// All general effects share one source, so starting one cuts off any still playing.
		if (isSFXMuted) return;
		sfx_General.clip = clip;
		sfx_General.Play();
	}

	public void Play_DrumRolls_Start()
	{
		if (isSFXMuted) return;
		// Music is lowered only if it is audible, so muted music stays silent.
		if (acBGMusic.volume > 0) acBGMusic.volume = 0.25f;
		sfx_DrumRolls.clip = clip_DrumsRolls_Start;
		sfx_DrumRolls.volume = 5.5f;
		// The start roll loops until Play_DrumRolls_Finish swaps in a finishing clip.
		sfx_DrumRolls.loop = true;
		sfx_DrumRolls.Play();
	}

	public void Play_DrumRolls_Finish()
	{
		sfx_DrumRolls.clip = clip_DrumsRolls_Finishes.Random();
		sfx_DrumRolls.loop = false;
		// Muted sound still ends a drum roll that was started before the mute.
		if (isSFXMuted) sfx_DrumRolls.Stop(); else sfx_DrumRolls.Play();
		// Restores the user's chosen music volume.
		if (acBGMusic.volume > 0) acBGMusic.volume = musicVolume;
	}
}
