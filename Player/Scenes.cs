// The scenes, made in code as the host's part: the objects, components and inspector values that a
// Unity scene file would hold. Sprites, clips and animations are plain named placeholders.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Each name is both a registered scene and the argument its Play button passes to
    /// SwitchToScene. The order also sets the buttons' x positions in MainScene.
    /// </summary>
    public static readonly string[] Games = { "Clothesline", "Hanging", "TakeOff", "Laundry", "Vacuum", "Kitchen" };

    /// <summary>
    /// Each builder runs when its scene is loaded by name. Clothesline and Hanging share one
    /// builder and differ only in the hangOnly flag.
    /// </summary>
    public static void Register()
    {
        Engine.Register("Main", MainScene);
        // The Loading scene is a single object, and its LoadingScreen loads the scene stored in
        // SceneName when it starts.
        Engine.Register("Loading", () => Obj("Loading", 0, 0).AddComponent<LoadingScreen>());
        Engine.Register("Clothesline", () => ClotheslineScene(false));
        Engine.Register("Hanging", () => ClotheslineScene(true));
        Engine.Register("TakeOff", TakeOffScene);
        Engine.Register("Laundry", LaundryScene);
        Engine.Register("Vacuum", VacuumScene);
        Engine.Register("Kitchen", KitchenScene);
    }

    /// <summary>
    /// The parent is set before localPosition, so x and y are offsets from the parent, or world
    /// positions when there is no parent. Activation is applied last, so an inactive object is
    /// still fully placed.
    /// </summary>
    static GameObject Obj(string name, float x, float y, GameObject parent = null, bool active = true)
    {
        GameObject o = new GameObject(name);
        if (parent != null) o.transform.SetParent(parent.transform);
        o.transform.localPosition = new Vector3(x, y);
        o.SetActive(active);
        return o;
    }

    /// <summary>
    /// The cast needs the object's transform to be a RectTransform. The sprite takes the object's
    /// name, so show prints sprite=&lt;object name&gt;.
    /// </summary>
    static Image Img(GameObject o, float width, float height)
    {
        ((RectTransform)o.transform).sizeDelta = new Vector2(width, height);
        Image image = o.AddComponent<Image>();
        image.sprite = new Sprite(o.name);
        return image;
    }

    /// <summary>
    /// Every button is a 1 by 0.5 image that runs onClick. active=false creates it hidden, for
    /// buttons that are revealed later.
    /// </summary>
    static Button AddButton(string name, float x, float y, GameObject parent, Action onClick, bool active = true)
    {
        GameObject o = Obj(name, x, y, parent, active);
        Img(o, 1, 0.5f);
        Button button = o.AddComponent<Button>();
        button.onClick = onClick;
        return button;
    }

    /// <summary>
    /// One clip per name in argument order, so an index into the result matches the position of the
    /// name.
    /// </summary>
    static AudioClip[] Clips(params string[] names) { return names.Select(n => new AudioClip(n)).ToArray(); }

    /// <summary>
    /// A looping music source with a Music component, shared by the Main and Kitchen scenes.
    /// </summary>
    static void MusicObject()
    {
        GameObject music = Obj("Music", 0, 0);
        AudioSource source = music.AddComponent<AudioSource>();
        source.clip = new AudioClip("Music");
        source.loop = true;
        music.AddComponent<Music>();
    }

    /// <summary>
    /// HouseAd is created at the root, not under the popup, and starts inactive.
    /// </summary>
    static void MainScene()
    {
        MusicObject();
        Obj("GUIManager", 0, 0).AddComponent<GUIManager>();
        GameObject popup = Obj("Popup", 0, 0);
        Img(popup, 12, 8);
        LevelSelection menu = popup.AddComponent<LevelSelection>();
        menu.HouseAd = Obj("HouseAd", 0, 0, null, false);
        Img(menu.HouseAd, 10, 6);
        // Buttons are placed 2 apart from x = -5: Clothesline -5, Hanging -3, TakeOff -1, Laundry
        // 1, Vacuum 3, Kitchen 5. All start hidden. Each lambda captures its own g from Select, so
        // each button switches to its own game.
        menu.buttonGame = Games.Select((g, i) => AddButton("Play" + g, -5 + 2 * i, 0, popup, () => menu.SwitchToScene(g), false).gameObject).ToArray();
        // (5.5, 3.5) lies inside the corner of the 12 by 8 popup, whose edges are at ±6 and ±4.
        AddButton("Close", 5.5f, 3.5f, popup, menu.HidePopup);
        Obj("Push", 0, 0).AddComponent<NativeGCMListener>();
        Obj("Notifications", 0, 0).AddComponent<NativeNotificationListener>();
    }

    /// <summary>
    /// Builds the basket and the Game object that holds GameClothesline, and returns the basket for
    /// the scenes that need it.
    /// </summary>
    static GameObject Basket()
    {
        GameObject basket = Obj("Basket", 0, -3);
        Img(basket, 4, 1.5f);
        GameObject o = Obj("Game", 0, 0);
        // The AudioSource is added because GameClothesline.Play plays its clips through the
        // object's audio.
        o.AddComponent<AudioSource>();
        GameClothesline game = o.AddComponent<GameClothesline>();
        game.basket = basket.transform;
        game.rangeX = 1.5f;
        game.rangeY = 0.5f;
        game.distance = 0.5f;
        game.speedCloth = 10;
        game.startParticleSize = 1;
        game.fadeSpeed = 4;
        // completeClip is never set, so it stays 0, and index 0 here is "Complete", the clip
        // played by Complete.
        game.clips = Clips("Complete", "Pick", "Drop", "Line", "Ironed", "Board", "SockIn").ToList();
        // Hidden until GameClothesline.Complete activates it.
        game.completePopup = Obj("Complete", 0, 0, null, false);
        return basket;
    }

    /// <summary>Three line spots with a shirt, a dress and a sock: to hang and store, or (hangOnly) just to hang.</summary>
    static void ClotheslineScene(bool hangOnly)
    {
        Basket();
        string[] pieces = { "Shirt", "Dress", "Sock" };
        for (int i = 0; i < pieces.Length; i++)
        {
            // The three lines sit at x = -4, 0 and 4, all at y = 2.
            GameObject line = Obj("Line" + (i + 1), -4 + 4 * i, 2);
            line.AddComponent<TargetCloth>();
            // The hierarchy is Line, then Spot at local (0, -0.5), then the piece at local (0,
            // -0.3), so with no scaling the piece hangs 0.8 below its line.
            GameObject piece = Obj(pieces[i], 0, -0.3f, Obj("Spot" + (i + 1), 0, -0.5f, line));
            Img(piece, 1, 1);
            if (hangOnly)
            {
                // In the hang-only round a piece gets only ClothImgOLD: no particles and no
                // ironing settings.
                piece.AddComponent<ClothImgOLD>();
                continue;
            }
            piece.AddComponent<ParticleSystem>();
            ClothImg cloth = piece.AddComponent<ClothImg>();
            // The sock flag makes StartNextStep send this piece to CupSocks instead of the
            // IronBoard.
            cloth.sock = pieces[i] == "Sock";
            // IronBoard.Update subtracts frame time from this value, so a piece is ironed after
            // about one second on the board.
            cloth.ironTime = 1;
            cloth.forIron = new Sprite(pieces[i] + "OnBoard");
            cloth.ironed = new Sprite(pieces[i] + "Ironed");
        }
        // The iron board and both cups exist only in the full round.
        if (hangOnly) return;
        GameObject board = Obj("IronBoard", 4, -2);
        Img(board, 3, 1);
        // The Animation component is needed because IronBoard.Play calls animation.Play.
        board.AddComponent<Animation>();
        board.AddComponent<IronBoard>();
        GameObject cup = Obj("CupCloth", -6, -1);
        Img(cup, 2, 2);
        cup.AddComponent<CupCloth>();
        GameObject socks = Obj("CupSocks", -6, -3.5f);
        Img(socks, 2, 1.5f);
        socks.AddComponent<CupSocks>();
    }

    static void TakeOffScene()
    {
        // Pieces start on the lines at local (0,0). Each piece knows the basket and its own line
        // as home.
        GameObject basket = Basket();
        string[] pieces = { "Shirt", "Dress", "Sock" };
        for (int i = 0; i < pieces.Length; i++)
        {
            GameObject line = Obj("Line" + (i + 1), -4 + 4 * i, 2);
            GameObject piece = Obj(pieces[i], 0, 0, line);
            Img(piece, 1, 1);
            ClothTakeOff cloth = piece.AddComponent<ClothTakeOff>();
            cloth.basket = basket.transform;
            cloth.home = line.transform;
            // Basket slots at x = i - 1 give -1, 0 and 1 for shirt, dress and sock.
            cloth.startPosBasket = new Vector3(i - 1, 0.3f);
        }
    }

    static void LaundryScene()
    {
        GameObject o = Obj("Washer", 0, 0);
        Img(o, 3, 3);
        // The 3 by 3 collider matches the washer image. The dirty piles use it as their TargetPile
        // through washer.collider2D.
        o.AddComponent<Collider2D>().size = new Vector2(3, 3);
        o.AddComponent<AudioSource>();
        o.AddComponent<Animation>();
        Washer washer = o.AddComponent<Washer>();
        washer.DoorOpened = Obj("DoorOpened", 0, 0, o);
        washer.DoorClosed = Obj("DoorClosed", 0, 0, o);
        washer.ContOpened = Obj("ContOpened", 0, 1.8f, o);
        washer.ContClosed = Obj("ContClosed", 0, 1.8f, o);
        // This 1 by 0.6 collider on the open container is the Container that a released bottle
        // tests with OverlapPoint.
        Collider2D container = washer.ContOpened.AddComponent<Collider2D>();
        container.size = new Vector2(1, 0.6f);
        washer.DirtyWhite = Obj("DirtyWhite", 0, 0, o);
        washer.DirtyColored = Obj("DirtyColored", 0, 0, o);
        washer.Activate = new AnimationClip("Activate");
        washer.Washing = new AnimationClip("Washing");
        washer.WorkSound = new AudioClip("WorkSound");
        washer.chColor = 0.5f;
        washer.btnColor = new[] { new Color(1, 0, 0), new Color(0, 1, 0) };
        // The power button calls Wash(3) on this washer.
        washer.PowerButton = AddButton("Power", 2, 1.8f, o, () => washer.Wash(3));
        washer.White = MakeBottle("WhiteBottle", -5, 2, Enums.WearTypes.White, container);
        washer.Colored = MakeBottle("ColoredBottle", -5, 0, Enums.WearTypes.Colored, container);
        // Clean piles are built with no washer, so Pile returns before any target is set.
        washer.WhiteCleanPile = Pile("CleanWhitePile", 4, -3, Enums.WearTypes.White, null, null);
        washer.ColoredCleanPile = Pile("CleanColoredPile", 6, -3, Enums.WearTypes.Colored, null, null);
        GameManager manager = Obj("GameManager", 0, 0).AddComponent<GameManager>();
        manager.mWasher = washer;
        manager.WearMovementSpeed = 10;
        // Fourteen clips, Sound0 to Sound13, read by index through GameManager.GetClip.
        manager.Clips = Enumerable.Range(0, 14).Select(i => new AudioClip("Sound" + i)).ToArray();
        // Dirty piles target the washer's collider and its DirtyWhite or DirtyColored child.
        // GameManager.Start links their OnDone to LoadDirtyWear.
        manager.DirtyPiles = new[] {
            Pile("DirtyWhitePile", -3, -3, Enums.WearTypes.White, washer.DirtyWhite, o),
            Pile("DirtyColoredPile", -1, -3, Enums.WearTypes.Colored, washer.DirtyColored, o) };
        manager.CompletePopup = Obj("Complete", 0, 0, null, false);
        manager.FailurePopup = Obj("Failure", 0, 0, null, false);
    }

    static Bottle MakeBottle(string name, float x, float y, Enums.WearTypes type, Collider2D container)
    {
        GameObject o = Obj(name, x, y);
        Img(o, 0.6f, 1);
        o.AddComponent<Animation>();
        Bottle bottle = o.AddComponent<Bottle>();
        bottle.Type = type;
        bottle.Container = container;
        return bottle;
    }

    /// <summary>
    /// With a washer, target must be non-null, because its transform is read and cast to
    /// RectTransform.
    /// </summary>
    static Wear Pile(string name, float x, float y, Enums.WearTypes type, GameObject target, GameObject washer)
    {
        GameObject o = Obj(name, x, y);
        Img(o, 1.5f, 1);
        Wear wear = o.AddComponent<Wear>();
        wear.Type = type;
        if (washer == null) return wear;
        wear.TargetPile = washer.collider2D;
        wear.TargetObject = (RectTransform)target.transform;
        return wear;
    }

    static void VacuumScene()
    {
        GameObject shkaf = Obj("Shkaf", -6, 0);
        Img(shkaf, 2, 3);
        // The vacuum starts at the same spot as shkaf, (-6, 0).
        GameObject o = Obj("Vacuum", -6, 0);
        Img(o, 1, 1);
        Vacuum vacuum = o.AddComponent<Vacuum>();
        vacuum.speed = 10;
        vacuum.distance = 1;
        // The values are read as x y pairs: (-2,1), (0,-1), (2,1) and (5,-3) give Dirt1 to Dirt4.
        float[] spots = { -2, 1, 0, -1, 2, 1, 5, -3 };
        for (int i = 0; i < spots.Length / 2; i++)
        {
            GameObject dirt = Obj("Dirt" + (i + 1), spots[2 * i], spots[2 * i + 1]);
            Img(dirt, 1, 1);
            // GameClean lowers alf by dAlf times frame time, so at 10 an alf of 1 fades out in 0.1
            // seconds of vacuuming.
            dirt.AddComponent<VacuumDirt>().dAlf = 10;
        }
        GameClean game = Obj("Game", 0, 0).AddComponent<GameClean>();
        game.shkaf = shkaf;
        game.completePopup = Obj("Complete", 0, 0, null, false);
    }

    /// <summary>
    /// A square image of the given size, with the control's DragDropType set to its role.
    /// </summary>
    static T DragDrop<T>(string name, float x, float y, GameObject parent, KitchenDragDropType type, float size) where T : KitchenDragDropControl, new()
    {
        GameObject o = Obj(name, x, y, parent);
        Img(o, size, size);
        T control = o.AddComponent<T>();
        control.DragDropType = type;
        return control;
    }

    /// <summary>
    /// Popups start inactive at the root until Appear activates them.
    /// </summary>
    static T Popup<T>(string name) where T : KitchenPopup, new() { return Obj(name, 0, 0, null, false).AddComponent<T>(); }

    static void KitchenScene()
    {
        MusicObject();
        KitchenManager kitchen = Obj("KitchenManager", 0, 0).AddComponent<KitchenManager>();
        kitchen.AudioClips = Clips("Letsbake", "ChooseCake", "Button", "Click", "Decorate").ToList();
        kitchen.AppleDecorSprite = new Sprite("ApplePie");
        kitchen.CheeseDecorSprite = new Sprite("CheesePie");
        kitchen.ChocoDecorSprite = new Sprite("ChocoPie");
        kitchen.MusicSprite = new Sprite("Music");
        kitchen.MuteSprite = new Sprite("Mute");

        kitchen.CookGUI = Obj("CookGUI", 0, 0);
        GameObject panel = Obj("Ingredients", -5, 0, kitchen.CookGUI);
        KitchenIngredientPanel ingredients = panel.AddComponent<KitchenIngredientPanel>();
        ingredients.DragDropType = KitchenDragDropType.IngredientPanel;
        foreach (KitchenIngredientType type in Enum.GetValues(typeof(KitchenIngredientType)))
        {
            // Rows come from the enum value, y = 3 - value: Flour at 3, Eggs at 2, down to
            // Chocolate at -3.
            KitchenPieIngredient ingredient = DragDrop<KitchenPieIngredient>(type.ToString(), 0, 3 - (int)type, panel, KitchenDragDropType.Ingredient, 0.8f);
            ingredient.gameObject.AddComponent<Animation>();
            ingredient.IngredientType = type;
        }
        kitchen.Bowl = DragDrop<KitchenBowl>("Bowl", 0, -1, kitchen.CookGUI, KitchenDragDropType.Bowl, 2);
        // The bowl gets a 3D Collider, while the mixer and oven get Collider2D.
        kitchen.Bowl.gameObject.AddComponent<Collider>().size = new Vector3(2, 2, 1);
        kitchen.Bowl.IngredientPanel = ingredients;
        kitchen.Bowl.MixedSprite = new Sprite("Dough");
        kitchen.Mixer = DragDrop<KitchenMixer>("Mixer", 3, 2, kitchen.CookGUI, KitchenDragDropType.Mixer, 1);
        kitchen.Mixer.gameObject.AddComponent<Collider2D>().size = new Vector2(1, 1);
        kitchen.Oven = DragDrop<KitchenOven>("Oven", 5, -1, kitchen.CookGUI, KitchenDragDropType.Oven, 2);
        kitchen.Oven.gameObject.AddComponent<Collider2D>().size = new Vector2(2, 2);
        kitchen.CookMusicButton = AddButton("CookMusic", 6, 3.5f, kitchen.CookGUI, kitchen.ToggleMuteMusic).image;

        // The decoration screen starts hidden.
        kitchen.DecorGUI = Obj("DecorGUI", 0, 0, null, false);
        kitchen.DecorPieImage = DragDrop<KitchenDecorPanel>("Pie", 0, 0, kitchen.DecorGUI, KitchenDragDropType.DecorPanel, 3).GetComponent<Image>();
        string[] decorations = { "Cherry", "Star", "Heart" };
        for (int i = 0; i < decorations.Length; i++)
            DragDrop<KitchenDecoration>(decorations[i], -5, 2 - 1.5f * i, kitchen.DecorGUI, KitchenDragDropType.Decoration, 0.6f);
        kitchen.DecorMusicButton = AddButton("DecorMusic", 6, 3.5f, kitchen.DecorGUI, kitchen.ToggleMuteMusic).image;
        kitchen.ScreenShotText = Obj("ScreenShotText", 0, 3, kitchen.DecorGUI).AddComponent<Text>();
        kitchen.ScreenShotText.text = "Saved to the gallery";
        // Alpha 0 keeps the text invisible at the start.
        kitchen.ScreenShotText.color = new Color(1, 1, 1, 0);

        kitchen.ChoosePiePopup = Popup<ChoosePiePopup>("ChoosePiePopup");
        string[] pies = { "ApplePie", "CheesePie", "ChocoPie" };
        for (int i = 0; i < pies.Length; i++)
        {
            // A copy is needed because the for variable is shared across iterations; capturing i
            // would make every button pass 3.
            int pie = i;
            // The index becomes the PieType by a cast: 0 Apple, 1 Cheese, 2 Choco.
            AddButton(pies[i], -3 + 3 * i, 0, kitchen.ChoosePiePopup.gameObject, () => kitchen.ChoosePiePopup.ChoosePie(pie));
        }
        kitchen.CookedPopup = Popup<KitchenPopup>("CookedPopup");
        AddButton("ToDecor", 0, -1, kitchen.CookedPopup.gameObject, kitchen.PassToDecor);
        kitchen.DecorPopup = Popup<KitchenPopup>("DecorPopup");
        AddButton("Screenshot", 4, -3.5f, kitchen.DecorPopup.gameObject, kitchen.SaveScreenShot);
        // FinishedPopup is read when the button is clicked, not when the lambda is made, so it can
        // be assigned on the next line. ChooseLevelPopup in the Levels button works the same way.
        AddButton("Done", 6, -3.5f, kitchen.DecorPopup.gameObject, () => kitchen.FinishedPopup.Appear());
        kitchen.FinishedPopup = Popup<KitchenPopup>("FinishedPopup");
        AddButton("Finish", -2, -1, kitchen.FinishedPopup.gameObject, kitchen.Finish);
        AddButton("Restart", 0, -1, kitchen.FinishedPopup.gameObject, kitchen.Restart);
        AddButton("Levels", 2, -1, kitchen.FinishedPopup.gameObject, () => kitchen.ChooseLevelPopup.Appear());
        kitchen.ChooseLevelPopup = Popup<KitchenPopup>("ChooseLevelPopup");
        AddButton("LevelMain", -1, 0, kitchen.ChooseLevelPopup.gameObject, () => kitchen.GoToLevel("Main"));
        AddButton("LevelVacuum", 1, 0, kitchen.ChooseLevelPopup.gameObject, () => kitchen.GoToLevel("Vacuum"));
    }
}
