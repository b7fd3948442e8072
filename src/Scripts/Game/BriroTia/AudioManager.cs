/*
 * Wraps the MasterAudio plugin for the game: sound effects go through the "SFX" bus, music through
 * the single playlist controller, and two on/off settings are kept in PlayerPrefs under "sound"
 * and "music" (1 means enabled). After each scene load, the scene-loaded handler resets the
 * playlist master volume, applies those stored settings to the bus and playlist, and forgets the
 * dynamic sound groups loaded so far. Callers then play one-shot sounds, chance-based voice-overs
 * and playlists by name. The toggles flip a stored setting and apply it at once, while the mute
 * and unmute calls silence or restore audio temporarily without changing the stored settings.
 */
using System;
using System.Collections.Generic;
using DarkTonic.MasterAudio;
using UnityEngine;
using UnityEngine.SceneManagement;
using Zenject;

namespace BriroTia
{
    public class AudioManager : MonoBehaviour
    {
	    [Inject]
	    private GlobalResourcesManager globalResourcesManager;
	
	    /// <summary>
	    /// Maps an asset id to the sound group creator instantiated for it, so each id is
	    /// instantiated at most once per scene.
	    /// </summary>
	    private Dictionary<int, DynamicSoundGroupCreator> dynamicSoundGroupsDict;
        
        //SFX
        [Serializable]
        public class VoiceOverParameters
        {
            /// <summary>
            /// Chance is compared with a roll from 0 to 99, so 100 always plays and 50 plays on
            /// rolls 0 to 50.
            /// </summary>
            [Tooltip("Chance of VO triggering (0 - 100)")]
			[Range(0f, 100f)]
			public int Chance;
            public string VoName;
        }

        /// <summary>
        /// Name of the playlist last started by PlayMusic, or empty after StopMusic; it lets a
        /// repeated request for the same playlist be ignored.
        /// </summary>
        private string currentPlayList = String.Empty;

		//Volume
        [SerializeField]
        private AnimationCurve distanceToVolume;

        #region Init
	    private void Awake() 
	    {
		    dynamicSoundGroupsDict = new Dictionary<int, DynamicSoundGroupCreator>();
		    // Subscribes to a static event, so OnDestroy must unsubscribe or the handler would
		    // still be called on a destroyed component.
		    SceneManager.sceneLoaded += SceneManager_sceneLoaded;
	    }

	    private void OnDestroy()
	    {
		    SceneManager.sceneLoaded -= SceneManager_sceneLoaded;
	    }
	    
	    public void LoadDynamicSoundGroup(int assetId)
	    {
		    // Ids of zero or below are ignored, as are ids already loaded in this scene; the
		    // prefab is looked up through the resource manager and the new instance's creator
		    // component is cached.
		    if (assetId > 0 && !dynamicSoundGroupsDict.ContainsKey(assetId))
		    {
			    Debug.Log("LoadDynamicSoundGroup: " + assetId);
			    GameObject soundGroupInstance = Instantiate(globalResourcesManager.GetResourceById<GameObject>(assetId));
			    dynamicSoundGroupsDict.Add(assetId, soundGroupInstance.GetComponent<DynamicSoundGroupCreator>());
		    }
	    }

        private void InitAudio()
        {
            // On first launch both settings default to 1, so sound and music start enabled.
            if (!PlayerPrefs.HasKey("sound"))
            {
                PlayerPrefs.SetInt("sound", 1);
            }
            if (!PlayerPrefs.HasKey("music"))
            {
                PlayerPrefs.SetInt("music", 1);
            }
			
			// Applies the stored settings to MasterAudio, which is needed because the handler
			// calls this after every scene load.
			if (!IsSoundEnabled)
			{
				MasterAudio.MuteBus("SFX");
			}
            else
            {
	            MasterAudio.UnmuteBus("SFX");
            }
			if (!IsMusicEnabled)
			{
				MasterAudio.OnlyPlaylistController.MutePlaylist();
			}
            else
            {
	            MasterAudio.OnlyPlaylistController.UnmutePlaylist();
            }
        }
        #endregion

        #region Public
        public bool IsSoundEnabled
        {
            // Any stored value other than 1 counts as disabled.
            get { return PlayerPrefs.GetInt("sound") == 1; }
            private set
            {
                int val = 0;;
                if (value)
                {
                    val = 1;
                }
                PlayerPrefs.SetInt("sound", val);
            }
        }

        public bool IsMusicEnabled
        {
            get { return PlayerPrefs.GetInt("music") == 1; }
            private set
            {
                int val = 0;;
                if (value)
                {
                    val = 1;
                }
                PlayerPrefs.SetInt("music", val);
            }
        }

        public void StopSound(string name)
        {
            MasterAudio.StopAllOfSound(name);
        }

        public void PlayVO(VoiceOverParameters parameters)
        {
            if (parameters != null && !String.IsNullOrEmpty(parameters.VoName))
            {
                // Range(0, 100) with ints returns 0 to 99, so with Chance 30 the clip plays on 31
                // of 100 rolls.
                int rand = UnityEngine.Random.Range(0, 100);
                if (rand <= parameters.Chance)
                {
                    // A voice-over never overlaps itself: if its group is already playing, the
                    // request is dropped rather than restarted.
                    if (MasterAudio.SoundGroupExists(parameters.VoName)
                        && !MasterAudio.IsSoundGroupPlaying(parameters.VoName))
                    {
                        MasterAudio.PlaySound(parameters.VoName);
                    }
                }
            }
        }

        public void PlaySound(string name)
        {
            if (MasterAudio.SoundGroupExists(name))
            {
                // Stops any playing instances first, so this overload restarts the sound and only
                // one instance plays at a time.
                if (MasterAudio.IsSoundGroupPlaying(name))
                {
                    MasterAudio.StopAllOfSound(name);
                }
                MasterAudio.PlaySound(name);
            }
            else
            {
                Debug.LogWarning("Sound not found: " + name);
            }
        }

		public void PlaySound(string name, float volume)
		{
			// Unlike the overload above, this one does not stop running instances, so sounds
			// played here can overlap.
			if (MasterAudio.SoundGroupExists(name))
			{
				MasterAudio.PlaySound(name, volume);
			}
			else
			{
				Debug.LogWarning("Sound not found: " + name);
			}
		}
        
        public void PlaySoundAtDistance(string name, float distance)
        {
            // The serialized curve maps a distance to a volume, for example a curve falling from 1
            // at 0 to 0 at 20 gives about 0.5 at 10.
            var volume = distanceToVolume.Evaluate(distance);
            PlaySound(name, volume);
        }

        public void PlayMusic(string name)
        {
	        // Repeated calls with the name already playing do nothing, so the playlist is not
	        // restarted.
	        if (currentPlayList != name)
	        {
		        currentPlayList = name;
		        MasterAudio.OnlyPlaylistController.StopPlaylist(true);
		        MasterAudio.OnlyPlaylistController.StartPlaylist(name);
	        }
        }

        public void StopMusic()
        {
	        // Clearing the name lets a later PlayMusic with the same playlist start it again.
	        currentPlayList = String.Empty;
	        MasterAudio.OnlyPlaylistController.StopPlaylist(false);
        }

        public void PauseMusic()
        {
	        MasterAudio.OnlyPlaylistController.PausePlaylist();
        }

        public void UnpauseMusic()
        {
	        MasterAudio.OnlyPlaylistController.UnpausePlaylist();
        }

        public void ToggleSFX()
        {
            // The stored setting is flipped first, and the getter then reads the new value to
            // choose mute or unmute.
            IsSoundEnabled = !IsSoundEnabled;
			
            if (!IsSoundEnabled)
            {
                MasterAudio.MuteBus("SFX");
            }
            else
            {
                MasterAudio.UnmuteBus("SFX");
            }
        }

        public void ToggleMusic()
        {
            IsMusicEnabled = !IsMusicEnabled;
			
            if (!IsMusicEnabled)
            {
	            MasterAudio.OnlyPlaylistController.MutePlaylist();
            }
            else
            {
	            MasterAudio.OnlyPlaylistController.UnmutePlaylist();
            }
        }

        public void MuteAudio()
        {
            // Temporary mute that leaves the stored settings alone; a channel the player has
            // disabled is skipped because it is already muted.
            if (IsSoundEnabled)
            {
                MasterAudio.MuteBus("SFX");
            }
            if (IsMusicEnabled)
            {
                MasterAudio.OnlyPlaylistController.MutePlaylist();
            }
        }

        public void UnmuteAudio()
        {
            // Only channels the player has enabled are restored, so a disabled channel stays muted
            // after this call.
            if (IsSoundEnabled)
            {
                MasterAudio.UnmuteBus("SFX");
            }
            if (IsMusicEnabled)
            {
                MasterAudio.OnlyPlaylistController.UnmutePlaylist();
            }
        }

        internal void ChangeVolume(float volume, string name)
		{
			// Sets the volume of the named sound group.
			MasterAudio.SetGroupVolume(name, volume);
		}
        #endregion

        #region Event Handlers
		private void SceneManager_sceneLoaded(Scene arg0, LoadSceneMode arg1)
		{
			// Runs on every scene load: restores full playlist volume, reapplies the stored
			// settings, then drops cached sound groups so ids can be loaded again in the new
			// scene.
			MasterAudio.PlaylistMasterVolume = 1f;
			InitAudio();
			dynamicSoundGroupsDict.Clear();
		}

		public void PlayTrack(string trackId)
		{
			// Triggers the clip only when it is not already playing, so repeated calls do not
			// restart it.
			if (!MasterAudio.OnlyPlaylistController.IsSongPlaying(trackId))
			{
				MasterAudio.OnlyPlaylistController.TriggerPlaylistClip(trackId);
			}
		}
        #endregion
    }
}
