/*
 * Builds the main menu scene entirely in code: a camera, one MainMenuHandler object, and a canvas
 * holding the mode, play, backgrounds and store buttons, a bottom row of settings, like,
 * leaderboard and achievements buttons, a no-ads button and a message panel. Every element is
 * placed through the SceneMaker helpers, so x and y are offsets local to the canvas or to the
 * parent element. Most clicks either go to the single menu handler captured by the lambdas or look
 * up a singleton such as StoreHandler, CanvasUI or SocialManager when the button is pressed. Build
 * is reached through the "Main" entry of SceneList.scenes.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static SceneMaker;

/// <summary>
/// The menu: modes, play, backgrounds, store, settings, switches, like, no-ads, boards, and the hard-mode lock message.
/// </summary>
public static class MainScene
{
    public static void Build()
    {
        MakeCamera(true);
        // The click lambdas below capture menu, so the mode, play and backgrounds buttons all call
        // this one handler instance.
        MainMenuHandler menu = Make("MainMenuHandler", null).AddComponent<MainMenuHandler>();

        Transform c = Make("MainCanvas", null).transform;
        c.gameObject.AddComponent<Canvas>();
        ModeButton("ButtonMode0", c, -200, 300, 0, "Mode/Normal", () => menu.ClickMode(0));
        ModeButton("ButtonMode1", c, 200, 300, 1, "Mode/Hard", () => menu.ClickMode(1));
        MakeButton("ButtonPlay", c, 0, 50, "button_play", () => menu.ClickPlay(), "Main/Play");
        MakeButton("ButtonBackgrounds", c, 0, -150, "button", () => menu.ClickBackgrounds(), "Main/Backgrounds");
        // StoreHandler.instance is read only when the button is clicked, not while the scene is
        // built. The same holds for CanvasUI and SocialManager below.
        MakeButton("ButtonStore", c, 0, -320, "button", () => StoreHandler.instance.ShowStore(), "Main/Store");

        MakeButton("ButtonSettings", c, -400, -650, "settings", () => CanvasUI.instance.ShowSettings());
        // A null click makes MakeButton add no listener. The ButtonLike component is created
        // afterwards and its Click is wired by hand.
        Button like = MakeButton("ButtonLike", c, 80, -650, "like", null);
        ButtonLike buttonLike = like.gameObject.AddComponent<ButtonLike>();
        like.onClick.AddListener(buttonLike.Click);
        // The "+250" text is a child of the like button and is handed to ButtonLike as diamondsGO.
        buttonLike.diamondsGO = MakeText("LikeDiamonds", like.transform, 0, -80, "+250").gameObject;
        MakeButton("ButtonLeaderboard", c, 240, -650, "leaderboard", () => SocialManager.Instance.ShowLeaderBoard());
        MakeButton("ButtonAchievements", c, 400, -650, "achievements", () => SocialManager.Instance.ShowAchievement());
        Button noAds = MakeButton("ButtonNoAds", c, -440, 880, "no_ads", null);
        // No label term is passed, so the no-ads button has no child text. Its ButtonNoAds
        // component is added and hooked in one step.
        noAds.onClick.AddListener(noAds.gameObject.AddComponent<ButtonNoAds>().Clicked);

        BuildMessage(c);
    }

    /// <summary>
    /// Makes a labelled mode button and attaches a GameModeButtonStatus holding the mode number,
    /// the button's Image, its label Text and two colours each for the button and the text.
    /// </summary>
    static void ModeButton(string name, Transform parent, float x, float y, int mode, string term, UnityEngine.Events.UnityAction click)
    {
        Button bt = MakeButton(name, parent, x, y, "button_mode", click, term);
        GameModeButtonStatus status = bt.gameObject.AddComponent<GameModeButtonStatus>();
        status.gameMode = mode;
        status._image = bt.GetComponent<Image>();
        // Child 0 is the label that MakeButton created because a term was given. Without a term
        // there would be no child, and GetChild(0) would throw.
        status.tx = bt.transform.GetChild(0).GetComponent<Text>();
        status.colorsButton = new List<Color> { new Color(0.95f, 0.75f, 0.2f), new Color(0.3f, 0.3f, 0.35f) };
        status.colorsTexts = new List<Color> { Color.white, new Color(0.6f, 0.6f, 0.6f) };
    }

    /// <summary>
    /// Builds the message group: four images directly under messageGO, the title under the panel,
    /// and the message text and close button under the background.
    /// </summary>
    static void BuildMessage(Transform c)
    {
        GameObject messageGO = Make("MessageMain", c);
        CanvasMessageMain message = messageGO.AddComponent<CanvasMessageMain>();
        GameObject background = MakeImage("MessageMainBackground", messageGO.transform, 0, 0, "panel_dark").gameObject;
        GameObject panel = MakeImage("MessageMainPanel", messageGO.transform, 0, 0, "message_panel").gameObject;
        GameObject lockIcon = MakeImage("MessageMainLock", messageGO.transform, 0, 300, "lock").gameObject;
        GameObject soon = MakeImage("MessageMainSoon", messageGO.transform, 0, 300, "coming_soon").gameObject;
        // The four objects are handed to CanvasMessageMain in this order: background, panel, lock
        // icon, coming-soon image.
        message.objects = new List<GameObject> { background, panel, lockIcon, soon };
        message.title = MakeText("MessageMainTitle", panel.transform, 0, 180, "");
        message.message = MakeText("MessageMainText", background.transform, 0, 50, "");
        MakeButton("ButtonCloseMessageMain", background.transform, 0, -200, "button", () => message.HideMessage(), "Message/Close");
        // These fields receive localization term names, not display texts.
        message.textTitle = "MessageMain/Title";
        message.textmessage0 = "MessageMain/Message0";
        message.textmessage1 = "MessageMain/Message1";
        message.textSoon = "MessageMain/Soon";
    }
}
