// Stand-in for the sign-in and leaderboard service; no service is reached. Connect answers on the next
// frame: success, or failure with failureCode when the host sets one.
using System;
using UnityEngine;
using GooglePlayGames.BasicApi;

namespace GooglePlayGames {
	public class GooglePlayConnection : MonoBehaviour {
		static GooglePlayConnection instance;
		public static int failureCode;
		public static Action<GooglePlayConnectionResult> ActionConnectionResultReceived;
		GPConnectionState state;

		public static GPConnectionState State => instance == null ? GPConnectionState.STATE_DISCONNECTED : instance.state;

		public static GooglePlayConnection Instance {
			get {
				if (instance == null) {
					var go = new GameObject ("GooglePlayConnection");
					DontDestroyOnLoad (go);
					instance = go.AddComponent<GooglePlayConnection> ();
				}
				return instance;
			}
		}

		public void Connect () => state = GPConnectionState.STATE_CONNECTING;

		void Update (){
			if (state == GPConnectionState.STATE_CONNECTING) {
				var result = new GooglePlayConnectionResult { code = failureCode };
				state = result.IsSuccess ? GPConnectionState.STATE_CONNECTED : GPConnectionState.STATE_DISCONNECTED;
				ActionConnectionResultReceived?.Invoke (result);
			}
		}
	}

	public class GooglePlayManager {
		public static readonly GooglePlayManager Instance = new GooglePlayManager ();

		public void SubmitScore (string leaderboardName, long score) => Debug.Log ("Score " + score + " submitted to " + leaderboardName);
		/// <summary>
		/// Only logged, on every call; the Play Games service keeps an achievement unlocked after
		/// the first time.
		/// </summary>
		public void UnlockAchievement (string achievementName) => Debug.Log ("Achievement unlocked: " + achievementName);
	}
}

namespace GooglePlayGames.BasicApi {
	public enum GPConnectionState { STATE_DISCONNECTED, STATE_CONNECTING, STATE_CONNECTED }

	public class GooglePlayConnectionResult {
		public int code;
		public bool IsSuccess => code == 0;
	}
}
