/*
 * Drives a washing-machine minigame. LoadDirtyWear takes a white or colored pile, opens the
 * detergent container and records which bottle matches it. Pouring a bottle of a different type
 * marks the cycle as failed. Finishing a pour closes the container and enables the power button,
 * which blinks through btnColor while pwrButton is set. Wash runs a timed coroutine that plays the
 * washing animation and loop sound, then either raises OnFailure or releases the clean pile and
 * raises the callback for that color. OnComplete fires once both colors have been washed since
 * ActivateWasher.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.UI;

public class Washer : MonoBehaviour
{
	public Button PowerButton;
	public GameObject DoorOpened;
	public GameObject DoorClosed;
	public GameObject ContOpened;
	public GameObject ContClosed;
	public Wear WhiteCleanPile;
	public Wear ColoredCleanPile;
	public GameObject DirtyColored;
	public GameObject DirtyWhite;
	public AnimationClip Activate;
	public AnimationClip Washing;
	public Bottle White;
	public Bottle Colored;
	public Action OnComplete;
	public Action OnCompleteWhite;
	public Action OnCompleteColored;
	public Action OnFailure;
	public AudioClip WorkSound;
	/// <summary>
	/// Set while a pile is loaded and waiting for a wash; Wear's pointer handlers read it through
	/// GameManager and ignore input while it is true.
	/// </summary>
	public bool buse;

	bool pwrButton;
	/// <summary>
	/// The bottle that matches the loaded pile; LoadCont compares against it.
	/// </summary>
	Bottle needed;
	Wear prepared;
	bool whiteWashed;
	bool coloredWashed;
	/// <summary>
	/// Cleared by LoadDirtyWear, set by OnBottleReady on a mismatched pour, and read only when the
	/// wash timer ends.
	/// </summary>
	bool failure;

	/// <summary>
	/// Seconds between power-button color steps, and the starting value of the countdown.
	/// </summary>
	public float chColor;
	public Color[] btnColor;

	private float curTime;
	private int curColor;

	void CloseDoor()
	{
		DoorOpened.SetActive (false);
		DoorClosed.SetActive (true);
	}

	void OpenDoor()
	{
		DoorOpened.SetActive (true);
		DoorClosed.SetActive (false);
	}

	void OpenCont()
	{
		ContOpened.SetActive (true);
		ContClosed.SetActive (false);
	}

	void CloseCont()
	{
		ContOpened.SetActive (false);
		ContClosed.SetActive (true);
	}

	public bool isOpened
	{
		get{ return DoorOpened.activeSelf; }
		// Same method-group ternary as isContOpened: true opens the door, false closes it.
		set{ (value ? OpenDoor : (Action)CloseDoor)(); }
	}

	public bool isContOpened
	{
		get{ return ContOpened.activeSelf; }
		set{ (value ? OpenCont: (Action)CloseCont)(); }
	}

	public void Wash(float time)
	{
		buse = false;
		// Disabling the button and clearing pwrButton stops the blinking in Update while the wash
		// runs.
		PowerButton.interactable=false;
		pwrButton = false;
		StartCoroutine(WasherTimer(time));
	}

	IEnumerator WasherTimer(float time)
	{
		animation.clip = Washing;
		animation.Play ();

		audio.clip = WorkSound;
		audio.loop = true;
		audio.Play ();

		// The outcome is decided only after the full wait, so a mismatched pour still runs the
		// whole cycle before OnFailure.
		yield return new WaitForSeconds(time);

		// On failure neither washed flag changes, so this run cannot trigger OnComplete.
		if (failure) 
		{
			if (OnFailure != null) OnFailure();
		}
		else
			switch (prepared.Type)
			{
				case Enums.WearTypes.White:
				{
					whiteWashed = true;
					OpenDoor ();
					
					DirtyWhite.SetActive (false);
					// The clean pile appears at the washer, is made non-draggable, and then glides
					// back to its own start position; on arrival its OnTransfered closes the door.
					WhiteCleanPile.transform.position = transform.position;
					WhiteCleanPile.gameObject.SetActive (true);
					WhiteCleanPile.Deactivate ();
					WhiteCleanPile.OnTransfered += ()=>{CloseDoor ();};
					WhiteCleanPile.ReturnToOrigin ();
					if (OnCompleteWhite != null) OnCompleteWhite ();
					break;
				}
				case Enums.WearTypes.Colored:
				{
					coloredWashed = true;
					OpenDoor ();
					
					DirtyColored.SetActive (false);
					ColoredCleanPile.transform.position = transform.position;
					ColoredCleanPile.gameObject.SetActive (true);
					ColoredCleanPile.Deactivate ();
					ColoredCleanPile.OnTransfered += ()=>{CloseDoor ();};
					ColoredCleanPile.ReturnToOrigin ();
					if (OnCompleteColored != null) OnCompleteColored ();
					break;
				}
			}
		
		animation.Stop ();
		audio.loop = false;
		audio.Stop ();
		// Both flags persist across washes until ActivateWasher clears them, so washing white and
		// then colored fires OnComplete after the second wash.
		if (whiteWashed && coloredWashed)	// Washed done
		{
			if (OnComplete != null)	OnComplete ();
		}
	}
	
	void Awake ()
	{
		isOpened = false;
		isContOpened = false;
		PowerButton.interactable=false;
		pwrButton = false;

		// init bottles
		White.Deactivate ();
		Colored.Deactivate ();
		White.OnDone += OnBottleDone;
		White.OnReady += OnBottleReady;
		White.OnPickup += OnBottlePickedup;
		
		Colored.OnDone += OnBottleDone;
		Colored.OnReady += OnBottleReady;
		Colored.OnPickup += OnBottlePickedup;
		buse = false;

		// Starts the blink countdown at one full interval.
		curTime = chColor;
	}

	public void LoadDirtyWear (Wear wear)
	{
		// Plays clip 11 from GameManager. This must run before any pour, because OnBottleReady
		// reads prepared.Type.
		Play (11);

		prepared = wear;
		failure = false;
		White.Activate ();
		Colored.Activate ();
		switch (wear.Type)
		{
			case Enums.WearTypes.White:
			{
				needed = White;
			} break;
			case Enums.WearTypes.Colored:
			{
				needed = Colored;
			}break;
		}
		CloseDoor ();
		OpenCont ();
		// buse stays true until Wash or ActivateWasher clears it, and blocks Wear drags until
		// then.
		buse = true;
	}

	public void LoadCont (Bottle bottle)
	{
		// Only the matching bottle enables the power button here; a wrong bottle leaves it off.
		if (needed.Equals(bottle))
		{
			PowerButton.interactable = true;
			pwrButton = true;
		}
	}

	public void ActivateWasher ()
	{
		buse = false;
		animation.clip = Activate;
		animation.Play ();
		gameObject.SetActive (true);
		whiteWashed = false;
		coloredWashed = false;
		buse = false;
	}

	void OnBottleDone (Bottle bottle)
	{
		CloseCont ();
		PowerButton.interactable=true;
		White.Deactivate ();
		Colored.Deactivate ();
		// OnReady is subscribed again after Return, because OnBottleReady removed it before
		// pouring.
		bottle.Return ();
		bottle.OnReady += OnBottleReady;
		pwrButton = true;
	}

	void OnBottleReady (Bottle bottle)
	{
		// Unsubscribing before pouring keeps a bottle from pouring again until OnBottleDone.
		bottle.OnReady -= OnBottleReady;
		bottle.Pour ();
		// A White bottle on a Colored pile, for example, sets failure, which takes effect only
		// when the wash timer ends.
		if (bottle.Type != prepared.Type)
		{
			failure = true;		// cant wash bad pair
		}
	}
	void OnBottlePickedup (Bottle bottle)
	{
		if (prepared == null)
			return;
		if (bottle.Type == prepared.Type) {
			// Clip 12 plays for a bottle of the pile's type, and clip 13 for any other bottle.
			Play (12);
		}
		else {
			Play (13);
		}
	}

	void Play(int id)
	{
		// Stopping first cuts any clip already playing, such as the looping work sound.
		if (audio != null) {
			audio.Stop();
			AudioClip clip = GameManager.Instance.GetClip (id);
			audio.clip = clip;
			audio.Play ();
		}
	}

	void Update () {
		if (pwrButton) {
			curTime = curTime - Time.deltaTime;
			// With chColor 0.5 and three colors, the button changes every half second through
			// indices 1, 2, 0 and repeats; the index wraps to 0 when it reaches the array length.
			if (curTime < 0) {
				curTime = chColor;
				curColor++;
				if (curColor==btnColor.Length)
					curColor=0;
				PowerButton.image.color = btnColor[curColor];
			}
		}
	}
}
