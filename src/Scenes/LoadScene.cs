/*
 * Builds the Load scene in code, setting up the objects that the later scenes rely on. These are
 * the CanvasUI with its HUD, pause, settings, tutorial, unlock, background selector and store; the
 * sound list; and the managers for ads, social, analytics and purchases. Each Build helper fills
 * fields of CanvasUI or of its components and wires buttons through lambdas. GeoCountry gets its
 * url from GeoServer.Start, and LoadStart waits on it before loading Main. The Game scene reaches
 * back into this canvas, so names and child order here are part of what it depends on.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using CompleteProject;
using static SceneMaker;

/// <summary>
/// The first scene: the persistent objects (each kept by its own Awake) and the start.
/// </summary>
public static class LoadScene
{
    /// <summary>
    /// There are twelve clip names, and the three starting with "music" are built looping.
    /// </summary>
    static readonly string[] soundNames =
    {
        "music_main", "music_game", "music_gameover", "piece_back", "piece_placed", "hexagon_multicolor",
        "hexagon_unicolor", "tunich_slice", "tunich_complete", "tunich_click", "diamonds_added", "diamonds_removed"
    };

    public static void Build()
    {
        MakeCamera(false);

        GameObject canvas = Make("CanvasUI", null);
        canvas.AddComponent<Canvas>();
        canvas.AddComponent<CanvasScaler>();
        canvas.AddComponent<CanvasIphoneXAdapter>();
        // Later scenes reach this canvas through CanvasUI.instance, and GameScene reads the
        // tutorial panel from it.
        CanvasUI ui = canvas.AddComponent<CanvasUI>();
        // There are six background colours. BuildBackGroundUI makes one tile per entry, so this
        // list sets the tile count.
        ui.colorsBG = new List<Color>
        {
            new Color(0.13f, 0.15f, 0.2f), new Color(0.1f, 0.25f, 0.35f), new Color(0.3f, 0.12f, 0.25f),
            new Color(0.12f, 0.28f, 0.18f), new Color(0.35f, 0.22f, 0.1f), new Color(0.2f, 0.2f, 0.2f)
        };
        ui.colorOff = new Color(0.5f, 0.5f, 0.5f);
        ui.spiecesSprites = new List<ThemePiecesSprites>();
        // This builds one sprite set per theme, using the same themesCount and ThemeSprites(t) as
        // GameScene, so a tile index and a theme index refer to the same theme.
        for (int t = 0; t < themesCount; t++)
            ui.spiecesSprites.Add(new ThemePiecesSprites { name = "theme" + t, sprites = ThemeSprites(t) });
        ui.tutorialBoard = new List<string> { "01234", "01235", "01245", "01345", "02345", "12345" };
        // In both the sound and music arrays, index 0 is the on icon and index 1 the off icon.
        ui.fxIcons = new[] { Blank("sound_on"), Blank("sound_off") };
        ui.musicIcons = new[] { Blank("music_on"), Blank("music_off") };

        // BuildBackGroundUI must come after colorsBG and spiecesSprites are filled, because its
        // loops count them.
        BuildHUD(ui);
        BuildPause(ui);
        BuildSettings(ui);
        BuildTutorial(ui);
        BuildUnlock(ui);
        BuildBackGroundUI(ui);
        BuildStore(canvas.transform);

        // Each sound gets a new AudioClip with only its name set, at volume 1 and pitch 1, looping
        // only when it is music.
        Make("SoundsManager", null).AddComponent<SoundsManager>().sounds = soundNames.Select(n => new Sound
        {
            name = n, clip = new AudioClip { name = n }, volume = 1f, pitch = 1f, loop = n.StartsWith("music")
        }).ToArray();
        Make("OBMENOAdsManager", null).AddComponent<OBMENOAdsManager>();
        Make("SocialManager", null).AddComponent<SocialManager>();
        Make("FirebaseInit", null).AddComponent<FirebaseInit>();
        Make("Purchaser", null).AddComponent<OBMENO_Purchaser>();

        // LoadStart polls this GeoCountry every frame. It loads Main once there is a country code
        // or once its five-second default timeout has passed.
        GeoCountry geo = Make("GeoCountry", null).AddComponent<GeoCountry>();
        geo.url = GeoServer.Start();
        Make("LoadStart", null).AddComponent<LoadStart>().geoCountry = geo;
    }

    static void BuildHUD(CanvasUI ui)
    {
        Transform c = ui.transform;
        // Score, best score and the pause button share one container, created inactive, so they
        // appear and disappear together.
        ui.ScoreContainer = Make("ScoreContainer", c, 0, 0, false);
        Transform s = ui.ScoreContainer.transform;
        ui.scoreTXt = MakeText("ScoreText", s, 0, 840, "0");
        MakeLabel("BestScoreLabel", s, -70, 760, "HUD/Best");
        ui.bestScoreTXT = MakeText("BestScoreText", s, 70, 760, "0");
        // In the HUD, which CanvasUI hides during the tutorial: a pause there would restart it mid-way.
        MakeButton("ButtonPause", s, -470, 880, "pause", () => ui.ShowPause());

        ui.multiplier = Make("Multiplier", c, 0, 660, false);
        MultiplierUI badge = ui.multiplier.AddComponent<MultiplierUI>();
        badge.im = ui.multiplier.AddComponent<Image>();
        badge.im.sprite = Blank("multiplier_badge");
        badge._t = MakeText("MultiplierText", ui.multiplier.transform, 0, 0, "x1");

        ui.diamondsGO = Make("Diamonds", c, 360, 880, false);
        Transform d = ui.diamondsGO.transform;
        MakeImage("DiamondIcon", d, -60, 0, "diamond");
        ui.totalDiamondsTXT = MakeText("DiamondsText", d, 40, 0, "0");
        // The lambda looks up StoreHandler.instance at click time, so the store built later in
        // Build is already there.
        MakeButton("ButtonDiamondsStore", d, 130, 0, "plus", () => StoreHandler.instance.ShowStore());
    }

    static void BuildPause(CanvasUI ui)
    {
        ui.pauseGO = Make("PauseMenu", ui.transform, 0, 0, false);
        Transform p = ui.pauseGO.transform;
        MakeImage("PauseBackground", p, 0, 0, "panel_dark");
        MakeLabel("PauseTitle", p, 0, 450, "Pause/Title");
        MakeButton("ButtonContinue", p, 0, 250, "button", () => ui.Click_continue(), "Pause/Continue");
        MakeButton("ButtonNewGame", p, 0, 80, "button", () => ui.Click_new(), "Pause/NewGame");
        MakeButton("ButtonHome", p, 0, -90, "button", () => ui.Click_home(), "Pause/Home");
        // Pause and settings each have their own sound and music buttons, and all of them call the
        // same CanvasUI handlers. The Image references are kept in separate fields for each
        // screen.
        ui.ic_sounds = MakeButton("ButtonPauseSound", p, -120, -300, "sound_on", () => ui.Click_sound()).GetComponent<Image>();
        ui.ic_music = MakeButton("ButtonPauseMusic", p, 120, -300, "music_on", () => ui.Click_music()).GetComponent<Image>();
    }

    static void BuildSettings(CanvasUI ui)
    {
        ui.settingsGO = Make("Settings", ui.transform, 0, 0, false);
        Transform s = ui.settingsGO.transform;
        MakeImage("SettingsBackground", s, 0, 0, "panel_dark");
        MakeLabel("SettingsTitle", s, 0, 400, "Settings/Title");
        ui.ic_settings_sounds = MakeButton("ButtonSettingsSound", s, -120, 150, "sound_on", () => ui.Click_sound()).GetComponent<Image>();
        ui.ic_settings_music = MakeButton("ButtonSettingsMusic", s, 120, 150, "music_on", () => ui.Click_music()).GetComponent<Image>();
        MakeButton("ButtonCloseSettings", s, 0, -150, "button", () => ui.CloseSettings(), "Settings/Close");
    }

    static void BuildTutorial(CanvasUI ui)
    {
        ui.tutorialGO = MakeImage("Tutorial", ui.transform, 0, 720, "tutorial_panel", false).gameObject;
        Transform t = ui.tutorialGO.transform;
        // This text must stay the tutorial panel's first child, because GameScene finds it with
        // GetChild(0).
        MakeText("TutorialText", t, 0, 0, "");
        ui.buttonTutorial = MakeButton("ButtonTutorial", t, 0, -150, "button", () => ui.ClickButton(), "Tutorial/Button", false).gameObject;
    }

    static void BuildUnlock(CanvasUI ui)
    {
        ui.dialogUNLOCK = Make("UnlockDialog", ui.transform, 0, 0, false);
        Transform u = ui.dialogUNLOCK.transform;
        MakeImage("UnlockBackground", u, 0, 0, "panel_dark");
        MakeLabel("UnlockTitle", u, 0, 300, "Unlock/Title");
        MakeLabel("UnlockMessage", u, 0, 150, "Unlock/Message");
        // The argument, true or false, tells CanvasUI which of the two buttons closed the dialog.
        MakeButton("ButtonUnlockPlayHard", u, 0, -50, "button", () => ui.CloseUnlockDialog(true), "Unlock/PlayHard");
        MakeButton("ButtonUnlockClose", u, 0, -250, "button", () => ui.CloseUnlockDialog(false), "Unlock/Close");
    }

    static void BuildBackGroundUI(CanvasUI ui)
    {
        ui.backGroundUIGO = Make("BackGroundUI", ui.transform, 0, 0, false);
        Transform b = ui.backGroundUIGO.transform;
        MakeButton("ButtonBack", b, -440, 880, "back", () => ui.ClickBack());
        Button screen0 = MakeButton("ButtonScreenColors", b, -200, 700, "tab", () => ui.ClickScreen(0), "BG/Colors");
        Button screen1 = MakeButton("ButtonScreenPieces", b, 200, 700, "tab", () => ui.ClickScreen(1), "BG/Pieces");
        // This keeps the Text on each tab's first child, in the same order as the indexes passed
        // to ClickScreen.
        ui.textsBGandPiecesScreen = new List<Text> { screen0.transform.GetChild(0).GetComponent<Text>(), screen1.transform.GetChild(0).GetComponent<Text>() };

        for (int i = 0; i < ui.colorsBG.Count; i++)
        {
            string name = "ButtonColor" + i;
            // Tiles fill a grid three wide. Tile 4 is at column 4 % 3 = 1 and row 4 / 3 = 1, which
            // gives x = 0 and y = 200.
            Button bt = MakeButton(name, b, -300 + 300 * (i % 3), 450 - 250 * (i / 3), "color_tile", null);
            ButtonColor color = bt.gameObject.AddComponent<ButtonColor>();
            bt.onClick.AddListener(color.Clicked);
            color.index = i;
            color.im = bt.GetComponent<Image>();
            color.colorLocked = new Color(0.4f, 0.4f, 0.4f);
            color.locked = MakeImage(name + "Locked", bt.transform, 0, 0, "lock").gameObject;
            // The price label is a child of the lock image, so it shares the lock's visibility.
            MakeText(name + "Price", color.locked.transform, 0, -60, "5000");
            color.selected = MakeImage(name + "Selected", bt.transform, 0, 0, "selected").gameObject;
            color.hand = MakeImage(name + "Hand", bt.transform, 60, -60, "hand").gameObject;
        }

        for (int i = 0; i < ui.spiecesSprites.Count; i++)
        {
            string name = "ButtonPieces" + i;
            // Piece tiles form one row 300 apart, so tile 0 sits at x -300 and tile 2 at x 300.
            Button bt = MakeButton(name, b, -300 + 300 * i, -150, "pieces_tile", null);
            ButtonPieces pieces = bt.gameObject.AddComponent<ButtonPieces>();
            bt.onClick.AddListener(pieces.Clicked);
            pieces.index = i;
            pieces.onGO = Make(name + "On", bt.transform);
            pieces.offGO = Make(name + "Off", bt.transform);
            pieces.selection = MakeImage(name + "Selected", bt.transform, 0, 0, "selected").gameObject;
            pieces.srON = new List<Image>();
            pieces.srOFF = new List<Image>();
            // Three piece images go in each of the on and off groups, at x -60, 0 and 60.
            for (int j = 0; j < 3; j++)
            {
                pieces.srON.Add(MakeImage(name + "On" + j, pieces.onGO.transform, -60 + 60 * j, 0, "piece"));
                pieces.srOFF.Add(MakeImage(name + "Off" + j, pieces.offGO.transform, -60 + 60 * j, 0, "piece"));
            }
            // The lock and the 2500 price belong to the off group only.
            MakeImage(name + "Lock", pieces.offGO.transform, 0, 0, "lock");
            MakeText(name + "Price", pieces.offGO.transform, 0, -60, "2500");
        }

        MakeButton("ButtonBGVideo", b, 0, -500, "video_diamonds", () => ui.ClickRW(), "BG/Video");

        GameObject messageGO = Make("MessageBG", b);
        CanvasMessagesBGColors message = messageGO.AddComponent<CanvasMessagesBGColors>();
        GameObject background = MakeImage("MessageBGBackground", messageGO.transform, 0, 0, "panel_dark").gameObject;
        GameObject panel = MakeImage("MessageBGPanel", messageGO.transform, 0, 0, "message_panel").gameObject;
        message.objects = new List<GameObject> { background, panel };
        message.message = MakeText("MessageBGText", panel.transform, 0, 80, "");
        MakeButton("ButtonCloseMessageBG", panel.transform, 0, -150, "button", () => message.HideMessage(), "Message/Close");
        message.textmessageNOAdAvailable = "MessageBG/NoVideo";
        message.textNoDiamonds = "MessageBG/NoDiamonds";
    }

    static void BuildStore(Transform canvas)
    {
        GameObject storeGO = Make("Store", canvas);
        StoreHandler store = storeGO.AddComponent<StoreHandler>();
        store.dialog = MakeImage("StoreDialog", storeGO.transform, 0, 0, "panel_dark", false).gameObject;
        store.panel = MakeImage("StorePanel", store.dialog.transform, 0, 0, "store_panel", false).gameObject;
        Transform p = store.panel.transform;
        MakeLabel("StoreTitle", p, 0, 700, "Store/Title");
        MakeImage("StoreDiamondIcon", p, -60, 580, "diamond");
        store.totalDiamondsTXT = MakeText("StoreDiamondsText", p, 40, 580, "0");

        // These are the same four amounts as the purchaser's packs, and each button passes its
        // amount as text.
        int[] packs = { 1500, 5000, 10000, 30000 };
        for (int i = 0; i < packs.Length; i++)
        {
            // amount is declared inside the loop, so each lambda captures its own value. Capturing
            // i instead would give every button the value left after the loop.
            string amount = packs[i].ToString();
            Button bt = MakeButton("ButtonBuy" + amount, p, 0, 400 - 170 * i, "store_item", () => store.Click_BUY_DIAMONDS(amount));
            MakeText("ButtonBuy" + amount + "Amount", bt.transform, -150, 0, amount);
            PriceSetter price = MakeText("ButtonBuy" + amount + "Price", bt.transform, 150, 0, "").gameObject.AddComponent<PriceSetter>();
            price._t = price.GetComponent<Text>();
            // The pack's diamond count goes to PriceSetter, while the no-ads price below gets -1
            // instead.
            price.value = packs[i];
        }

        store.noAdsITEM = Make("StoreNoAds", p, 0, -280);
        Button noAds = MakeButton("ButtonStoreNoAds", store.noAdsITEM.transform, 0, 0, "store_item", () => store.Click_NOADS(), "Store/NoAds");
        PriceSetter noAdsPrice = MakeText("ButtonStoreNoAdsPrice", noAds.transform, 150, 0, "").gameObject.AddComponent<PriceSetter>();
        noAdsPrice._t = noAdsPrice.GetComponent<Text>();
        noAdsPrice.value = -1;

        store.BTrestore = MakeButton("ButtonRestore", p, 0, -430, "button", () => store.Click_RESTORE_PURCHASE(), "Store/Restore");
        // The restore button is kept both as a Button and as its GameObject, next to a separate
        // icon.
        store.GOrestore = store.BTrestore.gameObject;
        store.ICrestore = MakeImage("RestoreIcon", p, -200, -430, "restore").gameObject;

        MakeButton("ButtonStoreVideo", p, 0, -580, "video_diamonds", () => store.Click_RWVideo(), "Store/Video");
        // The try-later label is kept as a GameObject for StoreHandler.
        store.tryLater = MakeLabel("StoreTryLater", p, 0, -660, "Store/TryLater").gameObject;
        MakeButton("ButtonCloseStore", p, 0, -800, "button", () => store.HideStore(), "Store/Close");
    }
}
