/*
 * Builds the Game scene in code. It creates a GameController configured with board layouts, piece
 * slots, themes and the slice ring; an object pool filled from six prefabs; the touch handler and
 * tutorial texts; and a canvas holding the tool buttons, the second-chance and game-over screens
 * and the message dialog. Buttons are wired to the controller and screen components through
 * lambdas. The tutorial text comes from CanvasUI's tutorial panel, built by the Load scene. The
 * pool prefabs come from a static cache that outlives the scene.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using I2.Loc;
using static SceneMaker;

/// <summary>
/// The board: GameController with its layouts and screens, the pool and its prefabs, the tools and messages.
/// </summary>
public static class GameScene
{
    static GameObject[] prefabs;
    /// <summary>
    /// Pool sizes follow the order of the prefabs array: 10 placeholders, 30 pieces, 30 explosions,
    /// 20 Plus, and 5 each of Plus5 and Plus10.
    /// </summary>
    static readonly int[] poolAmounts = { 10, 30, 30, 20, 5, 5 };

    public static void Build()
    {
        MakeCamera(true);

        GameController gc = Make("GameController", null).AddComponent<GameController>();
        gc.color_badSelection = new Color(1f, 0.3f, 0.3f, 0.8f);
        // Six board cells sit around a ring, clockwise from the top at (0,450). The four-cell
        // layout keeps the top and bottom cells and moves the side cells to y 150. The other
        // layouts are left empty.
        gc.positions_6 = new List<Vector3>
        {
            new Vector3(0, 450, 0), new Vector3(260, 300, 0), new Vector3(260, 0, 0),
            new Vector3(0, -150, 0), new Vector3(-260, 0, 0), new Vector3(-260, 300, 0)
        };
        gc.positions_4 = new List<Vector3> { new Vector3(0, 450, 0), new Vector3(260, 150, 0), new Vector3(0, -150, 0), new Vector3(-260, 150, 0) };
        gc.positions_2 = new List<Vector3>();
        gc.positions_3 = new List<Vector3>();
        gc.positions_5 = new List<Vector3>();
        gc.positions_7 = new List<Vector3>();
        gc.positions_8 = new List<Vector3>();
        gc.positions_9 = new List<Vector3>();
        gc.positions_10 = new List<Vector3>();
        gc.placeHolders = new List<PlaceHolder>();
        // There are either three piece slots 300 apart or four slots 260 apart, all on the row at
        // y -650 and centred on x 0.
        gc.positions3pieces = new List<Vector3> { new Vector3(-300, -650, 0), new Vector3(0, -650, 0), new Vector3(300, -650, 0) };
        gc.positions4pieces = new List<Vector3> { new Vector3(-390, -650, 0), new Vector3(-130, -650, 0), new Vector3(130, -650, 0), new Vector3(390, -650, 0) };
        gc.positionsPieces = new List<Vector3>();
        gc.piecesSprites = new List<Sprite>();
        gc.piecesByThemesList = new List<PiecesTheme>();
        for (int t = 0; t < themesCount; t++)
            gc.piecesByThemesList.Add(new PiecesTheme { name = "theme" + t, pieces = ThemeSprites(t), gradients = ThemeGradients() });
        gc.animTunichSliceTime = 0.2f;
        gc.gameOverTXT = "GameOver";
        gc.bestscoreTXT = "NewBestScore";
        BuildTunich(gc);

        // The prefabs are built once and reused on later builds of this scene. A destroyed Unity
        // object compares equal to null, so if the first entry has been destroyed, all six are
        // rebuilt.
        if (prefabs == null || prefabs[0] == null)
            prefabs = new[] { PlaceHolderPrefab(), PiecePrefab(), ExplosionPrefab(), PlusPrefab("Plus", "plus"), PlusPrefab("Plus5", "plus5"), PlusPrefab("Plus10", "plus10") };
        ObjectsPool pool = Make("ObjectsPool", null).AddComponent<ObjectsPool>();
        pool.pooledObjects = new List<GameObject>();
        pool.itemsToPool = new List<ObjectPooleItem>();
        for (int i = 0; i < prefabs.Length; i++)
            pool.itemsToPool.Add(new ObjectPooleItem { objectToPool = prefabs[i], amountToPoll = poolAmounts[i] });
        gc.objectpool = pool;

        Make("TouchHandler", null).AddComponent<TouchHandler>();
        TutorialTextsHandler tutorial = Make("TutorialTextsHandler", null).AddComponent<TutorialTextsHandler>();
        // This needs CanvasUI from the Load scene. It reads the Text on the tutorial panel's first
        // child.
        tutorial.tx = CanvasUI.instance.tutorialGO.transform.GetChild(0).GetComponent<Text>();
        tutorial.texts = new List<LocalizedString>();
        for (int i = 0; i < 6; i++)
            tutorial.texts.Add("Tutorial/" + i);

        GameObject canvas = Make("GameCanvas", null);
        canvas.AddComponent<Canvas>();
        BuildTools(gc, canvas.transform);
        // BuildSecondChance must run before BuildGameOver, because it creates gc.gameOverTXTs,
        // which BuildGameOver adds to.
        BuildSecondChance(gc, canvas.transform);
        BuildGameOver(gc, canvas.transform);
        BuildMessage(gc, canvas.transform);
    }

    static void BuildTunich(GameController gc)
    {
        gc.tunichGO = MakeSprite("Tunich", null, 0, -380, "tunich_base").gameObject;
        gc.tunichSlicesTransform = new List<Transform>();
        gc.tunichSlices_positionsStart = new List<Vector3>();
        for (int i = 0; i < 6; i++)
        {
            // Slice i sits 90 units from the centre at 90 − 60i degrees, clockwise from the top:
            // slice 0 at (0, 90), slice 1 near (77.9, 45). A rotation of −60i degrees turns each
            // slice to match its position.
            float angle = (90 - 60 * i) * Mathf.Deg2Rad;
            Transform slice = MakeSprite("TunichSlice" + i, gc.tunichGO.transform, 90 * Mathf.Cos(angle), 90 * Mathf.Sin(angle), "tunich_slice").transform;
            slice.localRotation = Quaternion.Euler(0, 0, -60 * i);
            gc.tunichSlicesTransform.Add(slice);
        }
        gc.tunichHand = MakeSprite("TunichHand", gc.tunichGO.transform, 60, -60, "hand", false).gameObject;
    }

    static void BuildTools(GameController gc, Transform canvas)
    {
        Button hammer = MakeButton("ButtonHammer", canvas, -380, -860, "hammer", null);
        hammer.onClick.AddListener(hammer.gameObject.AddComponent<ButtonHammer>().Clicked);
        // The price text is a child placed 70 units below its button, so it moves with the button.
        gc.price_hammer_TXT = Make("HammerPrice", hammer.transform, 0, -70).AddComponent<TextMeshPro>();

        Button refresh = MakeButton("ButtonRefresh", canvas, 380, -860, "refresh", null);
        refresh.onClick.AddListener(refresh.gameObject.AddComponent<ButtonReload>().Clicked);
        gc.price_refresh_TXT = Make("RefreshPrice", refresh.transform, 0, -70).AddComponent<TextMeshPro>();

        Button free = MakeButton("ButtonFreeDiamonds", canvas, 0, -860, "video_diamonds", null, "Game/FreeDiamonds");
        free.onClick.AddListener(free.gameObject.AddComponent<ButtonVideoInGame>().Clicked);
    }

    static void BuildSecondChance(GameController gc, Transform canvas)
    {
        // The screen is created inactive, as the game-over screen is.
        gc.SecondChancheGO = Make("SecondChance", canvas, 0, 0, false);
        Transform s = gc.SecondChancheGO.transform;
        SecondChance chance = gc.SecondChancheGO.AddComponent<SecondChance>();
        MakeImage("SecondChanceBackground", s, 0, 0, "panel_dark");
        MakeLabel("SecondChanceTitle", s, 0, 400, "SecondChance/Title");
        gc.gameOverTXTs = new List<Text> { MakeText("SecondChanceGameOverText", s, 0, 300, "") };
        chance.countTXT = MakeText("SecondChanceCount", s, 0, 200, "");
        MakeButton("ButtonSecondChanceVideo", s, 0, 0, "video", () => chance.ClickVideo(), "SecondChance/Video");
        Button newGame = MakeButton("ButtonSecondChanceNewGame", s, 0, -250, "link", () => gc.NewGame());
        Text link = MakeText("ButtonSecondChanceNewGameText", newGame.transform, 0, 0, "");
        // The new-game link's text comes from TextLocalizedNewGameSecondChance, using the key in
        // s, because MakeButton is given no key here.
        TextLocalizedNewGameSecondChance linkText = link.gameObject.AddComponent<TextLocalizedNewGameSecondChance>();
        linkText.tx = link;
        linkText.s = "SecondChance/NewGame";
    }

    static void BuildGameOver(GameController gc, Transform canvas)
    {
        gc.GameOverGO = Make("GameOver", canvas, 0, 0, false);
        Transform g = gc.GameOverGO.transform;
        MakeImage("GameOverBackground", g, 0, 0, "panel_dark");
        gc.gameOverTXTs.Add(MakeText("GameOverTitle", g, 0, 400, ""));
        MakeButton("ButtonGameOverNewGame", g, 0, 0, "button", () => gc.NewGame(), "GameOver/NewGame");
        MakeButton("ButtonGameOverHome", g, 0, -200, "button", () => gc.GOMainFromGameOver(), "GameOver/Home");
    }

    static void BuildMessage(GameController gc, Transform canvas)
    {
        GameObject messageGO = Make("MessageHandler", canvas);
        CanvasMessageHandler message = messageGO.AddComponent<CanvasMessageHandler>();
        GameObject background = MakeImage("MessageBackground", messageGO.transform, 0, 0, "panel_dark").gameObject;
        GameObject panel = MakeImage("MessagePanel", messageGO.transform, 0, 0, "message_panel").gameObject;
        GameObject diamonds = MakeImage("MessageDiamondsIcon", messageGO.transform, 0, 250, "diamonds_reward").gameObject;
        // The background, panel and diamonds icon are handed to CanvasMessageHandler as one list.
        message.objects = new List<GameObject> { background, panel, diamonds };
        message.message = MakeText("MessageText", panel.transform, 0, 80, "");
        MakeButton("ButtonCloseMessage", panel.transform, 0, -150, "button", () => message.HideMessage(), "Message/Close");
        message.textHammer = "MessageHammer";
        message.textNoMoves = "MessageNoMoves";
        message.textTryAgain = "MessageTryAgain";
        message.textNoDiamonds = "MessageNoDiamonds";
        message.textDiamondsRW = "Thanks for watching! Here are your free diamonds.";
    }

    static GameObject Prefab(string name, string tag)
    {
        // Each prefab starts inactive, carries its tag and is kept across scene loads. Surviving
        // scene loads is what lets the cache in prefabs outlive a reload of this scene.
        GameObject go = Make(name, null, 0, 0, false);
        go.tag = tag;
        Object.DontDestroyOnLoad(go);
        return go;
    }

    static GameObject PlaceHolderPrefab()
    {
        GameObject go = Prefab("PlaceHolder", "placeholder");
        go.AddComponent<SpriteRenderer>().sprite = Blank("hexagon");
        PlaceHolder ph = go.AddComponent<PlaceHolder>();
        ph.sr_selector = MakeSprite("Selector", go.transform, 0, 0, "hexagon_selector");
        ph.sr_selector.color = Color.clear;
        ph.positionsPiece = new List<Transform>();
        for (int i = 0; i < 6; i++)
        {
            // Six piece slots sit 12 units from the cell centre, at the same angles as the slices:
            // slot 0 straight up, then one every 60 degrees clockwise.
            float angle = (90 - 60 * i) * Mathf.Deg2Rad;
            ph.positionsPiece.Add(Make("Slot" + i, go.transform, 12 * Mathf.Cos(angle), 12 * Mathf.Sin(angle)).transform);
        }
        ph.pieceHiglight = MakeSprite("PieceHighlight", go.transform, 0, 0, "piece_highlight", false).gameObject;
        ph.hammerIcon = MakeSprite("HammerIcon", go.transform, 0, 0, "hammer_icon", false).gameObject;
        return go;
    }

    static GameObject PiecePrefab()
    {
        GameObject go = Prefab("Piece", "piece");
        Piece piece = go.AddComponent<Piece>();
        piece.sr = go.AddComponent<SpriteRenderer>();
        // The circle collider gives the piece a radius of 1 for 2D physics hits.
        go.AddComponent<CircleCollider2D>().radius = 1;
        piece.center = Make("Center", go.transform);
        piece.timeAnimAppear = 0.3f;
        return go;
    }

    static GameObject ExplosionPrefab()
    {
        GameObject go = Prefab("Explosion", "explosion");
        Explosion explosion = go.AddComponent<Explosion>();
        explosion.sr = go.AddComponent<SpriteRenderer>();
        explosion.sr.sprite = Blank("explosion");
        explosion.gradient = new Gradient();
        // This timeout gives the Explosion 0.5 seconds from enable to deactivation.
        explosion.timeOut = 0.5f;
        return go;
    }

    static GameObject PlusPrefab(string name, string tag)
    {
        GameObject go = Prefab(name, tag);
        Plus plus = go.AddComponent<Plus>();
        // The text sits on its own child object, which is created inactive.
        plus.tm = Make(name + "Text", go.transform, 0, 0, false).AddComponent<TextMesh>();
        plus.child = plus.tm.gameObject;
        plus.timeOut = 1f;
        return go;
    }
}
