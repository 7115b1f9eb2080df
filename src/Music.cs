/*
 * Keeps one music player alive across scene loads. The first instance claims the static slot in
 * Awake, and later copies destroy themselves in Start. The survivor restores the saved mute flag
 * and starts playback.
 */
using UnityEngine;

public class Music : MonoBehaviour
{	
	public static Music Instance { get{ return _instance; } }
	static Music _instance;
	
	public bool muted 
	{ 
		get{ return audio.mute; }
		// The ternary picks a method group, so assigning true calls Mute and false calls Unmute.
		set{ (value ? Mute : (System.Action)Unmute) (); }
	}
	
	bool Duplicate()
	{
		return Instance != null && Instance != this;
	}
	
	void Awake()
	{
		if (!Duplicate()) _instance = this; 
	}
	
	void Start()
	{
		if (Duplicate())
			DestroyObject (gameObject);
		else
		{
			DontDestroyOnLoad (gameObject);
			// Only the stored string "True" mutes; any other stored value, or a missing key,
			// leaves the music audible.
			muted = PlayerPrefs.GetString ("MusicMuted") == "True";
			audio.Play ();
		}
	}
	
	public void Mute()
	{
		audio.mute = true;
	}
	
	public void Unmute()
	{
		audio.mute = false;
	}
}
