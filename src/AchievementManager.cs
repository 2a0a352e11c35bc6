/*
 * Each public method passes a fixed achievement id to Unlock, which forwards it to
 * GooglePlayManager when GooglePlayConnection reports connected; nothing is kept to send later.
 */
using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

public class AchievementManager : MonoBehaviour {

	public void ShinyStar(){
		Unlock ("ShinyStar");
	}

	public void LightBoy(){
		Unlock ("LightBoy");
	}

	public void HellBoy(){
		Unlock ("HellBoy");
	}

	public void StarRush(){
		Unlock ("StarRush");
	}

	public void GlitterAndGold(){
		Unlock ("GlitterAndGold");
	}

	void Unlock(string achievement){
		// Achievements are unlocked only while signed in.
		if (GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED) {
			GooglePlayManager.Instance.UnlockAchievement (achievement);
		}
	}
}
