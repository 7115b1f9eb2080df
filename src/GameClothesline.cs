/*
 * Coordinates the clothesline rounds through a static Instance set in Awake, which the pieces
 * call. CheckGame waits until every line spot is complete. In the hang-only round, which has no
 * ClothImg, it completes at once; otherwise it only hides the particles. StartNextStep then sends
 * each piece to the iron board or the sock cup, and CheckGameComplete and CheckTakeOff finish a
 * round once every piece reports done. Complete shows the popup and plays a clip through the
 * object's AudioSource.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The clothesline games: hang the laundry, iron it and put it away, or take it off the line.
/// </summary>
public class GameClothesline : MonoBehaviour
{
    private static GameClothesline _instance;

    public Transform basket;
    public float rangeX;
    public float rangeY;
    public float distance;
    public float speedCloth;
    public float startParticleSize;
    public float fadeSpeed;
    public List<AudioClip> clips;
    public int completeClip;
    public GameObject completePopup;

    private bool nextStep;

    public static GameClothesline Instance
    {
        get { return _instance; }
    }

    void Awake()
    {
        _instance = this;
    }

    public void CheckGame()
    {
        foreach (TargetCloth spot in FindObjectsOfType<TargetCloth>())
        {
            if (!spot.complete)
                return;
        }

        ClothImg[] clothes = FindObjectsOfType<ClothImg>();
        // With no ClothImg pieces the loop below does nothing, and completing here is the only way
        // this check ends a round.
        if (clothes.Length == 0)
            Complete();
        foreach (ClothImg cloth in clothes)
            cloth.HideParticle();
    }

    /// <summary>
    /// Starts the ironing step once, though every piece calls it when its sparkle has faded.
    /// </summary>
    public void StartNextStep()
    {
        // The flag makes only the first call retarget the pieces and reset their completeIron and
        // completeGame flags; later calls return at once.
        if (nextStep)
            return;
        nextStep = true;

        foreach (ClothImg cloth in FindObjectsOfType<ClothImg>())
        {
            cloth.completeIron = false;
            cloth.completeGame = false;
            cloth.target = cloth.sock ? CupSocks.Instance.transform : IronBoard.Instance.transform;
        }
    }

    public void CheckGameComplete()
    {
        foreach (ClothImg cloth in FindObjectsOfType<ClothImg>())
        {
            if (!cloth.completeGame)
                return;
        }
        Complete();
    }

    public void CheckTakeOff()
    {
        foreach (ClothTakeOff cloth in FindObjectsOfType<ClothTakeOff>())
        {
            if (!cloth.complete)
                return;
        }
        Complete();
    }

    public void Play(int id)
    {
        // id indexes clips, so it must be below clips.Count. The object needs an AudioSource.
        audio.clip = clips[id];
        audio.Play();
    }

    void Complete()
    {
        completePopup.SetActive(true);
        Play(completeClip);
    }
}
