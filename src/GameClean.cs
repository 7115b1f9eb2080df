/*
 * Runs the vacuum game's fading from Update. Start collects the VacuumDirt spots once. Each frame,
 * every spot with vac set and not yet complete loses dAlf times frame time from alf, and its Image
 * alpha follows. At zero the spot is marked complete and hidden. Other scripts reach the game
 * through the static Instance set in Awake and toggle shkaf with RemoveShkaf and ShowShkaf.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The vacuum game: the spots that the vacuum is close to fade away; all gone, the game is complete.
/// </summary>
public class GameClean : MonoBehaviour
{
    private static GameClean _instance;

    public GameObject shkaf;
    public GameObject completePopup;

    private VacuumDirt[] dirt;
    private bool completeGame;

    public static GameClean Instance
    {
        get { return _instance; }
    }

    void Awake()
    {
        _instance = this;
    }

    void Start()
    {
        dirt = FindObjectsOfType<VacuumDirt>();
    }

    public void RemoveShkaf()
    {
        shkaf.SetActive(false);
    }

    public void ShowShkaf()
    {
        shkaf.SetActive(true);
    }

    void Update()
    {
        if (completeGame)
            return;

        // clean starts true and is ANDed with each spot's complete flag, so with no spots at all
        // the game completes on the first frame.
        bool clean = true;
        foreach (VacuumDirt spot in dirt)
        {
            if (spot.vac && !spot.complete)
            {
                spot.alf -= spot.dAlf * Time.deltaTime;
                if (spot.alf <= 0)
                {
                    spot.alf = 0;
                    spot.complete = true;
                    spot.gameObject.SetActive(false);
                }
                Image img = spot.GetComponent<Image>();
                img.color = new Color(img.color.r, img.color.g, img.color.b, spot.alf);
            }
            clean &= spot.complete;
        }

        if (clean)
        {
            completeGame = true;
            completePopup.SetActive(true);
        }
    }
}
