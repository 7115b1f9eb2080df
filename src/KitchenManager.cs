/*
 * Runs the kitchen scene. It publishes itself through the static Instance in Awake, clears it in
 * OnDestroy, and creates three audio sources that play clips chosen from AudioClips. Button
 * handlers play a sound and wait for a popup's DisappearCoroutine. They then either swap the cook
 * GUI for the decor GUI or load another scene. The manager also keeps both music buttons in step
 * with the Music mute state and fades ScreenShotText when a screenshot save finishes.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;
using System;

public class KitchenManager : MonoBehaviour
{
	public static KitchenManager Instance { get; private set; }
	
	public List<AudioClip> AudioClips;

	public GameObject DecorGUI, CookGUI;

	public Sprite AppleDecorSprite, CheeseDecorSprite, ChocoDecorSprite, MusicSprite, MuteSprite;

	public Image CookMusicButton, DecorMusicButton;

	public KitchenBowl Bowl;

	public KitchenOven Oven;

	public KitchenMixer Mixer;

	public Text ScreenShotText;

	public Image DecorPieImage;

	public ChoosePiePopup ChoosePiePopup;

	public KitchenPopup CookedPopup;

	public KitchenPopup FinishedPopup;

	public KitchenPopup DecorPopup;

	public KitchenPopup ChooseLevelPopup;
	
	private AudioSource clipSource;
	
	private AudioSource voiceSource;
	
	private AudioSource voiceDelaySource;

	
	void Awake ()
	{
		Debug.Log ("KitchenManagerAwake");
		Instance = this;
		ChoosePiePopup.Appear ();
	
		voiceSource = gameObject.AddComponent<AudioSource> ();
		voiceSource.playOnAwake = false;
		
		clipSource = gameObject.AddComponent<AudioSource> ();
		clipSource.playOnAwake = false;
		
		voiceDelaySource = gameObject.AddComponent<AudioSource> ();
		voiceDelaySource.playOnAwake = false;

		// The handler is attached to a static event, and OnDestroy detaches it so a reloaded scene
		// does not call into a destroyed manager.
		ScreenshotManager.ScreenshotFinishedSaving += AnimateScreenShot;
	}

	void AnimateScreenShot (string obj)
	{
		Instance.StartCoroutine (ScreenCoroutine (obj));
	}

	IEnumerator ScreenCoroutine (string name)
	{
		float time = 0;
		// Alpha rises from 0 to 1 over 1.5 seconds and then falls back over another 1.5, while the
		// text's RGB is kept; at time 0.75 the alpha is 0.5.
		while (time < 1.5f) {
			time += Time.deltaTime;
			ScreenShotText.color = new Color (ScreenShotText.color.r, ScreenShotText.color.g, ScreenShotText.color.b, Mathf.Lerp (0, 1, time / 1.5f));
			yield return new WaitForEndOfFrame ();
		}
		time = 0;
		while (time < 1.5f) {
			time += Time.deltaTime;
			ScreenShotText.color = new Color (ScreenShotText.color.r, ScreenShotText.color.g, ScreenShotText.color.b, Mathf.Lerp (1, 0, time / 1.5f));
			yield return new WaitForEndOfFrame ();
		}
	}

	void Start ()
	{
		// Letsbake plays at once on voiceSource, and ChooseCake goes to the separate delayed
		// source with a 2.7 second delay, so the second voice does not cut off the first.
		PlayVoice ("Letsbake", 0.0f);
		PlayVoice ("ChooseCake", 2.7f);
		SetCookMusicButton ();
		SetDecorMusicButton ();

	}

	public void PassToDecor ()
	{
		Instance.PlaySound ("Button");
		StartCoroutine (PassToDecorCoroutine ());
	}

	IEnumerator PassToDecorCoroutine ()
	{
		// The decor screen is set up only after the cooked popup has finished disappearing.
		yield return StartCoroutine (CookedPopup.DisappearCoroutine ());
        
		InitDecor ();
        
		DecorGUI.SetActive (true);
		CookGUI.SetActive (false);

		DecorPopup.Appear ();
		PlayVoice ("Decorate");
	}

	void InitDecor ()
	{
		// A pie type other than these three leaves the decor image unchanged.
		switch (Bowl.PieType) {
		case PieType.Apple:
			DecorPieImage.sprite = AppleDecorSprite;
			DecorPieImage.overrideSprite = AppleDecorSprite;
			break;
		case PieType.Cheese:
			DecorPieImage.sprite = CheeseDecorSprite;
			DecorPieImage.overrideSprite = CheeseDecorSprite;
			break;
		case PieType.Choco:
			DecorPieImage.sprite = ChocoDecorSprite;
			DecorPieImage.overrideSprite = ChocoDecorSprite;
			break;
		}
	}

	void SetDecorMusicButton ()
	{
		if (Music.Instance.muted) {
			DecorMusicButton.sprite = MuteSprite;
			DecorMusicButton.overrideSprite = MuteSprite;
		} else {
			DecorMusicButton.sprite = MusicSprite;
			DecorMusicButton.overrideSprite = MusicSprite;
		}
	}

	void SetCookMusicButton ()
	{
		if (Music.Instance.muted) {
			CookMusicButton.sprite = MuteSprite;
			CookMusicButton.overrideSprite = MuteSprite;
		} else {
			CookMusicButton.sprite = MusicSprite;
			CookMusicButton.overrideSprite = MusicSprite;
		}
	}
    
	public void ToggleMuteMusic ()
	{
		PlayClip ("Click");
		if (Music.Instance.muted) {
			Music.Instance.Unmute ();
		} else {
			Music.Instance.Mute ();
		}
        
		// The state is saved as the string "True" or "False", and both music buttons are then
		// refreshed.
		PlayerPrefs.SetString ("MusicMuted", Music.Instance.muted.ToString ());
		SetCookMusicButton ();
		SetDecorMusicButton ();
	}

	public void GoToLevel (string level)
	{
		Instance.PlaySound ("Button");
		StartCoroutine (GoToLevelCoroutine (level));
	}

	IEnumerator GoToLevelCoroutine (string level)
	{
		yield return StartCoroutine (ChooseLevelPopup.DisappearCoroutine ());
		Application.LoadLevel (level);
	}

	public void Restart ()
	{
		Instance.PlaySound ("Button");
		Application.LoadLevel (Application.loadedLevelName);
	}

	public void Finish ()
	{
		Instance.PlaySound ("Button");
		StartCoroutine (FinishCoroutine ());
	}

	IEnumerator FinishCoroutine ()
	{
		yield return StartCoroutine (FinishedPopup.DisappearCoroutine ());
		BackToMain ();
	}

	void BackToMain ()
	{
		Application.LoadLevel ("Main");
	}

	public void PlayClip (string clipName)
	{
		// PlayClip, PlayRandomClip, PlaySound and PlayRandomSound all share clipSource, so each
		// call replaces whatever that source was playing.
		clipSource.clip = GetClip (clipName);
		clipSource.Play ();
	}
	
	public void PlayRandomClip (string name)
	{
		clipSource.clip = GetRandomClip (name);
		clipSource.Play ();
	}

	public void PlaySound (string clipName, float delay = 0.0f)
	{
		clipSource.clip = GetClip (clipName);
		clipSource.PlayDelayed (delay);
	}

	public void PlayVoice (string clipName, float delay = 0.0f)
	{
		// A zero delay goes to voiceSource and any other delay to voiceDelaySource, so an
		// immediate voice and a queued one can overlap.
		if (delay == 0) {
			voiceSource.clip = GetClip (clipName);
			voiceSource.PlayDelayed (delay);
		} else {
			voiceDelaySource.clip = GetClip (clipName);
			voiceDelaySource.PlayDelayed (delay);
		}
	}

	public void PlayRandomSound (float delay = 0.0f, params string[] names)
	{
		clipSource.clip = GetRandomSound (names);
		clipSource.PlayDelayed (delay);
	}

	public AudioClip GetRandomSound (params string[] names)
	{
		// A clip matches if its name contains any given name. At least one clip must match,
		// because Random.Range (0, 0) returns 0 and indexing an empty list throws. With three
		// matches the index is 0, 1 or 2.
		List<AudioClip> selectedClips = AudioClips.Where (c => names.Any (n => c.name.Contains (n))).ToList ();
		return selectedClips [UnityEngine.Random.Range (0, selectedClips.Count)];	
	}

	public AudioClip GetRandomClip (string name)
	{
		List<AudioClip> selectedClips = AudioClips.Where (c => c.name.Contains (name)).ToList ();
		return selectedClips [UnityEngine.Random.Range (0, selectedClips.Count)];
	}

	public AudioClip GetClip (string clipName)
	{
		// The name must match exactly; if nothing matches, Find returns null.
		return AudioClips.Find (c => c.name == clipName);
	}
    
	public void SaveScreenShot ()
	{
		StartCoroutine (ScreenshotManager.Save ("PrincessPie", "PrincessGame", true));
	}

	void OnDestroy ()
	{
		Debug.Log ("KitchenManagerDestroy");
		ScreenshotManager.ScreenshotFinishedSaving -= AnimateScreenShot;
		Instance = null;
	}
}
