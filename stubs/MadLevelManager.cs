// Stand-in for the MadLevelManager asset: the level list that the host configures, the profile store,
// sprites and the loading screen. Nothing is drawn; AnimScaleTo sets the scale at once.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace MadLevelManager {
	public static class MadLevel {
		public enum Type { Level }

		public static string currentLevelName;
		public static readonly List<(string name, Type type, string group)> levels = new List<(string, Type, string)> ();

		public static string[] GetAllLevelNames (Type type, string group){
			return levels.Where (l => l.type == type && l.group == group).Select (l => l.name).ToArray ();
		}

		public static void LoadLevelByName (string levelName){
			currentLevelName = levelName;
			SceneManager.LoadScene (levelName);
		}

		public static void ReloadCurrent () => SceneManager.LoadScene (SceneManager.GetActiveScene ().name);
	}

	public static class MadLevelProfile {
		static readonly Dictionary<(string, string), bool> values = new Dictionary<(string, string), bool> ();

		public static void SetLevelBoolean (string levelName, string property, bool value) => values[(levelName, property)] = value;
		public static bool GetLevelBoolean (string levelName, string property) => values.TryGetValue ((levelName, property), out bool value) && value;
		public static void SetCompleted (string levelName, bool completed) => values[(levelName, null)] = completed;
		public static bool IsCompleted (string levelName) => GetLevelBoolean (levelName, null);
		public static void Reset () => values.Clear ();
	}

	public static class MadiTween {
		public enum EaseType { easeOutElastic }
	}

	public class MadSprite : MonoBehaviour {
		public float fillValue;
		public Action<MadSprite> onMouseEnter, onMouseExit, onMouseDown, onTap;

		void OnMouseEnter () => onMouseEnter?.Invoke (this);
		void OnMouseExit () => onMouseExit?.Invoke (this);
		void OnMouseDown () => onMouseDown?.Invoke (this);
		void OnTap () => onTap?.Invoke (this);

		/// <summary>
		/// Time and easing are ignored; the asset's MadSprite tweens the scale over that time with
		/// that easing.
		/// </summary>
		public void AnimScaleTo (Vector3 scale, float time, MadiTween.EaseType easing) => transform.localScale = scale;
	}

	public class MadLevelLoadingScreen : MonoBehaviour {
		public float progress;
	}
}
