using UnityEngine;

/// <summary>
/// Irons the cloth that lies on it: once the cloth's ironTime is spent it is ironed and may go
/// into the cloth cupboard.
/// </summary>
public class IronBoard : MonoBehaviour
{
    private static IronBoard _instance;

    public bool busyBoard;
    public ClothImg clothOnBoard;

    public static IronBoard Instance
    {
        get { return _instance; }
    }

    void Awake()
    {
        _instance = this;
    }

    void Update()
    {
        if (clothOnBoard == null || clothOnBoard.completeCup)
            return;

        clothOnBoard.ironTime -= Time.deltaTime;
        if (clothOnBoard.ironTime <= 0)
        {
            clothOnBoard.img.sprite = clothOnBoard.ironed;
            clothOnBoard.completeCup = true;
            clothOnBoard.PlayParticle();
        }
    }

    public void Play()
    {
        animation.Play();
    }
}
