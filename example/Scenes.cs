/*
 * Builds each scene's objects in code. Register binds scene numbers 0, 1 and 2 to Menu, Game and
 * Tutorial. Each of the three builders first calls Persistent, so the singletons are there in
 * every scene. The helpers create objects, attach components with their fields set through
 * callbacks, and wire buttons to static instances that are looked up at click time. Animators are
 * tables from state name to clip, and each clip's timed events call methods on components. Objects
 * passed to Engine.Prefab become the templates that skills, effects and the spawner reference.
 */
using System;
using System.Linq;
using System.Reflection;
using GoogleMobileAds;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The engine's part: the three scenes (0 menu, 1 game, 2 tutorial) built from the game's classes
/// with blank art, their prefabs and their clip data.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// These ids are indexed by UnityIAP.BuyItem. RemoveAds buys index 0 and the other shop buttons
    /// buy 1 to 6 in this order, so reordering the array changes what each button sells.
    /// </summary>
    static readonly string[] productIds = { "remove_ads", "coins_2000", "coins_5000", "coins_10000", "coins_20000", "unlock_all", "double_coin" };

    public static void Register()
    {
        // These numbers are the values Program reads from Application.loadedLevel: 0 menu, 1 game,
        // 2 tutorial.
        Engine.RegisterScene(0, Menu);
        Engine.RegisterScene(1, Game);
        Engine.RegisterScene(2, Tutorial);
    }

    // ---- helpers ----

    static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, bool active = true, string tag = "Untagged")
    {
        // The parent is set before localPosition, so (x, y, 0) is relative to the parent. With no
        // parent, it is the world position.
        GameObject go = new GameObject(name);
        go.transform.parent = parent;
        go.transform.localPosition = new Vector3(x, y, 0);
        go.tag = tag;
        go.SetActive(active);
        return go;
    }

    static T Add<T>(GameObject go, Action<T> set = null) where T : Component, new()
    {
        // The set callback runs right after AddComponent, so fields are filled before the builder
        // goes on to its next object.
        T c = go.AddComponent<T>();
        if (set != null)
        {
            set(c);
        }
        return c;
    }

    static Text Label(string name, Transform parent, string text = "")
    {
        return Add<Text>(Obj(name, parent), t => t.text = text);
    }

    static Button Btn(string name, Transform parent, Action onClick, bool active = true)
    {
        Button b = Add<Button>(Obj(name, parent, active: active));
        // The given action becomes the first listener. DailyReward and SkillButton add a second
        // listener once the component it needs exists.
        b.onClick.AddListener(onClick);
        return b;
    }

    static Collider2D Box(GameObject go, float w, float h, bool trigger = false)
    {
        // Colliders are width-by-height boxes. Trigger boxes are used for projectiles, the fire
        // and the camera's edge boxes.
        return Add<Collider2D>(go, c => { c.size = new Vector2(w, h); c.isTrigger = trigger; });
    }

    static AnimationEvent Ev(float time, string function, object parameter = null, GameObject receiver = null)
    {
        // Receiver, when given, names another object for the event. The fast-move counter's clip
        // uses it to reach the player, and the player's Fire clip uses it to reach the fire
        // object.
        return new AnimationEvent { time = time, functionName = function, parameter = parameter, receiver = receiver };
    }

    static AnimationClip Clip(float length, string next, params AnimationEvent[] events)
    {
        // The events are copied into a list. Next, when set, names the state that follows the
        // clip, as the Rasengan clip names Hidden.
        return new AnimationClip { length = length, next = next, events = events.ToList() };
    }

    static AnimationClip Loop(float length = 0.5f)
    {
        // A looping clip with no events, 0.5 s long unless a length is given.
        return new AnimationClip { length = length, loop = true };
    }

    static Animator Anim(GameObject go, string defaultState, params (string state, AnimationClip clip)[] states)
    {
        // The default state name is stored first. The listed clips are then added under their
        // names, and a later duplicate name overwrites an earlier one.
        Animator a = Add<Animator>(go, x => x.defaultState = defaultState);
        foreach (var s in states)
        {
            a.states[s.state] = s.clip;
        }
        // A default state that is not among the listed states gets a plain loop. For example, a
        // projectile built with "Fly" and only an Explosion clip still has a Fly state.
        if (defaultState != null && !a.states.ContainsKey(defaultState))
        {
            a.states[defaultState] = Loop();
        }
        return a;
    }

    // ---- the persistent singletons, carried by every scene; later copies destroy themselves ----

    static void Persistent()
    {
        // The data, sound, ad and game-service singletons are built before the scene's own
        // objects, whose callbacks and listeners reach them through their static instances.
        Add<DataScript>(Obj("DataScript"));
        GameObject sound = Obj("SoundManager");
        Add<AudioSource>(sound);
        Add<SoundManager>(sound, s =>
        {
            // Reflection fills every public AudioClip field of SoundManager with a clip named
            // after the field, so no clip field is left null.
            foreach (FieldInfo f in typeof(SoundManager).GetFields().Where(f => f.FieldType == typeof(AudioClip)))
            {
                f.SetValue(s, new AudioClip { name = f.Name });
            }
        });
        Add<AdmobManager>(Obj("AdmobManager"), a =>
        {
            // AdmobManager.Awake creates and loads the banner and the full-screen ad from these
            // ids and clients, so all four values are set in the Add callback.
            a.bannerId = "banner";
            a.fullBannerId = "interstitial";
            // The clients are AdClient objects, which Program casts back to read the banner's
            // visible flag.
            a.bannerClient = new AdClient();
            a.interstitialClient = new AdClient();
        });
        Add<GameService>(Obj("GameService"));
    }

    // ---- 0: menu ----

    static void Menu()
    {
        Persistent();
        Add<HideBannerOnFirstLoad>(Obj("BannerOnFirstLoad"));
        GameObject canvas = Obj("Canvas");
        Transform ui = canvas.transform;

        Image characterImage = Add<Image>(Obj("Character", ui));
        Text unlockText = Label("UnlockText", ui);
        GameObject systemObject = Obj("CharacterSystem");
        CharacterSystem roster = Add<CharacterSystem>(systemObject, c =>
        {
            // maxId 21 and numChar 22 cover ids 0 to 21. Colours run from (0, 0.5, 1) at id 0 to
            // (1, 0.5, 0) at id 21. For example, id 7 gets a red value of 7/21, about 0.33.
            c.maxId = 21;
            c.numChar = 22;
            c.sprites = Enumerable.Range(0, 22).Select(i => new Sprite { name = "character" + i }).ToArray();
            c.charsColor = Enumerable.Range(0, 22).Select(i => new Color(i / 21f, 0.5f, 1 - i / 21f)).ToArray();
            c.characterImage = characterImage;
            c.unlockBtnText = unlockText;
        });
        // The listeners look up CharacterSystem.instance when clicked rather than capturing
        // roster. The unlock button is handed back to the roster so it can change it.
        roster.unlockButton = Btn("Unlock", ui, () => CharacterSystem.instance.Unlock());
        Btn("Next", ui, () => CharacterSystem.instance.Next());
        Btn("Previous", ui, () => CharacterSystem.instance.Previous());

        GameObject buttonGroup = Obj("ButtonGroup", ui);
        Transform group = buttonGroup.transform;
        GameObject welcome = Obj("WelcomePanel", ui, active: false);
        Label("WelcomeText", welcome.transform, "Welcome! Unlock a character to begin.");
        GameObject hint = Obj("UnlockHint", ui, active: false);
        Add<Image>(hint, i => i.sprite = new Sprite { name = "arrow" });
        // The welcome panel and the unlock hint start inactive and are handed to
        // TutorialStateMachine together with the button group, which holds Play and the settings
        // buttons.
        TutorialStateMachine guide = Add<TutorialStateMachine>(Obj("TutorialStateMachine"), t =>
        {
            t.buttonGroup = buttonGroup;
            t.welcomePanel = welcome;
            t.unlockHint = hint;
        });
        Btn("Play", group, () => TutorialStateMachine.instance.PlayBtnClick());

        // CoinScript gets its own label, Coins, on the canvas.
        Add<CoinScript>(Obj("CoinScript"), c => c.numCoin = Label("Coins", ui));

        // daily reward
        GameObject scroll = Obj("DailyRewardPanel", ui, active: false);
        GameObject receive = Obj("ReceivePanel", ui, active: false);
        Add<HideShowObject>(receive);
        Btn("ReceiveOK", receive.transform, () => receive.GetComponent<HideShowObject>().Hide());
        Text receiveText = Label("ReceiveText", receive.transform);
        Button[] days = new Button[7];
        for (int i = 0; i < 7; i++)
        {
            // The day number is copied inside the loop so that each listener keeps its own value
            // from 1 to 7. Capturing i instead would make every button pass 8.
            int day = i + 1;
            days[i] = Btn("Day" + day, scroll.transform, () => DailyRewardController.instance.ButtonRewardClick(day));
            // The day buttons start non-interactable, each with a disabled Shake animator. The
            // controller receives all seven buttons through dayButtons.
            days[i].interactable = false;
            Anim(days[i].gameObject, "Shake").enabled = false;
        }
        Add<DailyRewardController>(Obj("DailyRewardController"), d =>
        {
            d.receiveCoinText = receiveText;
            d.receivePanel = receive;
            d.scrollRewardPanel = scroll;
            d.dayButtons = days;
        });
        // The button starts with an empty listener because the DailyRewardButton it calls is added
        // to the button's own object afterwards. GetReward is then added as a second listener.
        Button rewardButton = Btn("DailyReward", group, () => { });
        Anim(rewardButton.gameObject, "Shake");
        DailyRewardButton reward = Add<DailyRewardButton>(rewardButton.gameObject, r => r.scrollDailyRewardPanel = scroll);
        rewardButton.onClick.AddListener(reward.GetReward);

        // rate prompt
        GameObject rate = Obj("RatePanel", ui, active: false);
        // The rate panel starts hidden. BonusCoinScript is handed the panel together with the play
        // count of 3 and the 500-coin reward.
        BonusCoinScript bonus = Add<BonusCoinScript>(Obj("BonusCoinScript"), b =>
        {
            b.demandPanel = rate;
            b.numPlayToRate = 3;
            b.rate_reward_coin = 500;
        });
        Btn("Rate", rate.transform, bonus.RateButtonClick);
        Btn("NoRate", rate.transform, bonus.ClickNo);

        // settings
        Btn("Sound", group, () => SoundManager.Instance.OnOffSound());
        Btn("Music", group, () => SoundManager.Instance.OnOffMusic());
        // One button flips random mode, reading DataScript's current setting on each click.
        Btn("RandomMode", group, () =>
        {
            if (DataScript.Instance.IsEnableRandomMode())
            {
                DataScript.Instance.TurnOffRandomMode();
            }
            else
            {
                DataScript.Instance.TurnOnRandomMode();
            }
        });
        Btn("Leaderboard", group, () => GameService.Instance.ShowLeaderBoard());
        Btn("Connect", group, () => GameService.Instance.ManualConnect());
        AdvertiseOtherGameScript others = Add<AdvertiseOtherGameScript>(Obj("OtherGames"));
        Btn("SaiyanGame", group, others.DownloadSaiyanGame);
        Btn("NinjaGame", group, others.DownloadNarutoGame);

        // shop
        GameObject shop = Obj("ShopPanel", ui, active: false);
        Add<HideShowScript>(shop);
        Btn("Shop", group, () => shop.GetComponent<HideShowScript>().Show());
        Transform s = shop.transform;
        Btn("CloseShop", s, () => shop.GetComponent<HideShowScript>().Hide());
        // The product id list goes to UnityIAP. The RemoveAds button's object is handed back as
        // removeAdsButton.
        UnityIAP store = Add<UnityIAP>(Obj("UnityIAP"), u => u.idItem = productIds);
        store.removeAdsButton = Btn("RemoveAds", s, () => store.BuyItem(0)).gameObject;
        string[] storeButtons = { null, "Buy2000", "Buy5000", "Buy10000", "Buy20000", "UnlockAll", "DoubleCoin" };
        // The loop starts at 1 because index 0 is RemoveAds. index is copied for each listener, so
        // Buy2000 buys 1 and DoubleCoin buys 6.
        for (int i = 1; i < storeButtons.Length; i++)
        {
            int index = i;
            Btn(storeButtons[i], s, () => store.BuyItem(index));
        }
        // Each of these three components gets a Text inside the shop panel that it updates.
        Add<HealthScript>(Obj("HealthScript"), h => h.numHealth = Label("HealthItems", s));
        Add<ManaScript>(Obj("ManaScript"), m => m.numMana = Label("ManaItems", s));
        Add<ItemInShopScript>(Obj("ItemInShopScript"), it => it.numItem = Label("Items", s));
        // Health and mana are bought only when DataScript reports CanBuyHealth or CanBuyMana.
        // BuyItem is called here without such a check.
        Btn("BuyHealth", s, () =>
        {
            if (DataScript.Instance.CanBuyHealth())
            {
                DataScript.Instance.BuyItemHealth();
            }
        });
        Btn("BuyMana", s, () =>
        {
            if (DataScript.Instance.CanBuyMana())
            {
                DataScript.Instance.BuyItemMana();
            }
        });
        Btn("BuyItem", s, () => DataScript.Instance.BuyItem());
        Btn("UpgradeHealth", s, () =>
        {
            // UpgradeHealth is called only while current health is below maxHealth.
            if (DataScript.Instance.GetCurrentHealth() < DataScript.Instance.maxHealth)
            {
                DataScript.Instance.UpgradeHealth();
            }
        });
    }

    // ---- the player, for the selected character ----

    /// <summary>
    /// Three kinds of character take turns along the roster: kind 0 throws a kunai and an exploding
    /// kunai and has the rasengan centre skill; kind 1 throws a blast and a shuriken and breathes fire;
    /// kind 2 moves fast, places clay mines, throws an exploding item and transforms for fast moves.
    /// </summary>
    static PlayerController Player(int id, bool withCamera)
    {
        // kind is id mod 3, so ids 0, 3 and 6 share kind 0, and id 5 is kind 2.
        int kind = id % 3;
        // The player stands at y -1.1, the height the tutorial also uses for its enemies.
        GameObject go = Obj("Player", null, 0, -1.1f, tag: "Player");
        Box(go, 0.5f, 1f);
        Add<SpriteRenderer>(go);
        // Kind 2 must be a FastMovePlayerControler, because its branch below casts the player to
        // that type.
        PlayerController player = kind == 2 ? Add<FastMovePlayerControler>(go) : Add<PlayerController>(go);
        player.spawnSkillPoint = Obj("SkillPoint", go.transform, 0.3f).transform;
        Add<BlinkScript>(go);

        // Only kind 2 fires DumbAutoReturnAfterSkillCenter, 0.15 s into Move and FastMove. The
        // other kinds get empty event lists.
        AnimationEvent[] moveEnd = kind == 2 ? new[] { Ev(0.15f, "DumbAutoReturnAfterSkillCenter") } : new AnimationEvent[0];
        // Skill1 and Skill2 pass 0 and 1 to ThrowSkillObject, so every kind must fill both slots
        // of skillObjects below.
        Animator animator = Anim(go, "Idle",
            ("Move", Clip(0.2f, null, moveEnd)),
            ("FastMove", Clip(0.2f, null, moveEnd)),
            ("Die", Clip(1f, null)),
            ("Skill1", Clip(0.4f, null, Ev(0.1f, "ThrowSkillObject", 0), Ev(0.3f, "AutoReturnIdleAfterSkill1"))),
            ("Skill2", Clip(0.4f, null, Ev(0.1f, "ThrowSkillObject", 1), Ev(0.3f, "AutoReturnIdleAfterSkill2"))));
        Add<Skill1>(go, s => { s.skillName = "Skill1"; s.delayToReturnIdle = 0.1f; });
        Add<Skill2>(go, s => { s.skillName = "Skill2"; s.delayToReturnIdle = 0.1f; });

        if (kind == 0)
        {
            player.skillObjects = new[] { Projectile<ThrowItem>("Kunai", false), Projectile<StrongThrowItem>("BigKunai", true) };
            GameObject center = Obj("Rasengan", go.transform);
            // Rasengan timing: the player goes invisible at 0 s, time is paused from 0.02 s to
            // 0.06 s, and attacking runs from 0.05 s to 0.4 s with the teleport at 0.1 s. The
            // player is visible again at 0.45 s, returns to idle at 0.48 s, and then the clip goes
            // back to Hidden.
            Anim(center, "Hidden", ("Rasengan", Clip(0.5f, "Hidden",
                Ev(0f, "SetInvisible"), Ev(0.02f, "PauseTimeWhenUseSkill"), Ev(0.05f, "SetAttacking"), Ev(0.06f, "ResumeTime"),
                Ev(0.1f, "Teleport"), Ev(0.4f, "SetNonAttack"), Ev(0.45f, "SetVisible"), Ev(0.48f, "AutoReturnIdleAfterSkillCenter"))));
            Add<RaseganCenter>(center, r =>
            {
                r.skillName = "Rasengan";
                r.length = 3f;
                r.rayOrigion = Obj("RayOrigin", center.transform).transform;
                r.delayToReturnIdle = 0.1f;
            });
        }
        else if (kind == 1)
        {
            player.skillObjects = new[] { Projectile<MiniBlast>("Blast", true), Projectile<ShirukenRasegan>("Shuriken", true) };
            // The smoke starts inactive. Its one-time Puff clip calls Hide 0.25 s in.
            GameObject smoke = Obj("Smoke", go.transform, active: false);
            Add<EffectOneTime>(smoke);
            Anim(smoke, "Puff", ("Puff", Clip(0.3f, null, Ev(0.25f, "Hide"))));
            // The fire is an inactive trigger box 0.5 ahead of the player. Its Burn clip drives
            // the smoke and the attack, and its End clip hides it.
            GameObject fire = Obj("Fire", go.transform, 0.5f, 0, false);
            Box(fire, 1f, 1f, true);
            Add<SpriteRenderer>(fire);
            Anim(fire, "Burn", ("Burn", Clip(1f, null, Ev(0.05f, "ShowSmoke"), Ev(0.1f, "CastFireAttack"))), ("End", Clip(0.2f, null, Ev(0.15f, "Hide"))));
            Add<tCocScrip>(fire, t =>
            {
                t.rayOrigion = fire.transform;
                t.fireLength = 3f;
                t.rayLength = 3f;
                t.skillTime = 0.8f;
                t.startSprite = new Sprite();
                t.smoke = smoke;
                t.smokeTransform = fire.transform;
            });
            // The Fire state goes on the player's animator after Anim has built it. Its
            // SetActive(true) event is sent to the fire object rather than to the player.
            animator.states["Fire"] = Clip(0.6f, null, Ev(0.05f, "SetActive", true, fire), Ev(0.5f, "AutoReturnIdleAfterSkillCenter"));
            Add<SkillCenter>(go, c => { c.skillName = "Fire"; c.delayToReturnIdle = 0.1f; });
        }
        else
        {
            player.skillObjects = new[] { Projectile<ClayRet>("Clay", true), Projectile<ThrowItem>("ExplodingKunai", true) };
            GameObject counter = Obj("FastMoveCounter", go.transform, 0, 1, false);
            // The counter's clip lasts 5 s. At 4.9 s it calls the player's FinishTransform, and at
            // 4.95 s it deactivates the counter itself.
            Anim(counter, "Count", ("Count", Clip(5f, null, Ev(4.9f, "FinishTransform", null, go), Ev(4.95f, "SetActive", false, counter))));
            FastMovePlayerControler fast = (FastMovePlayerControler)player;
            fast.counter = counter;
            fast.redColor = new Color32(255, 0, 0, 255);
            fast.yellowColor = new Color32(255, 255, 0, 255);
            // The Transform clip calls Transform at 0.1 s and returns to idle at 0.3 s, driven by
            // the SkillCenter named Transform.
            animator.states["Transform"] = Clip(0.4f, null, Ev(0.1f, "Transform"), Ev(0.3f, "AutoReturnIdleAfterSkillCenter"));
            Add<SkillCenter>(go, c => { c.skillName = "Transform"; c.delayToReturnIdle = 0.1f; });
        }

        GameObject miss = Obj("Miss", go.transform, 0, 1);
        // The Miss marker sits 1 above the player, and its clip calls Disable 0.25 s in.
        Add<MissAnimationScript>(miss);
        Anim(miss, "Miss", ("Miss", Clip(0.3f, null, Ev(0.25f, "Disable"))));

        if (withCamera)
        {
            // The camera is a child of the player, 1.1 above it. Each edge box sits at -1.1 in the
            // camera's space, so in world space it is at -1.1 + 1.1 - 1.1 = -1.1, the player's
            // height. The boxes sit 6.5 to each side and move with the player.
            GameObject camera = Obj("Camera", go.transform, 0, 1.1f);
            Add<CameraScript>(camera);
            Add<Camera>(camera, c => c.orthographicSize = 3.9f);
            GameObject leftEdge = Obj("BoxPointLeft", camera.transform, -6.5f, -1.1f, tag: "BoxPointLeft");
            Add<BoxPointLeft>(leftEdge);
            Box(leftEdge, 0.2f, 4f, true);
            GameObject rightEdge = Obj("BoxPointRight", camera.transform, 6.5f, -1.1f, tag: "BoxPointRight");
            Add<BoxPointRight>(rightEdge);
            Box(rightEdge, 0.2f, 4f, true);
        }
        return player;
    }

    /// <summary>A skill projectile prefab, flying along its local x; its explosion clip removes it.</summary>
    static GameObject Projectile<T>(string name, bool explodes) where T : MonoBehaviour, new()
    {
        GameObject go = Obj(name, null, 0, 0, tag: "Skill");
        Box(go, 0.4f, 0.4f, true);
        Add<SpriteRenderer>(go);
        // Both removals come after Dissapear at 0.3 s. ClayRet is removed through Remove and every
        // other type through RemoveObject, 0.45 s into the explosion.
        AnimationClip explosion = Clip(0.5f, null, Ev(0.3f, "Dissapear"), Ev(0.45f, typeof(T) == typeof(ClayRet) ? "Remove" : "RemoveObject"));
        Anim(go, "Fly", ("Explosion", explosion));
        // Each type check stands alone, so a type deriving from one of these classes also gets
        // that class's settings.
        Add<T>(go, p =>
        {
            if (p is ThrowItem t)
            {
                t.moveSpeedX = 8;
                t.hasExplosionEffect = explodes;
            }
            if (p is MiniBlast b)
            {
                b.moveSpeed = 6;
            }
            if (p is ShirukenRasegan r)
            {
                r.moveSpeed = 7;
            }
            if (p is ClayRet c)
            {
                c.moveSpeed = 6;
            }
        });
        // The object is registered as a prefab and returned, and the returned object is what
        // skillObjects holds.
        return Engine.Prefab(go);
    }

    // ---- shared by the game and the tutorial ----

    static void Effects()
    {
        Add<DetectorCollision>(Obj("DetectorCollision"));
        Add<SpecialEffectsHelper>(Obj("SpecialEffectsHelper"), h =>
        {
            // Five hit-effect prefabs are built, each with a particle system lasting 0.3 s. Their
            // ParticleSystem components fill the effects array.
            h.effects = Enumerable.Range(0, 5).Select(i =>
            {
                GameObject e = Obj("HitEffect" + i);
                Add<Renderer>(e);
                ParticleSystem p = Add<ParticleSystem>(e, x => x.startLifetime = 0.3f);
                Engine.Prefab(e);
                return p;
            }).ToArray();
            // The coin, health, mana and weapon drops are prefabs built by Drop.
            h.coin = Drop("Coin");
            h.health = Drop("Health");
            h.mana = Drop("Mana");
            h.weapon = Drop("Weapon");
        });
    }

    static GameObject Drop(string name)
    {
        GameObject go = Obj(name);
        Add<SpriteRenderer>(go);
        // Every drop is a sprite with an ItemMove at speed 7, registered as a prefab.
        Add<ItemMove>(go, m => m.speed = 7);
        return Engine.Prefab(go);
    }

    static void Hud(Transform ui)
    {
        // Each HUD component is handed the Text it updates. The score text starts at "0".
        Add<ScorePanel>(Obj("ScorePanel"), s => s.scoreTxt = Label("Score", ui, "0"));
        Add<UI_Coin>(Obj("UI_Coin"), c => c.txt_numCoin = Label("GameCoins", ui));
        Add<UI_Item>(Obj("UI_Item"), i => i.txt_numItem = Label("GameItems", ui));
    }

    /// <summary>An enemy built from one of the enemy classes; sprites face left, so moveSpeed is negative.</summary>
    static T Enemy<T>(string name, float speed, int health, Transform parent = null) where T : EnemyScript, new()
    {
        GameObject go = Obj(name, parent, tag: "Enemy");
        Box(go, 0.5f, 1f);
        Add<Rigidbody2D>(go);
        Add<ItemDrop>(go);
        // Every enemy class shares this state table. Timed events drive the class's methods, for
        // example CastAttack at 0.3 s of Attack, EndStun at 0.25 s of GetHit, and Remove at 0.45 s
        // of Dying. Appear hands back to Running.
        Anim(go, "Running",
            ("Attack", Clip(0.6f, null, Ev(0.3f, "CastAttack"))),
            ("Idle", Loop()),
            ("GetHit", Clip(0.3f, null, Ev(0.25f, "EndStun"))),
            ("Dying", Clip(0.5f, null, Ev(0.45f, "Remove"))),
            ("PrepareFastAttack", Clip(0.5f, null, Ev(0.45f, "FastAttack"))),
            ("FastAttack", Loop()),
            ("Teleport", Clip(0.3f, null, Ev(0.25f, "Teleport"))),
            ("Appear", Clip(0.3f, "Running", Ev(0.1f, "ChangeTagToAppear"), Ev(0.2f, "SetNonTeleporting"))),
            ("SkillAttack", Clip(0.6f, null, Ev(0.3f, "Shoot"), Ev(0.55f, "FinishSkillAttack"))));
        // Each enemy gets a ray origin at its own centre plus the shared attack, stun and pullback
        // values. Only speed, health and class vary per call.
        return Add<T>(go, e =>
        {
            e.rayOrigion = Obj("RayOrigin", go.transform).transform;
            e.moveSpeed = speed;
            e.health = health;
            e.isRunning = true;
            e.attackLength = 0.6f;
            e.smallDelayAfterAttack = 0.5f;
            e.MAX_STUN_COOLDOWN = 0.5f;
            e.deltaXPullback = 0.5f;
            e.speedPullBack = 5f;
        });
    }

    // ---- 1: game ----

    static void Game()
    {
        Persistent();
        Transform ui = Obj("Canvas").transform;
        Effects();
        Hud(ui);
        Add<MyUtils>(Obj("MyUtils"));
        Add<ControlTimeScale>(Obj("ControlTimeScale"));
        // The pause and game-over panels start hidden and are handed to GameController. Their
        // buttons reach it through static calls.
        GameObject over = Obj("GameOverPanel", ui, active: false);
        Add<GameOverPanel>(over);
        Btn("GameOverQuit", over.transform, GameOverPanel.Quit);
        GameObject pause = Obj("PausePanel", ui, active: false);
        Btn("Resume", pause.transform, () => GameController.Instance.Resume());
        Btn("Quit", pause.transform, () => GameController.Instance.Quit());
        Add<GameController>(Obj("GameController"), g =>
        {
            g.delayGameOver = 1f;
            g.gameOverPanel = over;
            g.pausePanel = pause;
        });
        Btn("Pause", ui, () => GameController.Instance.Pause());

        // The character id comes from PlayerPrefs currentId, and this scene builds the camera with
        // its edge boxes.
        Player(PlayerPrefs.GetInt("currentId"), true);
        Btn("Left", ui, () => PlayerController.Instance.MoveLeft());
        Btn("Right", ui, () => PlayerController.Instance.MoveRight());
        // Skill1's left and right buttons call Skill1.instance and are also handed to
        // Skill1ButtonsControl.
        Button[] skill1 = { Btn("Skill1Left", ui, () => Skill1.instance.UseSkillLeft()), Btn("Skill1Right", ui, () => Skill1.instance.UseSkillRight()) };
        Add<Skill1ButtonsControl>(Obj("Skill1ButtonsControl"), c => c.buttons = skill1);
        Add<Skill2ButtonsControl>(Obj("Skill2ButtonsControl"), c => c.buttons = new[] { SkillButton("Skill2Left", ui, false), SkillButton("Skill2Right", ui, true) });
        Add<SkillCenterButton>(Obj("SkillCenterButton"), c => c.button = Btn("SkillCenter", ui, () => SkillCenter.instance.UseSkill()));

        // The bomb is an Enemy-tagged prefab flying at -3. Its explosion clip calls ChangeTag at
        // 0.05 s and Remove at 0.35 s. Kakka and the robot both use it as their skill object.
        GameObject bomb = Obj("Bomb", tag: "Enemy");
        Box(bomb, 0.3f, 0.3f);
        Anim(bomb, "Fly", ("Explosion", Clip(0.4f, null, Ev(0.05f, "ChangeTag"), Ev(0.35f, "Remove"))));
        Add<AutExplosionSkill>(bomb, b =>
        {
            b.rayOrigion = bomb.transform;
            b.moveSpeed = -3f;
            b.attackLength = 0.3f;
        });
        Engine.Prefab(bomb);

        // The casts below use fixed positions: 1 and 8 are FastAttackEnemy, 3 is TeleportableEnemy
        // and 5 is AppearableEnemy. Slot 6 is null and is filled by the robot in prefabs.
        EnemyScript[] enemies =
        {
            Enemy<EnemyScript>("Zombie", -1.5f, 1),
            Enemy<FastAttackEnemy>("Volka", -1.5f, 1),
            Enemy<LongAttacker>("Omija", -1.5f, 1),
            Enemy<TeleportableEnemy>("Tobi", -1.5f, 2),
            Enemy<EnemyScript>("Brute", -1.2f, 2),
            Enemy<AppearableEnemy>("Kakka", -1.5f, 1),
            null,
            Enemy<LongAttacker>("Trung", -1.8f, 2),
            Enemy<FastAttackEnemy>("Spider", -2f, 1),
        };
        ((FastAttackEnemy)enemies[1]).fastAttackSpeed = -6f;
        ((FastAttackEnemy)enemies[8]).fastAttackSpeed = -7f;
        ((TeleportableEnemy)enemies[3]).teleportDistance = 1.2f;
        AppearableEnemy kakka = (AppearableEnemy)enemies[5];
        kakka.skillObject = bomb;
        kakka.spawmSkillPoint = kakka.rayOrigion;
        kakka.percent_skill_attack = 0.3f;
        kakka.attackLength = 0.6f;
        // Kakka starts in Appearing instead of Running. That clip calls Appear at 0.35 s.
        kakka.GetComponent<Animator>().defaultState = "Appearing";
        kakka.GetComponent<Animator>().states["Appearing"] = Clip(0.4f, null, Ev(0.35f, "Appear"));

        // The robot is built without the Enemy helper. It has no Rigidbody2D and only four listed
        // states, and its Dying clip ends with RemoveRobot.
        GameObject robot = Obj("Bom", tag: "Enemy");
        Box(robot, 0.5f, 1f);
        Add<ItemDrop>(robot);
        Anim(robot, "Running", ("Idle", Loop()), ("SkillAttack", Clip(0.6f, null, Ev(0.3f, "Shoot"))),
            ("GetHit", Clip(0.3f, null, Ev(0.25f, "EndStun"))), ("Dying", Clip(0.5f, null, Ev(0.45f, "RemoveRobot"))));
        Add<RobotEnemy>(robot, r =>
        {
            r.rayOrigion = Obj("RayOrigin", robot.transform).transform;
            r.spawmSkillPoint = r.rayOrigion;
            r.skillObject = bomb;
            r.moveSpeed = -1.2f;
            r.attackLength = 2.5f;
            r.isRunning = true;
            r.health = 2;
            r.smallDelayAfterAttack = 1.5f;
        });

        // The null slot becomes the robot, so the spawner's list keeps nine entries in the order
        // given above.
        GameObject[] prefabs = enemies.Select(e => e == null ? robot : e.gameObject).ToArray();
        foreach (GameObject prefab in prefabs)
        {
            Engine.Prefab(prefab);
        }
        GameObject right = Obj("SpawnRight");
        GameObject left = Obj("SpawnLeft");
        // SpawnLeft is turned 180 degrees about y, which mirrors its local x against SpawnRight.
        left.transform.localRotation = Quaternion.Euler(0, 180, 0);
        Add<Spawner>(Obj("Spawner"), s =>
        {
            s.spawnPoints = new[] { right.transform, left.transform };
            s.enemies = prefabs;
            s.deltaXSpawn = 5.5f;
        });
    }

    static Skill2Button SkillButton(string name, Transform ui, bool isRight)
    {
        // The button starts with an empty listener. UseSkill is added once the Skill2Button exists
        // on the same object, and the lock image is handed to it as foreGround.
        Button button = Btn(name, ui, () => { });
        Image lockImage = Add<Image>(Obj(name + "Lock", button.transform), i => i.sprite = new Sprite { name = "lock" });
        Skill2Button skill = Add<Skill2Button>(button.gameObject, b => { b.foreGround = lockImage; b.isRight = isRight; });
        button.onClick.AddListener(skill.UseSkill);
        return skill;
    }

    // ---- 2: tutorial ----

    static void Tutorial()
    {
        Persistent();
        Transform ui = Obj("Canvas").transform;
        Effects();
        Hud(ui);
        // The tutorial gives Skill2ButtonsControl an empty button list, and its player is built
        // without a camera.
        Add<Skill2ButtonsControl>(Obj("Skill2ButtonsControl"), c => c.buttons = new Skill2Button[0]);
        Player(PlayerPrefs.GetInt("currentId"), false);

        // enemies come in turn from the right and the left; the fourth teleports, the last waits for the skill
        string[] sides = { "right", "left", "right", "left", "right" };
        GameObject[] enemies = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            // Index 3 is the teleporting tutorial enemy with health 2. The others have health 1.
            EnemyInTutorial e = i == 3 ? Enemy<TeleportEnemyInTutorial>("TutorialEnemy" + i, -1.5f, 2) : Enemy<EnemyInTutorial>("TutorialEnemy" + i, -1.5f, 1);
            e.attackLength = 1f;
            e.isLastEnemy = i == 4;
            e.SetSide(sides[i]);
            // Right-side enemies start at x 4 facing 0 degrees, and left-side ones at x -4 turned
            // 180 degrees. Only the first enemy starts active, while all five are handed to
            // TutorialControler.
            e.transform.localPosition = new Vector3(sides[i] == "right" ? 4 : -4, -1.1f, 0);
            e.transform.localRotation = Quaternion.Euler(0, sides[i] == "right" ? 0 : 180, 0);
            if (e is TeleportEnemyInTutorial t)
            {
                t.teleportDistance = 1.2f;
            }
            enemies[i] = e.gameObject;
            e.gameObject.SetActive(i == 0);
        }

        // The right skill button's lock image is shown from the start.
        SkillButton("SkillRight", ui, true).foreGround.gameObject.SetActive(true);
        GameObject finish = Obj("FinishPanel", ui, active: false);
        GameObject hand = Obj("Hand", ui, active: false);
        Add<TutorialControler>(Obj("TutorialControler"), t =>
        {
            t.enemies = enemies;
            // FindObject looks up by name the SkillRight button built by SkillButton above, so
            // that button must exist before this callback runs.
            t.skillBtnRight = Engine.FindObject("SkillRight").GetComponent<Skill2Button>();
            t.tutorialText = Label("TutorialText", ui, "Enemies come from both sides.");
            t.tutorialtxtString = new[]
            {
                "Enemies come from both sides.",
                "Tap the right side to strike.", "Well done!",
                "Now one comes from the left: tap the left side.", "Good!",
                "Right again.", "Nice!",
                "This one teleports: strike it.", "It went behind you: tap where the hand is.",
                "Got it!",
                "Use the skill button on the right."
            };
            t.finishPanel = finish;
            t.tutorialHand = hand;
            // The hand points sit at x 2 and -2. Program prints the hand's side from the sign of
            // its x.
            t.tutorialHandPointRight = Obj("HandRight", ui, 2, 0).transform;
            t.tutorialHandPointLeft = Obj("HandLeft", ui, -2, 0).transform;
        });
        // The finish panel starts hidden. Ready and PlayAgain call TutorialControler.instance when
        // clicked.
        Btn("Ready", finish.transform, () => TutorialControler.instance.Ready());
        Btn("PlayAgain", finish.transform, () => TutorialControler.instance.PlayAgain());
    }
}
