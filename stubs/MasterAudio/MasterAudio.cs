// Stand-in for Master Audio (DarkTonic.MasterAudio): no sound is heard; it keeps the sound groups' playing voices and the
// playlist's song; volumes and mutes are not kept. A voice has no clip here, so it plays until it is stopped.
using System.Collections.Generic;
using UnityEngine;

namespace DarkTonic.MasterAudio
{
    public static class MasterAudio
    {
        class SoundGroup
        {
            public int Voices;
        }

        static readonly Dictionary<string, SoundGroup> groups = new Dictionary<string, SoundGroup>();

        public static float PlaylistMasterVolume { set { } }
        public static PlaylistController OnlyPlaylistController { get; } = new PlaylistController();

        internal static void CreateGroup(string name) { groups.Add(name, new SoundGroup()); }
        internal static void DeleteGroup(string name) { groups.Remove(name); }

        public static bool SoundGroupExists(string name) { return groups.ContainsKey(name); }
        public static bool IsSoundGroupPlaying(string name) { return groups.TryGetValue(name, out var group) && group.Voices > 0; }
        public static void PlaySound(string name) { PlaySound(name, 1f); }

        public static void PlaySound(string name, float volume)
        {
            if (groups.TryGetValue(name, out var group)) group.Voices++;
            else Debug.LogWarning("MasterAudio: no sound group " + name);
        }

        public static void StopAllOfSound(string name) { if (groups.TryGetValue(name, out var group)) group.Voices = 0; }
        public static void SetGroupVolume(string name, float volume) { }
        public static void MuteBus(string busName) { }
        public static void UnmuteBus(string busName) { }
    }

    public class PlaylistController
    {
        string song;
        bool playing;
        bool paused;

        public void StartPlaylist(string playlistName)
        {
            song = null;
            playing = true;
            paused = false;
        }

        /// <summary>
        /// Any clip name is accepted and true is returned, while Master Audio returns false for a
        /// clip that is not in the playlist.
        /// </summary>
        public bool TriggerPlaylistClip(string clipName)
        {
            song = clipName;
            playing = true;
            paused = false;
            return true;
        }

        /// <summary>
        /// onlyFadingClip is ignored, so the whole playlist always stops; in Master Audio, true
        /// stops only the clip that is fading out.
        /// </summary>
        public void StopPlaylist(bool onlyFadingClip = false)
        {
            song = null;
            playing = false;
        }

        public bool IsSongPlaying(string songName) { return playing && !paused && song == songName; }
        public void PausePlaylist() { paused = true; }
        public void UnpausePlaylist() { paused = false; }
        public void MutePlaylist() { }
        public void UnmutePlaylist() { }
    }

    public class DynamicSoundGroupCreator : MonoBehaviour
    {
        readonly List<string> created = new List<string>();

        void OnEnable()
        {
            foreach (Transform child in transform)
                if (!MasterAudio.SoundGroupExists(child.name))
                {
                    MasterAudio.CreateGroup(child.name);
                    created.Add(child.name);
                }
        }

        void OnDisable()
        {
            created.ForEach(MasterAudio.DeleteGroup);
            created.Clear();
        }
    }
}
