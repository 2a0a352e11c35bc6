// Stand-in for the MasterAudio asset: no sound is played; what would be heard is logged.
using UnityEngine;

namespace DarkTonic.MasterAudio {
	public static class MasterAudio {
		public static float PlaylistMasterVolume = 1;
		public static bool playlistsMuted;

		public static void PlaySound (string sound) => Debug.Log ("Sound: " + sound);

		public static void MuteAllPlaylists (){
			playlistsMuted = true;
			Debug.Log ("Playlists muted");
		}

		public static void UnmuteAllPlaylists (){
			playlistsMuted = false;
			Debug.Log ("Playlists unmuted");
		}
	}
}
