/*
 * Builds the three scenes in code, with build indexes 0 Intro, 1 Loading and 2 playing; Register
 * must run before Engine.Load. Each builder creates GameObjects with their components and sets the
 * public fields the scripts read. Engine.Load holds back Awake until a builder returns, so every
 * field set here is in place before any Awake runs. The playing scene adds the persistent
 * services, a Canvas of pages, a hidden Prefabs root of templates used by the hall page, and a
 * Global object with its popups.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

// Builds each scene's objects with their fields set, as the scene files would, in build order.
public static class Scenes
{
    public static void Register()
    {
        Engine.AddScene(0, "Intro", () => new GameObject("Opening", typeof(Intro_party)));
        Engine.AddScene(1, "Loading", () => { MainCamera(); new GameObject("TurnONPlaying", typeof(TurnONPlaying)); });
        Engine.AddScene(2, "playing", PlayingScene);
    }

    static GameObject MainCamera()
    {
        // Tagged MainCamera, and it carries the Service stub, whose fields supply the ad-service
        // answers.
        GameObject camera = new GameObject("Main Camera", typeof(Camera), typeof(Service));
        camera.tag = "MainCamera";
        return camera;
    }

    // A UI object: its transform is a RectTransform.
    static GameObject Make(string name, GameObject parent, params Type[] components)
    {
        // RectTransform goes first, so Make("X", p, typeof(Text)) asks for { RectTransform, Text
        // }.
        Type[] types = new Type[components.Length + 1];
        types[0] = typeof(RectTransform);
        components.CopyTo(types, 1);
        GameObject g = new GameObject(name, types);
        // A null parent leaves the object at the root, where Engine.Load wakes it.
        if (parent != null) g.transform.parent = parent.transform;
        return g;
    }

    static GameObject Hidden(GameObject g)
    {
        g.SetActive(false);
        return g;
    }

    static List<AudioClip> Clips(string kind)
    {
        List<AudioClip> clips = new List<AudioClip>();
        // Makes five clips, named "system 0" to "system 4" for the system kind. Sound numbers 0 to
        // 4 are valid, and 5 throws.
        for (int i = 0; i < 5; i++) clips.Add(new AudioClip { name = kind + " " + i });
        return clips;
    }

    public static void PlayingScene()
    {
        MainCamera();
        new GameObject("AdsControl", typeof(AdsControl_party));
        new GameObject("GameInformation", typeof(GameInformation));
        EffectSound sound = new GameObject("EffectSound", typeof(AudioSource), typeof(EffectSound)).GetComponent<EffectSound>();
        sound.SystemClips = Clips("system");
        sound.GameClips = Clips("game");
        Font nanum = new Font("NanumGothic");

        GameObject canvas = Make("Canvas", null);
        Make("Intro", canvas, typeof(CanvasGroup), typeof(Intro));
        // moreGame sits hidden under MoreBtn; Global.Ad3 below points at it.
        GameObject moreGame = Hidden(Make("moreGame", Make("MoreBtn", canvas)));
        Make("GameRoom", canvas);
        GameObject themePage = Hidden(Make("ThemePage", canvas, typeof(CanvasGroup)));

        // Prefabs stay where the scene can't see them.
        GameObject prefabs = Hidden(Make("Prefabs", null));
        GameObject card = Make("Card", prefabs);
        // The card template is 600 by 800 units.
        card.GetComponent<RectTransform>().sizeDelta = new Vector2(600, 800);
        foreach (string text in new[] { "Idx", "TextTitle", "TextSubTitle" }) Make(text, card, typeof(Text));
        GameObject moveBox = Make("MoveBox", card);
        for (int i = 1; i <= 3; i++) Make("Situ" + i, moveBox, typeof(Text));
        Hidden(Make("Bright", card));
        Hidden(Make("Fixed", card));
        GameObject starBox = Hidden(Make("StarBox", card));
        for (int i = 0; i < 3; i++) Hidden(Make("Star", starBox));
        Make("BtnStart", card, typeof(Image), typeof(EventTrigger));
        Make("SlideBox", Make("PictureFrame", card, typeof(EventTrigger)));
        GameObject tile = Make("Tile", prefabs, typeof(Image));

        // PlayRoom is a hidden template under Prefabs, with alpha 0. Engine.Clone copies it whole,
        // so in a copy UI_BG, the texts and PuzzleBox point at the copy's own children.
        // PuzzleSlide lies outside it, so it keeps the shared Tile template.
        GameObject room = Hidden(Make("PlayRoom", prefabs, typeof(CanvasGroup), typeof(Playing)));
        room.GetComponent<CanvasGroup>().alpha = 0f;
        Playing playing = room.GetComponent<Playing>();
        playing.UI_BG = Make("BG", room, typeof(Image)).GetComponent<Image>();
        playing.UI_HallInformation = Make("HallInformation", room, typeof(Text)).GetComponent<Text>();
        playing.UI_PaintingTitle = Make("PaintingTitle", room, typeof(Text)).GetComponent<Text>();
        playing.PuzzleBox = Make("PuzzleBox", room).transform;
        playing.PuzzleSlide = tile;

        GameObject hall = Make("HallPage", canvas, typeof(CanvasGroup), typeof(GameList));
        GameList list = hall.GetComponent<GameList>();
        list.ThemeNumber = 0;
        list.ThemeHallNumber = 0;
        list.ThemeHallName = "A";
        list.ThemeStartNumber = 0;
        // A list total of 3 matches the three puzzles per theme in GameInformation's tables.
        list.ThemeListTotal = 3;
        list.UI_BG = Make("BG", hall, typeof(Image)).GetComponent<Image>();
        list.UI_HallName = Make("HallName", hall, typeof(Text)).GetComponent<Text>();
        list.UI_RetryImg = new Sprite { name = "Retry" };
        list.PrevPage = themePage;
        list.Slider_scrollrect = Make("Slider", hall, typeof(ScrollRect)).GetComponent<ScrollRect>();
        // Content is a child of Slider and the same RectTransform as Slider_Content; Program.Drag
        // moves it.
        list.Slider_scrollrect.content = Make("Content", list.Slider_scrollrect.gameObject).GetComponent<RectTransform>();
        list.Slider_Content = list.Slider_scrollrect.content;
        list.Slider_PreFabs = card;
        list.PrevButton = Make("PrevButton", hall);
        list.NextButton = Make("NextButton", hall);
        list.NanumFont = nanum;
        list.PuzzleSlide = tile;
        list.Playing_PreFabs = room;

        // Global is the last root made, so Engine.Load wakes it after the other active roots,
        // which it wakes in the order they were made.
        GameObject global = Make("Global", null, typeof(Global));
        Global g = global.GetComponent<Global>();
        g.Ad2 = Make("Ad2", global);
        g.Ad3 = moreGame;
        g.NanumFont = nanum;
        g.UI_Pop_Setting = Hidden(Make("Setting", global));
        // The setting popup starts with a fully transparent background and its Inbox at zero
        // scale.
        Make("BG", g.UI_Pop_Setting, typeof(Image)).GetComponent<Image>().color = new Color(0f, 0f, 0f, 0f);
        Make("Inbox", g.UI_Pop_Setting).transform.localScale = Vector3.zero;
        g.UI_Pop_GetKey = Hidden(Make("GetKey", global, typeof(CanvasGroup)));
        g.UI_Pop_AppEnd = Hidden(Make("AppEnd", global, typeof(CanvasGroup)));
        // GetKey and AppEnd both start inactive and at alpha 0.
        g.UI_Pop_GetKey.GetComponent<CanvasGroup>().alpha = 0f;
        g.UI_Pop_AppEnd.GetComponent<CanvasGroup>().alpha = 0f;
    }
}
