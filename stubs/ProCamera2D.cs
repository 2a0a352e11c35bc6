// Stand-in for the ProCamera2D asset: the camera keeps its list of targets; no view moves or fades.
using System.Collections.Generic;
using UnityEngine;

namespace Com.LuisPedroFonseca.ProCamera2D {
	public class ProCamera2D : MonoBehaviour {
		public readonly List<Transform> targets = new List<Transform> ();

		public void AddCameraTarget (Transform target, float influenceH = 1, float influenceV = 1, float duration = 0, Vector2 offset = default){
			targets.Add (target);
		}

		public void RemoveAllCameraTargets (float duration = 0) => targets.Clear ();
	}

	public class ProCamera2DTransitionsFX : MonoBehaviour {
		public void TransitionEnter () => Debug.Log ("Enter transition");
	}
}
