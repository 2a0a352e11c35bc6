/*
 * ShowBanner plays a Unity Ads advertisement when one is ready, unless the Ad_Purchase flag read
 * in Start is true.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
using CodeStage.AntiCheat.ObscuredTypes;

public class InterAd : MonoBehaviour {

	private bool checkPurchase;

	/// <summary>
	/// Joins the scene name and this object's name with an underscore, e.g. scene Level1 and object
	/// Ad give Level1_Ad.
	/// </summary>
	public string sceneBannerId{ 
		get{ 
			return SceneManager.GetActiveScene ().name + "_" + gameObject.name; 
		}
	}

	void Awake(){
	}

	// Use this for initialization
	void Start () {
		checkPurchase = ObscuredPrefs.GetBool ("Ad_Purchase");
		if (!checkPurchase) {
			LoadBanner ();
		}
	}

	public void ShowBanner(){
		if (!checkPurchase && Advertisement.IsReady()) {
			Advertisement.Show ();
		}
	}

	public void LoadBanner(){
	}
}
