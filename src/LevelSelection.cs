/*
 * Sends the player to a chosen level through a separate loading scene, and when this scene starts,
 * reveals the level buttons one by one after short random pauses.
 */
using UnityEngine;
using System.Collections;

public class LevelSelection : MonoBehaviour
{
	public GameObject HouseAd;
	public GameObject[] buttonGame;
	public string LoadingScene = "Loading";
	
	public void SwitchToScene(string name)
	{
		Analytics.gua.sendEventHit("LoadLevel", name, null);
		// The chosen level name is stored in the static LoadingScreen.SceneName before the loading
		// scene itself is loaded.
		LoadingScreen.SceneName = name;
		Application.LoadLevel(LoadingScene); }

	public void HidePopup()
	{ 
		GUIManager.Instance.HidePopUp(gameObject);
		if (HouseAd != null) { HouseAd.SetActive (true ); }
		}

	void Start()
	{
		StartCoroutine(StartAnimations ());
	}
	
	IEnumerator StartAnimations()
	{
		for (int i=0; i<buttonGame.Length; i++) {
			// Each button waits a random 0.1 to 0.5 s after the previous one, so with 4 buttons
			// the last appears 0.4 to 2 s after Start.
			yield return new WaitForSeconds(  UnityEngine.Random.Range(0.1f, 0.5f));
			buttonGame[i].SetActive (true);
		}
	}
}
