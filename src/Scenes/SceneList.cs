/*
 * Keeps the table from scene name to the method that builds that scene in code, plus the
 * SceneMaker helpers those methods use. Make creates and positions a bare GameObject. MakeSprite,
 * MakeImage and MakeText each add one component to it, and MakeButton layers a Button and an
 * optional localized label on top of MakeImage. Sprites are only Sprite objects carrying a name,
 * built by Blank. ThemeSprites and ThemeGradients each give one entry per piece colour, in the
 * order of pieceColors and pieceTints.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The game's scenes by name, as SceneManager loads them.
/// </summary>
public static class SceneList
{
    /// <summary>
    /// Keys are matched exactly, including case, by the dictionary's default comparer. Each value
    /// builds a whole scene when called.
    /// </summary>
    public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>
    {
        { "Load", LoadScene.Build },
        { "Main", MainScene.Build },
        { "Game", GameScene.Build },
        { "BackGroundSelector", BackGroundSelectorScene.Build }
    };
}

/// <summary>
/// Makes the objects of the scenes: positions are local, in world units (one unit is one screen pixel).
/// </summary>
public static class SceneMaker
{
    /// <summary>
    /// pieceColors and pieceTints run in parallel: entry i of each is the same piece, seven in all.
    /// This keeps ThemeSprites and ThemeGradients aligned by index.
    /// </summary>
    public static readonly string[] pieceColors = { "red", "blue", "yellow", "green", "purple", "orange", "cyan" };
    static readonly Color[] pieceTints =
    {
        new Color(0.9f, 0.2f, 0.2f), new Color(0.2f, 0.4f, 0.9f), new Color(0.95f, 0.85f, 0.2f), new Color(0.3f, 0.8f, 0.3f),
        new Color(0.6f, 0.3f, 0.8f), new Color(0.95f, 0.55f, 0.15f), new Color(0.2f, 0.8f, 0.85f)
    };
    public const int themesCount = 3;

    /// <summary>
    /// Creates a Sprite that carries only the given name. Every sprite helper here uses it, so a
    /// sprite is identified by its name alone.
    /// </summary>
    public static Sprite Blank(string name)
    {
        return new Sprite { name = name };
    }

    /// <summary>
    /// For example, theme 2 gives sprites named theme2_red, theme2_blue and so on up to
    /// theme2_cyan, seven in total.
    /// </summary>
    public static List<Sprite> ThemeSprites(int theme)
    {
        List<Sprite> sprites = new List<Sprite>();
        foreach (string color in pieceColors)
            sprites.Add(Blank("theme" + theme + "_" + color));
        return sprites;
    }

    public static List<Gradient> ThemeGradients()
    {
        List<Gradient> gradients = new List<Gradient>();
        foreach (Color c in pieceTints)
        {
            Gradient g = new Gradient();
            // Each gradient runs from the full tint at alpha 1 to half its brightness at alpha 0.
            // For example, red (0.9, 0.2, 0.2) ends at (0.45, 0.1, 0.1), fully transparent.
            g.SetKeys(new[] { new GradientColorKey(c, 0f), new GradientColorKey(new Color(c.r * 0.5f, c.g * 0.5f, c.b * 0.5f), 1f) },
                new[] { new GradientAlphaKey(1f, 0f), new GradientAlphaKey(0f, 1f) });
            gradients.Add(g);
        }
        return gradients;
    }

    /// <summary>
    /// SetParent is called with worldPositionStays false, so x and y are local to the parent. With
    /// a null parent the object sits at the scene root and the position is effectively world space.
    /// z is always 0.
    /// </summary>
    public static GameObject Make(string name, Transform parent, float x = 0, float y = 0, bool active = true)
    {
        GameObject go = new GameObject(name);
        if (parent != null)
            go.transform.SetParent(parent, false);
        go.transform.localPosition = new Vector3(x, y, 0);
        if (!active)
            go.SetActive(false);
        return go;
    }

    public static SpriteRenderer MakeSprite(string name, Transform parent, float x, float y, string sprite, bool active = true)
    {
        // The active flag passes through to Make, so an inactive sprite is created already
        // disabled.
        SpriteRenderer sr = Make(name, parent, x, y, active).AddComponent<SpriteRenderer>();
        sr.sprite = Blank(sprite);
        return sr;
    }

    public static Image MakeImage(string name, Transform parent, float x, float y, string sprite, bool active = true)
    {
        Image im = Make(name, parent, x, y, active).AddComponent<Image>();
        im.sprite = Blank(sprite);
        return im;
    }

    public static Text MakeText(string name, Transform parent, float x, float y, string text)
    {
        Text tx = Make(name, parent, x, y).AddComponent<Text>();
        tx.text = text;
        return tx;
    }

    /// <summary>
    /// The Text starts empty; only the term is stored, on OBMENOLocalizedTXT.
    /// </summary>
    public static Text MakeLabel(string name, Transform parent, float x, float y, string term)
    {
        GameObject go = Make(name, parent, x, y);
        Text tx = go.AddComponent<Text>();
        go.AddComponent<OBMENOLocalizedTXT>().localized = term;
        return tx;
    }

    /// <summary>
    /// The listener is added only when click is not null, which lets callers wire a component
    /// created afterwards. When a term is given, a label named name + "Text" is placed at the
    /// button's centre as its first child.
    /// </summary>
    public static Button MakeButton(string name, Transform parent, float x, float y, string sprite, UnityAction click, string term = null, bool active = true)
    {
        GameObject go = MakeImage(name, parent, x, y, sprite, active).gameObject;
        Button bt = go.AddComponent<Button>();
        if (click != null)
            bt.onClick.AddListener(click);
        if (term != null)
            MakeLabel(name + "Text", go.transform, 0, 0, term);
        return bt;
    }

    /// <summary>
    /// The camera sits at z = -10, looking toward content at z = 0. An orthographicSize of 960 is
    /// half the view height, so the view is 1920 units tall. The MainCamera tag lets Camera.main
    /// find it.
    /// </summary>
    public static Camera MakeCamera(bool adapted)
    {
        GameObject go = Make("MainCamera", null);
        go.transform.position = new Vector3(0, 0, -10);
        go.tag = "MainCamera";
        Camera cam = go.AddComponent<Camera>();
        cam.orthographicSize = 960;
        cam.backgroundColor = Color.black;
        if (adapted)
        {
            CameraAdapter adapter = go.AddComponent<CameraAdapter>();
            // All three device sizes are set to the same 960 as orthographicSize.
            adapter.sizeIphoneX = adapter.sizeIpad = adapter.size916 = 960;
            go.AddComponent<CameraColorHandler>();
        }
        return cam;
    }
}
