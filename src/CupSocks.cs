/*
 * Provides the sock cupboard image as a singleton; only the first instance to wake is kept, and
 * the image starts hidden.
 */
using UnityEngine;
using UnityEngine.UI;

public class CupSocks : MonoBehaviour
{
    private static CupSocks _instance;
    public Image img;

    public static CupSocks Instance
    {
        get { return _instance; }
    }

    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
        // ClothImg toggles this image as a drop hint.
        img = GetComponent<Image>();
    }

    // Use this for initialization
    void Start()
    {
        img.enabled = false;
    }
}
