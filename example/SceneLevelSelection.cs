// The scene "level selection": the level map and its popups.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    static void LevelSelectionScene()
    {
        // Seen from z = -10 with orthographic size 5, the view shows 10 units vertically around
        // the origin.
        MainCamera(new Vector3(0, 0, -10), Vector3.zero, 5);

        // Nine level nodes, 3 units apart; the map scrolls from 0 (level 1 at the left) to -12.
        GameObject map = Obj("LevelSelection");
        LevelSelection ls = Add<LevelSelection>(map);
        ls.levelsObject = Obj("levels");
        for (int i = 0; i < 9; i++)
        {
            // Nodes stand at x = -6, -3, and so on up to 18, all at y = 1. levelNumber is 0-based.
            GameObject node = ClickButton("level" + i, ls.levelsObject.transform, -6 + i * 3, 1);
            SpriteObj("lock", node.transform);
            Add<TextMesh>(Obj("LNoTxt", node.transform));
            Add<LevelObject>(node).levelNumber = i;
        }
        // One entry per saved levelsUnlocked value, 0 to 9 (9: all nine levels done).
        ls.levelStandVals = new float[] { 0, 0, 0, -3, -6, -9, -12, -12, -12, -12 };
        ls.Icon = SpriteObj("Icon");
        // The slider moves the same levels object between the same limits, 0 and -12, that
        // levelStandVals uses.
        SliderControllerNew slider = Add<SliderControllerNew>(ls.levelsObject);
        slider.Slider = ls.levelsObject;
        slider.maxRight = 0;
        slider.maxLeft = -12;

        SettingsPage settings = Page<SettingsPage>("SettingsPage", null, "music", "sound", "help", "home", "settingsClose");
        settings.onTexture = Sprite("on");
        settings.offTexture = Sprite("off");
        // The music and sound toggle images are put on the first two buttons, in the order the
        // names are given.
        settings.musicBtnImage = Add<Image>(settings.btns[0]);
        settings.soundBtnImage = Add<Image>(settings.btns[1]);

        StorePage store = Page<StorePage>("StorePage", null, "pack0", "pack1", "pack2", "pack3", "pack4", "pack5", "storeClose");
        store.texts = new Text[6];
        // Six pack buttons get price labels that start as "Buy"; storeClose, the seventh button,
        // gets none.
        for (int i = 0; i < 6; i++) store.texts[i] = Label("price" + i, store.btns[i].transform, "Buy");

        Page<HelpPopup>("HelpPopup", null, "helpClose");

        CanonSelection cs = Page<CanonSelection>("CanonSelection", null, "canonPlay", "canonClose");
        cs.canons = new GameObject[3];
        for (int i = 0; i < 3; i++) cs.canons[i] = SpriteObj("canon" + i, cs.transform, 0, 1);
        cs.prevBtn = ClickButton("canonPrev", cs.transform, -3, 1);
        cs.nxtBtn = ClickButton("canonNext", cs.transform, 3, 1);
        // The amount, coin and share parts are children of the first button, canonPlay.
        cs.amntTxt = Label("amntTxt", cs.btns[0].transform);
        cs.coinImage = SpriteObj("coinImage", cs.btns[0].transform);
        cs.shareTxt = Label("shareTxt", cs.btns[0].transform, "Share to unlock").gameObject;
        cs.levelNoTxt = Label("levelNoTxt", cs.transform);

        Dim();
        // The coin status label has no parent, so it sits at the scene root.
        Add<CoinsStatus>(Label("CoinsStatus", null).gameObject);

        Sounds();
        GameObject rp = Obj("RPlayer");
        RPlayer r = Add<RPlayer>(rp);
        r.MUSICSOURCE = Source("rmusic", rp.transform);
        r.SOUNDSOURCE = Source("rsound", rp.transform);
        r.SOURCE3 = Source("rsource3", rp.transform);
        r.SOURCE4 = Source("rsource4", rp.transform);
        r.SOURCE5 = Source("rsource5", rp.transform);
        r.SOURCE6 = Source("rsource6", rp.transform);
        r.bg_music_clip = Clip("map music", 60);
        // Clips are named prefix plus index, so this gives rsound0 and rsound1.
        r.soundclips = Clips("rsound", 2);
        r.source3clips = Clips("rsource3-", 1);
        r.source4clips = Clips("rbutton", 2);
        r.source5clips = Clips("rsource5-", 1);
        // The slide sound clips take the default length of 1 second.
        r.source6clips = new[] { Clip("slide in"), Clip("slide out") };

        BackNav();
    }
}
