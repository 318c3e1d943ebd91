// The main scene, built in code as the Unity scene would hold it: every object the scripts look up,
// their fields as the Inspector would set them, and each button wired to its handler.
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Holds only the objects that Game reaches directly; every other script finds what it needs
/// through the tags, components and fields set up in Build.
/// </summary>
public class Scene
{
    /// <summary>
    /// Build fills these in: menu is the Menu under the canvas, scoreBox the hidden HighScoreBox,
    /// nickname the InputField inside it, and store the hero store's snap component, which Game's
    /// type and drag commands check for being active before using.
    /// </summary>
    public GameObject menu, scoreBox;
    public InputField nickname;
    public HorizontalScrollSnap store;

    /// <summary>
    /// Creates and wires objects in dependency order, so each reference or handler already exists
    /// when it is assigned: clips and prefabs first, then the Managers components, then the UI, the
    /// hero and the store that point at them. game2 only changes the hero's controller and swipe
    /// script. Game calls Engine.Load after this returns.
    /// </summary>
    public static Scene Build(bool game2)
    {
        Scene scene = new Scene();
        // Each clip is made once and shared by every enemy, step, tween and store that plays it.
        AudioClip hit = new AudioClip { name = "hit" }, death = new AudioClip { name = "death" };
        AudioClip cash = new AudioClip { name = "cash" }, whoosh = new AudioClip { name = "whoosh" };

        // Prefabs
        GameObject deathEffect = Obj("DeathEffect", null, false);
        deathEffect.AddComponent<ParticleSystem>();
        deathEffect.AddComponent<Renderer>();
        deathEffect.AddComponent<SortLayer>().layerName = "Effects";
        deathEffect.AddComponent<AnimationController>();
        // Registered before the enemies and tutorial steps, which all hold this same object as
        // their deathEffect.
        Engine.Prefab(deathEffect);
        // The two enemy prefabs differ only in bonus; SpawnController picks bonusEnemy while its
        // bonus map flag is set.
        GameObject enemy = Enemy("Enemy", false, hit, death, deathEffect);
        GameObject bonusEnemy = Enemy("BonusEnemy", true, hit, death, deathEffect);
        // The bonus map is last.
        GameObject[] maps = Enumerable.Range(1, 10).Select(i => Engine.Prefab(Obj(i < 10 ? "Map" + i : "BonusMap", null, false, "Map"))).ToArray();
        // The row template that HighScore gets as scoreRow, a UI object with one RowText label.
        GameObject scoreRow = Obj("ScoreRow", null);
        Label("RowText", scoreRow, "");
        Engine.Prefab(scoreRow);

        // Every manager sits on one non-UI object tagged Managers; PlayerController finds it by
        // that tag to get LevelController and MyAnalytics.
        GameObject managers = Obj("Managers", null, false, "Managers");
        GameController gc = managers.AddComponent<GameController>();
        LevelController lc = managers.AddComponent<LevelController>();
        SpawnController sc = managers.AddComponent<SpawnController>();
        MapController mc = managers.AddComponent<MapController>();
        FreeGift fg = managers.AddComponent<FreeGift>();
        managers.AddComponent<MyAnalytics>();
        ScoreManager sm = managers.AddComponent<ScoreManager>();
        managers.AddComponent<HSController>();
        managers.AddComponent<GooglePlay>();
        Items items = managers.AddComponent<Items>();
        managers.AddComponent<CBAdManager>();
        // unlock types: 1 = score, 2 = coins, 3 = ad
        items.heroes = new[]
        {
            Hero(0, "Puncher", 0, 0), Hero(1, "Rookie", 2, 2), Hero(2, "Brawler", 1, 3), Hero(3, "Boxer", 2, 25),
            Hero(4, "Ninja", 2, 100), Hero(5, "Monk", 3, 0), Hero(6, "Titan", 1, 50), Hero(7, "Samurai", 3, 0),
        };
        sc.enemy = enemy;
        sc.bonusEnemy = bonusEnemy;
        mc.maps = maps;

        GameObject canvas = Obj("Canvas", null);
        GameObject scoreContainer = Obj("ScoreContainer", canvas, active: false);
        sm.score = Label("Score", scoreContainer, "0");
        sm.coin = Label("Coins", canvas, "0");
        // The meter starts at 5 of 10, so Game's Screen shows "LevelMeter: 5.0/10" before any kill
        // or damage.
        lc.level = Obj("LevelMeter", canvas).AddComponent<Slider>();
        lc.level.value = 5;
        lc.level.maxValue = 10;
        lc.dropAmount = 0.1f;
        // Hidden at first; its tween pauses before hiding again.
        Text levelText = Label("LevelText", canvas, "", false);
        Tweening levelTween = levelText.gameObject.AddComponent<Tweening>();
        levelTween.pauseBeforeHide = true;
        levelTween.transitionEffect = whoosh;
        lc.levelObj = levelText.gameObject;
        // Hidden until the hero gets a special; PlayerController hides it again in Reset and
        // SpecialAttack.
        Text fury = Label("FuryAlert", canvas, "FURY! Shake the phone!", false);
        Blinker blinker = fury.gameObject.AddComponent<Blinker>();
        blinker.color1 = Color.red;
        blinker.color2 = Color.white;
        blinker.speed = 0.5f;

        // Not a UI object; Game's Screen finds it by the Player tag to print its sprite's name.
        GameObject hero = Obj("Player", null, false, "Player");
        // Game2PlayerController is a PlayerController, so pc is wired the same way in both modes.
        PlayerController pc = game2 ? hero.AddComponent<Game2PlayerController>() : hero.AddComponent<PlayerController>();
        if (game2)
            hero.AddComponent<GenericSwipeScript>();
        else
            hero.AddComponent<SwipeScript>();
        hero.AddComponent<CheckShake>().pc = pc;
        hero.AddComponent<Shaker>();
        hero.AddComponent<Animator>();
        // PlayerController's Awake looks up the Animator, Rigidbody2D and SpriteRenderer on this
        // same object.
        hero.AddComponent<Rigidbody2D>();
        hero.AddComponent<SpriteRenderer>();
        pc.furyAlert = fury.gameObject;
        // One sprite per hero, named after it and in the order of items.heroes, so SetHero's index
        // picks the matching look: a saved hero of 0 shows "hero: Puncher".
        pc.heroLooks = items.heroes.Select(h => new Sprite { name = h.name }).ToArray();
        Collider2D zone = Obj("GGCheck", hero, false, "GGCheck").AddComponent<Collider2D>();
        zone.size = new Vector2(2, 2);
        zone.isTrigger = true;

        // PlayerController.Die finds this camera's CameraShake with FindObjectOfType.
        GameObject cam = Obj("Main Camera", null, false, "MainCamera");
        cam.transform.position = new Vector3(0, 0, -10);
        cam.AddComponent<CameraShake>();
        cam.AddComponent<CaptureFrame>();
        GameObject background = Obj("Background", null, false);
        background.AddComponent<Renderer>();
        background.AddComponent<BackgroundMove>().repeatingBG = true;

        // Starts hidden; Tutorial.Open shows it and hides the menu, and the last step brings the
        // menu back through tut.menu.
        GameObject tutorial = Obj("Tutorial", null, active: false);
        Tutorial tut = tutorial.AddComponent<Tutorial>();
        tut.hint = Label("TutorialHint", tutorial, "", false);
        // Each step's direction uses SpawnController's numbering, matching where the step stands:
        // 0 at (0, 5) is up, 1 at (5, 0) is right, 3 at (-5, 0) is left.
        tut.steps = new[]
        {
            Step(tutorial, 0, 0, new Vector3(0, 5, 0), "Swipe UP to punch the enemy!", hit, death, deathEffect),
            Step(tutorial, 1, 1, new Vector3(5, 0, 0), "Swipe RIGHT to punch!", hit, death, deathEffect),
            Step(tutorial, 2, 3, new Vector3(-5, 0, 0), "Swipe LEFT to punch!", hit, death, deathEffect),
        };

        GameObject menu = scene.menu = Obj("Menu", canvas);
        menu.AddComponent<Tweening>().transitionEffect = whoosh;
        tut.menu = menu;
        sm.highScoreText = Label("HighScore", menu, "0");
        sm.currentScoreText = Label("LastScore", menu, "0");
        // Game's click command finds a button by its object name, so "click Play" invokes gc.Play.
        Button("Play", menu, gc.Play);
        Button("Tutorial", menu, tut.Open);
        Button("Rate", menu, gc.ShowRate);
        Button("Sound", menu, gc.ToggleSound);
        Button("Replay", menu, gc.ShowCam);

        // Hidden under the menu; FreeGift gets the panel, its text and its button.
        GameObject freeGifts = Obj("FreeGiftPanel", menu, active: false);
        fg.freeText = Label("FreeText", freeGifts, "");
        fg.freeButton = Button("FreeGift", freeGifts, fg.Redeem);
        GameObject pointer = Obj("Pointer", freeGifts);
        pointer.AddComponent<Image>();
        pointer.AddComponent<ImageMover>();
        fg.freeGifts = freeGifts;
        GameObject earnCoins = Obj("EarnCoinsPanel", menu, active: false);
        Label("EarnCoinsText", earnCoins, "Watch a video for 75 coins");
        Button("EarnCoins", earnCoins, fg.EarnCoins);
        fg.earnCoins = earnCoins;
        GameObject coinAnimation = Obj("CoinAnimation", canvas, active: false);
        coinAnimation.AddComponent<Tweening>().pauseBeforeHide = true;
        fg.coinAniamtionText = Label("CoinAnimationText", coinAnimation, "");
        fg.coinAnimation = coinAnimation;

        // Both promo boxes start visible on the menu, each with a button that follows the promo
        // and one that closes it.
        gc.promoBox = Obj("PromoBox", menu);
        Label("PromoText", gc.promoBox, "Try our other game!");
        Button("Promo", gc.promoBox, gc.GoPromo);
        Button("PromoClose", gc.promoBox, gc.ClosePromo);
        gc.promoBox2 = Obj("PromoBox2", menu);
        Label("Promo2Text", gc.promoBox2, "Try our puzzle game!");
        Button("Promo2", gc.promoBox2, gc.GoPromo2);
        Button("Promo2Close", gc.promoBox2, gc.ClosePromo2);

        // The hero store sits on the menu: the reward callbacks look it up by its tag.
        GameObject storeObj = Obj("Store", menu, tag: "Store");
        storeObj.AddComponent<ScrollRect>();
        HorizontalScrollSnap hss = scene.store = storeObj.AddComponent<HorizontalScrollSnap>();
        // Pages holds one page per hero, so Screens is 8 here.
        hss.ScreensContainer = Obj("Pages", storeObj).transform;
        foreach (Items.Heroes h in items.heroes)
            Obj("Page" + h.id, hss.ScreensContainer.gameObject).AddComponent<Image>();
        hss.Screens = items.heroes.Length;
        // Game's drag N sets the pages' x to -N*600+100, so drag 2 leaves them at -1100, 100 off
        // page 2, and DragEnd has to snap them.
        hss.pageSize = 600;
        hss.cashSound = cash;
        hss.heroName = Label("HeroName", storeObj, "");
        hss.unlockText = Label("UnlockText", storeObj, "");
        // The store button's label is a child of the button, and the button calls hss.What.
        hss.buttonText = Label("StoreButtonText", Button("StoreButton", storeObj, hss.What).gameObject, "");

        GameObject ratePopup = gc.ratePopup = Obj("RatePopup", canvas, active: false);
        Label("RateText", ratePopup, "Enjoying the game? Rate it!");
        Button("RateYes", ratePopup, gc.Rate);
        Button("RateNo", ratePopup, gc.NoRate);

        // One hidden object serves as scene.scoreBox, gc.scorebox and sm.highscorebox; the Scores
        // and ScoresClose buttons show and hide it.
        GameObject box = scene.scoreBox = gc.scorebox = sm.highscorebox = Obj("HighScoreBox", canvas, active: false);
        Button("Scores", menu, () => box.SetActive(true));
        Text loading = Label("Loading", box, "Loading...");
        GameObject nick = Obj("Nickname", box);
        scene.nickname = nick.AddComponent<InputField>();
        // The same label is the field's textComponent and ScoreManager's nameinput.
        scene.nickname.textComponent = sm.nameinput = Label("NicknameText", nick, "");
        Button("Save", box, sm.SaveScoreUsername);
        Button("ScoresClose", box, () => box.SetActive(false));
        GameObject list = Obj("List", box);
        ((RectTransform)list.transform).sizeDelta = new Vector2(500, 600);
        // HighScore gets the nickname field, the row template and the loading text.
        HighScore hs = list.AddComponent<HighScore>();
        hs.nickname = scene.nickname;
        hs.scoreRow = scoreRow;
        hs.loading = loading;

        GameObject promoBanner = Obj("PromoBanner", canvas);
        PromoLoader promo = promoBanner.AddComponent<PromoLoader>();
        GameObject banner = Obj("Banner", promoBanner, active: false);
        GameObject bannerImage = Obj("BannerImage", banner);
        ((RectTransform)bannerImage.transform).sizeDelta = new Vector2(320, 50);
        // These are private fields, so Set writes them by reflection.
        Set(promo, "promourl", "http://www.promo.example/promo.txt");
        Set(promo, "img", bannerImage.AddComponent<Image>());
        Button("Download", banner, promo.GoDownload);
        Button("BannerClose", banner, promo.Close);

        // The game-over menu is the same object as the main menu.
        gc.gameoverMenu = menu;
        gc.scoreContainer = scoreContainer;
        gc.player = hero;
        return scene;
    }

    /// <summary>
    /// ui adds a RectTransform, so casting list and bannerImage to RectTransform depends on ui
    /// defaulting to true; non-UI objects get a plain Transform. SetParent keeps local values
    /// rather than world ones, and active is set last, after parenting.
    /// </summary>
    static GameObject Obj(string name, GameObject parent, bool ui = true, string tag = "Untagged", bool active = true)
    {
        GameObject g = ui ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
        g.tag = tag;
        if (parent != null)
            g.transform.SetParent(parent.transform, false);
        g.SetActive(active);
        return g;
    }

    static Text Label(string name, GameObject parent, string text, bool active = true)
    {
        Text t = Obj(name, parent, active: active).AddComponent<Text>();
        t.text = text;
        return t;
    }

    /// <summary>
    /// Game's click invokes onClick only while the button is interactable.
    /// </summary>
    static Button Button(string name, GameObject parent, UnityAction onClick)
    {
        Button b = Obj(name, parent).AddComponent<Button>();
        b.onClick.AddListener(onClick);
        return b;
    }

    static Items.Heroes Hero(int id, string name, int unlockType, int unlockRequirement) =>
        new Items.Heroes { id = id, name = name, unlockType = unlockType, unlockRequirement = unlockRequirement };

    /// <summary>
    /// Tagged Enemy so Game's Enemies lists it, with a Rigidbody2D whose zero velocity marks it as
    /// walking; value 2 is what PlayerController passes to LevelController.Killed.
    /// </summary>
    static GameObject Enemy(string name, bool bonus, AudioClip hit, AudioClip death, GameObject deathEffect)
    {
        GameObject g = Obj(name, null, false, "Enemy");
        EnemyController e = g.AddComponent<EnemyController>();
        e.value = 2;
        e.bonus = bonus;
        e.hitSound = new[] { hit };
        e.deathSound = death;
        e.deathEffect = deathEffect;
        g.AddComponent<Animator>();
        g.AddComponent<Rigidbody2D>();
        g.AddComponent<SpriteRenderer>();
        g.AddComponent<Collider2D>().isTrigger = true;
        return Engine.Prefab(g);
    }

    /// <summary>
    /// Unlike Enemy, a step is not registered as a prefab; it is a child of the tutorial, named
    /// Step1 to Step3, placed at its local position.
    /// </summary>
    static Tutorial.Step Step(GameObject tutorial, int index, int direction, Vector3 position, string hint, AudioClip hit, AudioClip death, GameObject deathEffect)
    {
        GameObject g = Obj("Step" + (index + 1), tutorial, false, "Enemy");
        g.transform.localPosition = position;
        EnemyTutorial e = g.AddComponent<EnemyTutorial>();
        e.index = index;
        e.hitSound = new[] { hit };
        e.deathSound = death;
        e.deathEffect = deathEffect;
        g.AddComponent<Animator>();
        g.AddComponent<Rigidbody2D>();
        return new Tutorial.Step { enemy = e, direction = direction, hint = hint };
    }

    // Unity's serializer sets private [SerializeField] fields from the scene.
    static void Set(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
}
