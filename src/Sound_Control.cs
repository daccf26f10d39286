/*
 * Central audio player, kept as one persistent object that is either found in the scene or built
 * from a Resources prefab on the first GetInstance. Each CM_SOUND value indexes both the path
 * table _audioClipNames and the clip cache audio_clips, and GetAudioClip loads a clip on first use
 * from Resources or from the asset bundles. Effects rotate through the audio_effect sources, music
 * and cheering songs play on the main music source, and commentary lines are picked at random from
 * a table. Update chains a follow-up commentary line after certain ones. Volumes come from the
 * saved options as percentages divided by 100.
 */
using UnityEngine;
using Data_Base;

public class Sound_Control : MonoBehaviour {

	public AudioSource[]	audio_effect;
	public AudioSource 		audio_music;
	public AudioSource		audio_music2;
	public AudioSource		audio_loop;
	public AudioSource		audio_oneshot;
	public AudioSource		audio_expain;
	public AudioSource		audio_cheer;
	
	/// <summary>
	/// Set to audio_music in Init_Sound; all music play, pause, stop and query calls go through it.
	/// </summary>
	private AudioSource		audio_music_main;
	
	/// <summary>
	/// Next audio_effect slot for Play_MultySound; audio_Maxindex is the slot count read at init.
	/// </summary>
	int						audio_index;
	int						audio_Maxindex;

	/// <summary>
	/// One cache entry per CM_SOUND value, filled lazily by GetAudioClip and emptied by Clear.
	/// </summary>
	AudioClip[]				audio_clips;

	/// <summary>
	/// Enum value of the last commentary line started by Play_Expain; Update reads it.
	/// </summary>
	int						audio_expain_index;

	[HideInInspector]
	public bool				_testSoundList;
	
	//읽어오는 사운드 패스
	string[]				_audioClipNames = 
	{
		"m_sound_mbg/BGM08",
		"m_sound_mbg/BGM09",
		"m_sound_mbg/BGM10",
		"m_sound_mbg/BGM11",
		"m_sound_mbg/BGM12",
		"g_sound_gbg/BGM_BATTLE",
		"g_sound_gbg/BGM_FEVER",
		"g_sound_gbg/BGM_HOMERUN",
		"g_sound_gbg/BGM_HOMERUN2",		
		"m_sound_mbg/BGM_MAIN",
		"Sound/BGM_TITLE",
		"m_sound_mbg/BGM_VS",
		"g_sound_env/env_doosan1",
		"g_sound_env/env_doosan2",
		"g_sound_env/env_doosan3",
		"g_sound_env/env_hanhwa1",
		"g_sound_env/env_hanhwa2",
		"g_sound_env/env_hanhwa3",
		"g_sound_env/env_kia1",
		"g_sound_env/env_kia2",
		"g_sound_env/env_kia3",
		"g_sound_env/env_lg1",
		"g_sound_env/env_lg2",
		"g_sound_env/env_lg3",
		"g_sound_env/env_lotte1",
		"g_sound_env/env_lotte2",
		"g_sound_env/env_lotte3",
		"g_sound_env/env_nexen1",
		"g_sound_env/env_nexen2",
		"g_sound_env/env_samsung1",
		"g_sound_env/env_samsung2",
		"g_sound_env/env_samsung3",
		"g_sound_env/env_sk1",
		"g_sound_env/env_sk2",
		"g_sound_env/env_sk3",
		"g_sound_env/env_nc1",
		"g_sound_env/env_nc2",
		"g_sound_env/env_nc3",
		"g_sound_env/env_nc4",
		"c_sound_effect/EFF01",
		"g_sound_effect/EFF01A",
		"m_sound_effect/EFF01B",
		"c_sound_effect/EFF02",
		"m_sound_effect/EFF02A",
		"c_sound_effect/EFF02B",
		"g_sound_effect/EFF03",
		"g_sound_effect/EFF03_A",
		"m_sound_effect/EFF04",
		"m_sound_effect/EFF05",
		"c_sound_effect/EFF06",
		"m_sound_effect/EFF07",
		"c_sound_effect/EFF08",
		"m_sound_effect/EFF09",
		"g_sound_effect/EFF10",
		"m_sound_effect/EFF11",
		"c_sound_effect/EFF12",
		"c_sound_effect/EFF13",
		"c_sound_effect/EFF14",
		"g_sound_effect/EFF15",
		"c_sound_effect/EFF16",
		"c_sound_effect/EFF18",
		"c_sound_effect/EFF19",
		"g_sound_effect/EFF20",
		"c_sound_effect/EFF21",
		"m_sound_effect/EFF22",
		"m_sound_effect/EFF23",	// 사운드 (국기) 첵
		"g_sound_effect/EFF24",
		"g_sound_effect/EFF25",
		"g_sound_effect/EFF26",
		"c_sound_effect/EFF27",
		"g_sound_effect/EFF30",
		"g_sound_effect/EFF101",
		"c_sound_effect/EFF102",
		"g_sound_effect/EFF106",
		"g_sound_effect/EFF107",
		"c_sound_effect/EFF108",
		"g_sound_effect/EFF109",
		"c_sound_effect/EFF110",	// 안타 (국기) 첵
		"g_sound_effect/EFF111",
		"g_sound_effect/EFF112",
		"g_sound_effect/EFF113",
		"g_sound_effect/EFF116",
		"g_sound_effect/EFF117",
		"m_sound_effect/EFF120",
		"m_sound_effect/EFF121",
		"m_sound_effect/MEFF02",
		"m_sound_effect/MEFF04",
		"m_sound_effect/MEFF05",
		"m_sound_effect/MEFF06",
		"c_sound_effect/MEFF07",
		"m_sound_effect/MEFF08",
		"m_sound_effect/MEFF09",
		"c_sound_effect/MEFF11",
		"c_sound_effect/MEFF12",
		"c_sound_effect/MEFF13",
		"c_sound_effect/MEFF14",
		"m_sound_effect/MEFF16",
		"c_sound_effect/MEFF17",
		"m_sound_effect/MEFF19",
		"m_sound_effect/MEFF20",
		"c_sound_effect/MEFF21",
		"c_sound_effect/MEFF22",
		"c_sound_effect/MEFF23",
		"m_sound_effect/MEFF24",
		"m_sound_effect/MEFF25",
		"m_sound_effect/MEFF27",
		"g_sound_effect/MEFF_2_01",
		"g_sound_effect/MEFF_2_05",
		"g_sound_effect/MEFF_2_06",
		"c_sound_effect/MEFF_2_07",
		"g_sound_effect/MEFF_2_08",
		"m_sound_effect/MEFF_2_17",
		"m_sound_effect/MEFF_2_18",
		"m_sound_effect/MEFF_2_19",
		"c_sound_effect/MEFF_2_20",
		"c_sound_effect/MEFF_2_21",
		"c_sound_effect/MEFF_2_22",
		"m_sound_effect/MEFF_2_23",
		"c_sound_effect/MEFF_2_24",
		"c_sound_effect/MEFF_2_25",
		"c_sound_effect/MEFF_2_26",
		"m_sound_effect/MEFF_2_27",
		"g_sound_effect/REF101",
		"g_sound_effect/REF102",
		"g_sound_effect/REF103",
		"g_sound_effect/REF104",
		"g_sound_effect/REF201",
		"g_sound_effect/REF202",
		"g_sound_effect/REF203",
		"g_sound_effect/REF204",
		"g_sound_effect/REF301",
		"g_sound_effect/REF302",
		"g_sound_effect/REF303",
		"g_sound_effect/REF304",
		"g_sound_effect/REF401",
		"g_sound_effect/REF402",
		"g_sound_effect/REF403",
		"g_sound_effect/REF404",
		"c_sound_effect/shout01",
		"g_sound_effect/shout02",
		"g_sound_effect/shout03",
		"g_sound_effect/shout04",
		"g_sound_effect/shout05",
		"g_sound_effect/shout06",
		"g_sound_effect/shout07",
		"g_sound_effect/shout08",
		"g_sound_effect/shout09",
		"g_sound_effect/shout10",
		"g_sound_effect/shout11",
		"g_sound_effect/emoticon01",
		"g_sound_effect/emoticon02",
		"g_sound_effect/emoticon03",
		"g_sound_effect/emoticon04",
		"g_sound_effect/emoticon05",
		"g_sound_effect/emoticon06",
		"g_sound_effect/emoticon07",
		"g_sound_effect/emoticon08",
		"g_sound_effect/emoticon09",
		"g_sound_effect/emoticon10",
		"c_sound_effect/meff_2_24",
		"c_sound_effect/meff_2_22",
		"g_sound_env/brother",
		"g_sound_env/eda5",
		"g_sound_env/lamigo",
		"g_sound_env/lion"
	};

	// 기본 사운드 리소스데이터에 존재시 리소스 폴더에서 호출하고 아니면 어셋번들에서 호출
	string[]				array_resourcedata = 
	{
		"Sound/",
	};

	static Sound_Control   _instance = null;

	public void Clear() {
		if(audio_clips != null)
		{
			for(int i=0; i<audio_clips.Length; ++i)
				audio_clips[i] = null;
			// Also resets the cheering song that Resum_Cheeringsong replays.
			CheeringsongIndex = CM_SOUND.BGM08;
		}
	}

	~Sound_Control()
	{
		Clear ();
	}

	public static Sound_Control GetInstance()
	{
		if( _instance == null )
		{
			// Reuses a Sound_Control already in the scene; only if none exists is one built from
			// the prefab and kept across scene loads.
			_instance = FindObjectOfType(typeof(Sound_Control)) as Sound_Control;

			if(_instance == null)
			{
				GameObject soundObject = Instantiate(Resources.Load(string.Format("Sound/Sound_Control", "")) as GameObject);
				_instance = soundObject.GetComponent<Sound_Control>();
				_instance.name = "Sound_Control";
				DontDestroyOnLoad(soundObject);
			}
			// Runs only while the static reference is empty, so later calls skip Init_Sound.
			_instance.Init_Sound();
		}
		return _instance;
	}
	
	public void Init_Sound()
	{
		audio_index = 0;
		audio_Maxindex = audio_effect.Length;

		for( int i=0; i<audio_effect.Length; ++i)
		{
			// A missing source falls back to this object's own AudioSource, so several slots may
			// end up sharing one source.
			if(audio_effect[i] == null && audio != null)
			{
				audio_effect[i] = audio;
			}
		}

		if(audio_music == null && audio != null)
		{
			audio_music = audio;
		}

		if(audio_music2 == null && audio != null)
		{
			audio_music2 = audio;
		}

		audio_music_main = audio_music;

		// Sized from CM_SOUND.Max while the paths come from _audioClipNames, so both must cover
		// every value in use; the shared index means each path must sit at its CM_SOUND position.
		audio_clips = new AudioClip[(int)CM_SOUND.Max];

		Clear ();

		// Debug pass: loads each path from Resources in order and stops at the first one that
		// fails; the clips loaded here are not put in the cache.
		if(_testSoundList)
		{
			for(int i=0; i<(int)CM_SOUND.Max; ++i)
			{
				AudioClip clip = Resources.Load(_audioClipNames[i]) as AudioClip;
		
				if(clip == null)
				{
					break;
				}
			}
		}
	}

	void Update()
	{
		// When the last commentary value lies in 79..99, that line has ended and the game is not
		// paused, a follow-up line is picked from the current batter's swing timing.
		if(audio_expain_index >= 79 && audio_expain_index < 100)
		{
			if(isPlaying_Expain() == false && Time.timeScale > 0)
			{					
				if(baseBallManager.CBATTER().m_nTimingType == EnumList.TIMING_TYPE.FAST)
				{
					Play_Expain(EnumList.EXPAIN_SOUND.BATTING_FASTSWING_BOUND_AFTER);	
				}
				else if(baseBallManager.CBATTER().m_nTimingType == EnumList.TIMING_TYPE.SLOW)
				{
					Play_Expain(EnumList.EXPAIN_SOUND.BATTING_SLOWSWING_BOUND_AFTER);
				}
				else
				{
					Play_Expain(EnumList.EXPAIN_SOUND.BATTING_INDEX_BOUND_AFTER);
				}
			}
		}
	}

	public bool Check_Resourcedata(string strText)
	{
		// Null 체크.
		if (strText == null)
		{
			return false;
		}
		
		// 지정한 문자열이 포함되어 있는지 검색.
		for (int i = 0; i < array_resourcedata.Length; ++i)
		{
			// 문자열이 포함되어 있으면 true 반환.
			if (-1 != strText.IndexOf(array_resourcedata[i]))
			{
				return true;
			}
		}
		
		// 지정한 문자열이 포함되어 있지 않으면 false.
		return false;
	}
	
	public AudioClip GetAudioClip(int index)
	{
		AudioClip audioClip = audio_clips[index];
		
		// A failed load leaves null in the cache, so the next call tries again.
		if(audioClip == null)
		{
			bool isresource = Check_Resourcedata(_audioClipNames[index]);

			if(isresource)
			{
				audioClip = Resources.Load(_audioClipNames[index]) as AudioClip;
				audio_clips[index] = audioClip;
			}
			else 
			{
				audioClip = AssetBundleManager.GetInstance().LoadAsset_AudioClip(_audioClipNames[index]);
				audio_clips[index] = audioClip;
			}
		}

		return audioClip;
	}
	
	public void Play_Sound (CM_SOUND _index, int _audioindex, bool _isloop)
	{ 	
		AudioClip audioClip = GetAudioClip((int)_index);
		// _audioindex must be a valid audio_effect slot; the clip already on that slot is replaced
		// and restarted.
		audio_effect[_audioindex].loop = _isloop;
		audio_effect[_audioindex].clip = audioClip;
		audio_effect[_audioindex].Play();
	}

	public void Play_OneShot(CM_SOUND _index)
	{
		AudioClip audioClip = GetAudioClip((int)_index);
		audio_oneshot.Stop();
		audio_oneshot.PlayOneShot(audioClip);
	}

	public void Stop_OneShot()
	{
		audio_oneshot.Stop();
	}
	
	public int Play_MultySound (CM_SOUND _index)
	{ 	
		// With four sources, successive calls use slots 0, 1, 2, 3, 0 and so on. The returned slot
		// lets the caller stop just that sound through Stop_Sound(int).
		int index = audio_index;
		Play_Sound(_index, audio_index, false);
		audio_index ++;

		if(audio_index > (audio_Maxindex-1))
			audio_index = 0;
		
		return index;
	}
	
	void Play_Music (CM_SOUND _index, bool _isloop, AudioSource source)
	{ 
		AudioClip audioClip = GetAudioClip((int)_index);
		source.loop = _isloop;
		source.clip = audioClip;
		source.Play();
	}

	/// <summary>
	/// Replaces whatever the main source was playing; loops unless told otherwise.
	/// </summary>
	public void Play_Music (CM_SOUND _index, bool _isloop = true)
	{ 
		Play_Music(_index, _isloop, audio_music_main);
	}

	public bool Play_MusicIsPlaying()
	{ 
		if(audio_music_main.isPlaying == true)
			return true;

		return false;
	}

	/// <summary>
	/// True only if the main source is playing exactly this clip; the check itself may load the
	/// clip.
	/// </summary>
	public bool Play_MusicIsPlaying(CM_SOUND _index)
	{ 
		AudioClip audioClip = GetAudioClip((int)_index);

		if(audio_music_main.isPlaying == true && audio_music_main.clip == audioClip)
			return true;

		return false;
	}

	public void Play_Loop (CM_SOUND _index)
	{ 
		Play_Music(_index, true, audio_loop);
	}
 
	public void Stop_Loop ()
	{ 
		audio_loop.Stop ();
	}

	public bool Play_LoopPlaying(CM_SOUND _index)
	{ 
		AudioClip audioClip = GetAudioClip((int)_index);

		if(audio_loop.isPlaying == true && audio_loop.clip == audioClip)
			return true;
		
		return false;
	}
	
	public void Stop_Sound ()
	{
		for( int i=0; i<audio_effect.Length; ++i)
		{
			audio_effect[i].Stop();
		}
	}

	public void Stop_Sound (int _index)
	{
		audio_effect[_index].Stop();
	}

	public void Stop_Music()
	{
		audio_music_main.Stop ();
	}

	public void Pause_Music_Main()
	{
		audio_music_main.Pause();
	}

	public void Pause_MainPlay()
	{
		// Mutes rather than pauses, so the music keeps running silently.
		Set_MusicVolume(0);
	}

	public void Reaume_MainPlay()
	{
		// The saved option percentages become volumes, e.g. 80 gives 0.8, restoring both music and
		// effects.
		Set_MusicVolume(Database.GetInstance().m_stOption.nBackSound / 100.0f);
		Set_EffectVolume(Database.GetInstance().m_stOption.nEffectSound / 100.0f);
	}

	public void Set_MusicVolume(float _volume)
	{
		// After Init_Sound this is the same source as audio_music, so that source is set twice.
		audio_music_main.volume = _volume;
		audio_music.volume = _volume;
		audio_music2.volume = _volume;
		audio_loop.volume = _volume;
	}

	public void Set_EffectVolume(float _volume)
	{
		for( int i=0; i<audio_effect.Length; ++i) 
		{
			audio_effect[i].volume = _volume;			
		}

		audio_oneshot.volume = _volume;
		audio_expain.volume = _volume;
	}

	public void Set_CheerVolume(float _volume)
	{
		audio_cheer.volume = _volume;
	}

	public void Stop_Effect()
	{
		for( int i=0; i<audio_effect.Length; ++i)
		{
			audio_effect[i].Stop();
		}

		audio_oneshot.Stop();
		audio_expain.Stop();
	}

	public void Stop_ALLPlay()
	{
		for( int i=0; i<audio_effect.Length; ++i)
		{
			audio_effect[i].Stop();
		}

		audio_music_main.Stop();
		audio_music.Stop();
		audio_music2.Stop();
		audio_loop.Stop();
		audio_oneshot.Stop();
		audio_expain.Stop();
	}

	CM_SOUND CheeringsongIndex;
	public void Play_Cheeringsong(EnumList.eTEAM_CLIENT_INDEX type)
	{
		switch(type)
		{
		// Integer Random.Range excludes its upper bound, so (0,3) picks one of three songs
		// counting from the team's first song, which needs each team's songs to be consecutive
		// CM_SOUND values. NEXEN has two songs and NC four. An unlisted team keeps the previous
		// song.
		case EnumList.eTEAM_CLIENT_INDEX.eTEAM_CLIENT_INDEX_SAMSUNG:	CheeringsongIndex = CM_SOUND.env_samsung1 + Random.Range(0,3);	break;	
		case EnumList.eTEAM_CLIENT_INDEX.eTEAM_CLIENT_INDEX_DOOSAN:		CheeringsongIndex = CM_SOUND.env_doosan1 + Random.Range(0,3);	break;
		case EnumList.eTEAM_CLIENT_INDEX.eTEAM_CLIENT_INDEX_KIA:		CheeringsongIndex = CM_SOUND.env_kia1 + Random.Range(0,3);		break;	
		case EnumList.eTEAM_CLIENT_INDEX.eTEAM_CLIENT_INDEX_SK:			CheeringsongIndex = CM_SOUND.env_sk1 + Random.Range(0,3);		break;
		case EnumList.eTEAM_CLIENT_INDEX.eTEAM_CLIENT_INDEX_LG:			CheeringsongIndex = CM_SOUND.env_lg1 + Random.Range(0,3);		break;	
		case EnumList.eTEAM_CLIENT_INDEX.eTEAM_CLIENT_INDEX_HANHWA:		CheeringsongIndex = CM_SOUND.env_hanhwa1 + Random.Range(0,3);	break;
		case EnumList.eTEAM_CLIENT_INDEX.eTEAM_CLIENT_INDEX_LOTTE:		CheeringsongIndex = CM_SOUND.env_lotte1 + Random.Range(0,3);	break;	
		case EnumList.eTEAM_CLIENT_INDEX.eTEAM_CLIENT_INDEX_NEXEN:		CheeringsongIndex = CM_SOUND.env_nexen1 + Random.Range(0,2);	break;
		case EnumList.eTEAM_CLIENT_INDEX.eTEAM_CLIENT_INDEX_NC:			CheeringsongIndex = CM_SOUND.env_nc1 + Random.Range(0,4);		break;
		}

		Play_Music(CheeringsongIndex, true);
	}

	public void Play_Cheeringsong(EnumList.eTEAM_CLIENT_INDEX_TW type)
	{
		switch(type)
		{
		case EnumList.eTEAM_CLIENT_INDEX_TW.eTEAM_CLIENT_INDEX_TW_CBE:			CheeringsongIndex =	CM_SOUND.env_brother;	break;
		case EnumList.eTEAM_CLIENT_INDEX_TW.eTEAM_CLIENT_INDEX_TW_UPSL:			CheeringsongIndex =	CM_SOUND.env_lion;	break;
		case EnumList.eTEAM_CLIENT_INDEX_TW.eTEAM_CLIENT_INDEX_TW_SBULLS:		CheeringsongIndex =	CM_SOUND.env_eda5;	break;
		case EnumList.eTEAM_CLIENT_INDEX_TW.eTEAM_CLIENT_INDEX_TW_LMONKEYS:		CheeringsongIndex =	CM_SOUND.env_lamigo;	break;
		// Teams without their own song fall back to shout07.
		default:																CheeringsongIndex = CM_SOUND.shout07;	break; 
		}

		Play_Music(CheeringsongIndex, true);
	}

	public void Resum_Cheeringsong()
	{
		// Replays the last chosen cheering song; a value of zero or less counts as none.
		if((int)CheeringsongIndex > 0)
		{
			Play_Music(CheeringsongIndex, true);
		}
	}

	public void Play_Expain(EnumList.EXPAIN_SOUND _index)
	{
		if(Database.GetInstance ().m_stOption.bExplainVoice)
		{
			int index = GetExpainIndex((int)_index);

			string fileName;
			
			// GetExpainIndex supplies the clip number, and {0:d4} pads it to four digits, e.g. 12
			// gives "g_sound_expain/bcast0012".
			fileName = string.Format("g_sound_expain/bcast{0:d4}", index);
			
			audio_expain.clip = AssetBundleManager.GetInstance().LoadAsset_AudioClip(fileName);
			
			audio_expain.Play ();
			
			// Recorded only when a line is played; with the commentary option off, the previous
			// value stays.
			audio_expain_index = (int)_index;
		}
	}

	public bool isPlaying_Expain()
	{
		return audio_expain.isPlaying;
	}

	public int getExpain_index()
	{
		return audio_expain_index;
	}

	public int GetExpainIndex(int _index)
	{
		// Fallback clip number, used when the table entry has no positive Index or count.
		int ret = 12;
		
		ExpainInfo expain = PlayerData.GetInstance().m_tblEX.Find(_index);
		
		if(expain.Index > 0 && expain.count > 0)
		{
			// Picks evenly from value[0] to value[count-1]; e.g. count 3 picks value[0], value[1]
			// or value[2].
			int index = Random.Range(0, expain.count);
			ret = expain.value[index];
		}
		
		return ret;
	}

	public void SetVibration()
	{
		if(Database.GetInstance().m_stOption.bVibration)
		{
			Handheld.Vibrate();
		}
	}

	public void SetDoubleVibration()
	{
		SetVibration();
		// The second buzz comes 1.1 seconds later through Invoke, and it checks the vibration
		// option again.
		Invoke("SetVibration", 1.1f);
	}

	public void Play_Cheer (int _index, float _vol = -1)
	{ 
		// -1 means use the saved cheer percentage; any other value is used as given.
		if(_vol == -1)
		{
			_vol = Database.GetInstance().m_stOption.nCheerSound / 100.0f;
		}

		string fileName;
		
		// Same four-digit padding: index 7 gives "c_sound_mgvoice/mgvoice0007".
		fileName = string.Format("c_sound_mgvoice/mgvoice{0:d4}", _index);
		
		audio_cheer.clip = AssetBundleManager.GetInstance().LoadAsset_AudioClip(fileName);

		audio_cheer.volume = _vol;
		
		audio_cheer.Play ();
	}
	
}
