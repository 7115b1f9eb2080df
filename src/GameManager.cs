using UnityEngine;

/// <summary>
/// The washing machine game: hands each dirty pile to the washer and shows how the washing ended.
/// </summary>
public class GameManager : MonoBehaviour
{
	public static GameManager Instance { get; private set; }

	public Washer mWasher;
	public float WearMovementSpeed;
	public AudioClip[] Clips;
	public Wear[] DirtyPiles;
	public GameObject CompletePopup;
	public GameObject FailurePopup;

	void Awake()
	{
		Instance = this;
	}

	void Start()
	{
		mWasher.ActivateWasher ();
		foreach (Wear pile in DirtyPiles)
			pile.OnDone += mWasher.LoadDirtyWear;
		mWasher.OnComplete += () => CompletePopup.SetActive (true);
		mWasher.OnFailure += () => FailurePopup.SetActive (true);
	}

	public AudioClip GetClip(int id)
	{
		return Clips[id];
	}
}
