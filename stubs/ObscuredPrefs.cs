// Stand-in for the anti-cheat asset's ObscuredPrefs: a plain key-value store kept for the run.
using System.Collections.Generic;

namespace CodeStage.AntiCheat.ObscuredTypes {
	public static class ObscuredPrefs {
		static readonly Dictionary<string, object> values = new Dictionary<string, object> ();

		public static bool HasKey (string key) => values.ContainsKey (key);
		public static bool GetBool (string key) => values.TryGetValue (key, out object value) && (bool)value;
		public static void SetBool (string key, bool value) => values[key] = value;
		public static float GetFloat (string key) => values.TryGetValue (key, out object value) ? (float)value : 0;
		public static void SetFloat (string key, float value) => values[key] = value;
		/// <summary>
		/// Empties only this dictionary; the asset also clears saved player prefs.
		/// </summary>
		public static void DeleteAll () => values.Clear ();
	}
}
