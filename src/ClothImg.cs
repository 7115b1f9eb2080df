/*
 * Runs one piece of clothing through a laundry minigame as a draggable UI image. Start moves it
 * from its hanging spot into the basket and remembers that spot as the drop target. Each OnDrag
 * event handles, in order, the hanging stage, then the ironing-board stage (or the sock cupboard
 * for socks), then the cupboard stage, using boolean flags as gates. OnEndDrag glides a missed
 * drop back through the MoveTo coroutine kept in moving, which OnBeginDrag cancels. Distances,
 * speeds and game callbacks come from the GameClothesline singleton, and the board and cupboards
 * come from the IronBoard, CupCloth and CupSocks singletons.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ClothImg : MonoBehaviour, IDragHandler, IBeginDragHandler, IEndDragHandler
{
    /// <summary>
    /// World position a missed drop glides back to: first the basket spot, later the ironing-board
    /// spot.
    /// </summary>
    public Vector3 startPos;
    public Vector3 startPosBasket;
    public Vector3 startPosTarget;
    /// <summary>
    /// Drop target: first the scene parent (the hanging spot), then CupCloth's transform once the
    /// item is on the board.
    /// </summary>
    public Transform target;
    public bool sock;
    public bool complete;
    public bool completeIron;
    public bool completeCup;
    public float ironTime;

    public Sprite forIron;
    public Sprite ironed;
    public Image img;

    public bool completeGame;
    private bool firstIron;
    /// <summary>
    /// Handle of the running return glide, so the next drag can stop it.
    /// </summary>
    private Coroutine moving;


    void Start()
    {
        img = GetComponent<Image>();
        // The scene parent is the hanging spot, and its local offset is kept so a successful hang
        // restores the exact authored pose.
        target = transform.parent;
        startPosTarget = transform.localPosition;
        transform.SetParent(GameClothesline.Instance.basket);
        // Random basket offset: x between -rangeX and rangeX, y from 0 up to rangeY; for example,
        // rangeX 100 and rangeY 50 give x in -100..100 and y in 0..50.
        startPosBasket = new Vector3(Random.Range(-GameClothesline.Instance.rangeX, GameClothesline.Instance.rangeX), Random.Range(0, GameClothesline.Instance.rangeY), 0);
        transform.localPosition = startPosBasket;

        // Read after the reparent and placement so it holds the world position of the basket spot.
        startPos = transform.position;

        complete = false;
        // true keeps the sock and ironing branches of OnDrag inactive until something sets it
        // false.
        completeIron = true;
        completeCup = false;
        completeGame = true;

        // The effect is sized from game settings and kept stopped until the item is hung.
        particleSystem.startSize = GameClothesline.Instance.startParticleSize;
        particleSystem.Stop();
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        // Stops a return glide still running so it does not pull against the pointer.
        if (moving != null) StopCoroutine(moving);
        if (sock && !completeIron)
        {
            // Shows the cupboard image as a drop hint while this stage is active.
            CupSocks.Instance.img.enabled = true;
        }
        if (completeCup)
        {
            CupCloth.Instance.img.enabled = true;
        }
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (!complete)
        {
            // The screen point is converted through the camera that took the press, and z is kept
            // so the item stays on its own plane.
            Vector3 newpos = eventData.pressEventCamera.ScreenToWorldPoint(eventData.position);
            newpos.z = transform.position.z;
            transform.position = newpos;

            // A drop within distance of the target snaps the item in, marks the TargetCloth on the
            // target's parent as complete, reports to CheckGame and starts the effect.
            if (Vector3.Distance(newpos, target.position) < GameClothesline.Instance.distance)
            {
                transform.SetParent(target);
                transform.localPosition = startPosTarget;
                transform.localRotation = Quaternion.identity;
                complete = true;
                target.parent.GetComponent<TargetCloth>().complete = true;
                GameClothesline.Instance.CheckGame();
                particleSystem.Play();
            }
        }

        // After hanging, the same drag events drive the later stages: socks follow one path,
        // everything else the other.
        if (sock)
        {
            if (!completeIron)
            {
                Vector3 newpos = eventData.pressEventCamera.ScreenToWorldPoint(eventData.position);
                newpos.z = transform.position.z;
                transform.position = newpos;

                // A sock near its target goes straight into the cupboard: the image is hidden,
                // completion is checked, and the sock cupboard closes 0.1 s later.
                if (Vector3.Distance(newpos, target.position) < GameClothesline.Instance.distance)
                {
                    GameClothesline.Instance.Play(6);
                    transform.position = target.position;
                    completeGame = true;
                    completeIron = true;
                    img.enabled = false;
                    GameClothesline.Instance.CheckGameComplete();
                    StartCoroutine(CloseSockCup(.1f));
                }
                else if (Vector3.Distance(newpos, IronBoard.Instance.transform.position) < GameClothesline.Instance.distance)
                {
                    // Plays the board effect on every drag event near the board; the sock is not
                    // placed.
                    IronBoard.Instance.Play();
                }
            }
        }
        else
        {
            // Other items may go onto the board only while no other item holds it.
            if (!completeIron && !IronBoard.Instance.busyBoard)
            {
                Vector3 newpos = eventData.pressEventCamera.ScreenToWorldPoint(eventData.position);
                newpos.z = transform.position.z;
                transform.position = newpos;

                if (Vector3.Distance(newpos, target.position) < GameClothesline.Instance.distance)
                {
                    // Swaps the sprite, claims the board and registers this item as the one on it.
                    img.sprite = forIron;
                    transform.position = target.position;
                    IronBoard.Instance.busyBoard = true;
                    IronBoard.Instance.clothOnBoard = this;
                    completeIron = true;
                    firstIron = true;
                    // After placing, target becomes the cupboard and startPos becomes the board
                    // spot; firstIron makes a missed cupboard drop return to the board.
                    target = CupCloth.Instance.transform;
                    startPos = transform.position;
                }
            }
        }

        // Cupboard stage, entered once completeCup has been set.
        if (completeCup)
        {
            Vector3 newpos = eventData.pressEventCamera.ScreenToWorldPoint(eventData.position);
            newpos.z = transform.position.z;
            transform.position = newpos;

            if (Vector3.Distance(newpos, target.position) < GameClothesline.Instance.distance)
            {
                img.sprite = forIron;
                completeGame = true;
                // Releases the board so the next item can be placed on it.
                IronBoard.Instance.busyBoard = false;
                transform.position = target.position;
                img.enabled = false;
                GameClothesline.Instance.CheckGameComplete();
                StartCoroutine(CloseClothCup(.1f));
            }
        }
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        // Glides back to startPos, which may be the basket or the board spot, unless the item is
        // both hung and past the ironing gate.
        if (!complete || !completeIron)
        {
            moving = StartCoroutine(MoveTo(startPos));
            // Hides the sock cupboard hint whether or not the drop succeeded.
            CupSocks.Instance.img.enabled = false;
        }

        if (!sock)
        {
            // A non-sock that was on the board and is not yet put away goes back to the board, and
            // the cupboard hint is hidden.
            if (!completeGame)
            {
                if (firstIron)
                {
                    firstIron = true;
                    CupCloth.Instance.img.enabled = false;
                    moving = StartCoroutine(MoveTo(IronBoard.Instance.transform.position));
                }
            }
        }
    }

    /// <summary>
    /// Moves at speedCloth units per second, one step after each frame, and snaps once within 0.1;
    /// for example, speed 10 at 60 fps moves about 0.17 per frame.
    /// </summary>
    IEnumerator MoveTo(Vector3 pos)
    {
        while (Vector3.Distance(transform.position, pos) > 0.1f)
        {
            yield return new WaitForEndOfFrame();
            transform.position = Vector3.MoveTowards(transform.position, pos, GameClothesline.Instance.speedCloth * Time.deltaTime);
        }

        transform.position = pos;
    }

    IEnumerator CloseSockCup(float delay)
    {
        // The short delay keeps the image visible for one more moment before both it and the
        // cupboard image are hidden.
        yield return new WaitForSeconds(delay);
        GetComponent<Image>().enabled = false;
        CupSocks.Instance.img.enabled = false;
    }

    IEnumerator CloseClothCup(float delay)
    {
        yield return new WaitForSeconds(delay);
        GetComponent<Image>().enabled = false;
        CupCloth.Instance.img.enabled = false;
    }

    public void HideParticle()
    {
        // Shrinks the effect, plays a short burst, then advances the game.
        StartCoroutine(FadingParticle());
    }

    IEnumerator FadingParticle()
    {
        // startSize drops by fadeSpeed per second; for example, size 2 with fadeSpeed 4 reaches
        // zero after about 0.5 s.
        while (particleSystem.startSize > 0)
        {
            yield return new WaitForEndOfFrame();
            particleSystem.startSize -= Time.deltaTime * GameClothesline.Instance.fadeSpeed;
        }

        particleSystem.Stop();
        particleSystem.startSize = GameClothesline.Instance.startParticleSize;
        // Reconfigures the effect as a non-looping burst: up to 50 particles at 500 per second for
        // half a second.
        particleSystem.loop = false;
        particleSystem.maxParticles = 50;
        particleSystem.emissionRate = 500;
        particleSystem.gravityModifier = 0;
        particleSystem.Play();
        yield return new WaitForSeconds(0.5f);
        particleSystem.Stop();

        // The next step starts only after the burst has finished.
        GameClothesline.Instance.StartNextStep();
    }

    public void PlayParticle()
    {
        // Plays the effect together with GameClothesline.Play(4), then stops the effect after half
        // a second.
        particleSystem.Play();
        GameClothesline.Instance.Play(4);
        StartCoroutine(StopParticle());
    }

    IEnumerator StopParticle()
    {
        yield return new WaitForSeconds(0.5f);
        particleSystem.Stop();
    }
}
