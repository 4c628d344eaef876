/*
 * Builds the game's "map" and "game" scenes in code and registers each builder with Engine under
 * its name. Each builder creates root objects, adds the game's components and assigns their fields
 * directly. Small helpers create named children, labels, localized texts, images, 1-by-1 sprites
 * and textures named after their art, named audio clips, and text assets read from resources
 * embedded in the game's assembly. Both scenes start from Canvas, which makes CanvasGlobal with
 * one hidden child per menu field; later steps hang components on those menus. Order matters: each
 * field is assigned after the object it points at exists.
 */
using System.Collections.Generic;
using System.IO;
using I2.Loc;
using PELSARA;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using UnityEngine.UI.ProceduralImage;

/// <summary>
/// Builds the game's two scenes, "map" and "game", from the game's components, wired as Unity's
/// inspector would wire them. Art is blank placeholders with names.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Each entry must be the exact name of a public field on CanvasGlobalMenu, case included,
    /// because Canvas sets it by reflection. The child objects take these names with the first
    /// letter raised, so "menuPlay" becomes CanvasGlobal/MenuPlay in command paths.
    /// </summary>
    private static readonly string[] MenuFields =
    {
        "mainMenu", "menuPlay", "menuComplete", "menuPause", "menuFailed", "boostShop", "liveShop", "prizeWheel",
        "gemsShop", "reward", "tutorial", "settingsMenu", "gametutorial", "invitePannel", "buyTickets", "levelReward",
        "dailyReward", "themeChange", "spotsChangeMenu", "rate", "noNetwork", "quitGame", "loading", "facebookInfo",
        "videoAdPannel", "SpecialBonusPack", "RemoteReward", "MenuContinue"
    };

    public static void Register()
    {
        // These names are the ones Engine.LoadScene and the scene command look up.
        Engine.RegisterScene("map", Map);
        Engine.RegisterScene("game", Game);
    }

    // ---- helpers ----

    public static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        // The parent is set before activation, so an object created inactive never runs as active;
        // its descendants are then inactive in the hierarchy too.
        GameObject obj = new GameObject(name);
        if (parent != null)
        {
            obj.transform.SetParent(parent.transform);
        }
        obj.SetActive(active);
        return obj;
    }

    private static T Add<T>(GameObject parent, string name, bool active = true) where T : Component
    {
        // Creates a named child and returns the component of type T added to it.
        return Obj(name, parent, active).AddComponent<T>();
    }

    private static Text Label(GameObject parent, string name, string text = "")
    {
        Text label = Add<Text>(parent, name);
        label.text = text;
        return label;
    }

    /// <summary>
    /// A text localized by its term; with a data type, a LocalizationCallBack fills its value in.
    /// </summary>
    private static Text Term(GameObject parent, string name, string term, LocalizationCallBack.TypeofData data = LocalizationCallBack.TypeofData.None, bool active = true)
    {
        // With active false the text starts hidden, as with the swapped Moves and Seconds labels
        // in Game.
        Text text = Add<Text>(parent, name, active);
        Localize localize = text.gameObject.AddComponent<Localize>();
        localize.Term = term;
        if (data != LocalizationCallBack.TypeofData.None)
        {
            LocalizationCallBack callBack = text.gameObject.AddComponent<LocalizationCallBack>();
            callBack.currentType = data;
            // The callback is wired by target plus a method name held as a string, so
            // "OnModifyLocalization" must keep matching the method's name.
            localize.LocalizeCallBack.Target = callBack;
            localize.LocalizeCallBack.MethodName = "OnModifyLocalization";
        }
        return text;
    }

    private static Image Picture(GameObject parent, string name, string sprite = null, bool active = true)
    {
        Image image = Add<Image>(parent, name, active);
        // With no sprite name the image stays empty, and show prints it as "Image null".
        image.sprite = sprite == null ? null : Art(sprite);
        return image;
    }

    public static Sprite Art(string name)
    {
        // Each call makes a new 1-by-1 sprite. Two calls with "gem" give two distinct sprites that
        // share a name, and the name is what show prints.
        Sprite sprite = Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), Vector2.zero);
        sprite.name = name;
        return sprite;
    }

    private static Texture2D Pattern(string name)
    {
        Texture2D texture = new Texture2D(1, 1);
        texture.name = name;
        return texture;
    }

    private static Sprite[] Arts(params string[] names)
    {
        return System.Array.ConvertAll(names, Art);
    }

    private static AudioClip Clip(string name)
    {
        return new AudioClip { name = name };
    }

    private static TextAsset Resource(string name)
    {
        // The name is a manifest resource name in the game's assembly. The asset takes the file
        // name without its extension, so "Tutorials/tutTextCage.txt" becomes "tutTextCage". A
        // missing resource gives a null stream, which makes the StreamReader constructor throw.
        using (Stream stream = typeof(LevelManager).Assembly.GetManifestResourceStream(name))
        using (StreamReader reader = new StreamReader(stream))
        {
            TextAsset asset = new TextAsset(reader.ReadToEnd());
            asset.name = Path.GetFileNameWithoutExtension(name);
            return asset;
        }
    }

    /// <summary>
    /// CanvasGlobal with every menu of CanvasGlobalMenu as a hidden child named as its field.
    /// </summary>
    private static CanvasGlobalMenu Canvas(out GameObject canvas)
    {
        canvas = Obj("CanvasGlobal");
        CanvasGlobalMenu menus = canvas.AddComponent<CanvasGlobalMenu>();
        canvas.AddComponent<GUIEvents>();
        foreach (string field in MenuFields)
        {
            // Menus start hidden, and the first letter is raised for the object name.
            GameObject menu = Obj(char.ToUpper(field[0]) + field.Substring(1), canvas, false);
            menu.AddComponent<AnimationManager>();
            // GetField finds only public fields, and a name missing from CanvasGlobalMenu gives
            // null here, so the SetValue call fails.
            typeof(CanvasGlobalMenu).GetField(field).SetValue(menus, menu);
        }
        // These start empty rather than null; Map replaces mapAdButton, and Game replaces movesTxt
        // and timerTxt.
        menus.mapAdButton = new GameObject[0];
        menus.movesTxt = new Text[0];
        menus.timerTxt = new Text[0];
        menus.adSymbolIcon = Arts("ad_play_1", "ad_play_2", "ad_play_3", "ad_play_4");
        menus.adSymbolIcon_life_Continue = Arts("ad_life_1", "ad_life_2", "ad_life_3", "ad_life_4");
        menus.adBgsprite = Arts("ad_bg_1", "ad_bg_2", "ad_bg_3", "ad_bg_4");
        // The order is fixed. Map reads index 1, the life-shop button, as the LifeShop's ad
        // button.
        menus.menuADbuttons = new[]
        {
            AdButton(menus.MenuContinue, menuPlacementType.level_continue),
            AdButton(menus.liveShop, menuPlacementType.life_shop),
            AdButton(menus.menuFailed, menuPlacementType.level_fail),
            AdButton(menus.gemsShop, menuPlacementType.gems_shop)
        };
        // Both continue labels get their numbers filled by the callback, one for extra moves and
        // one for extra seconds.
        Term(menus.MenuContinue, "ExtraMoves", "Continue moves", LocalizationCallBack.TypeofData.ContinueMoves);
        Term(menus.MenuContinue, "ExtraSeconds", "Continue seconds", LocalizationCallBack.TypeofData.ContinueSeconds);
        Obj("Play", menus.menuPlay);
        Term(menus.menuPlay, "Level", "Level number", LocalizationCallBack.TypeofData.LevelNum);
        return menus;
    }

    private static AdbuttonStyle AdButton(GameObject menu, menuPlacementType type)
    {
        AdbuttonStyle style = new AdbuttonStyle();
        style.menuType = type;
        style.bg = Picture(menu, "AdButton", "ad_bg_1");
        style.icon = Picture(style.bg.gameObject, "Icon", "ad_play_1");
        style.adInfo = Label(style.bg.gameObject, "Info", "Watch");
        return style;
    }

    private static GemProduct[] GemProducts()
    {
        // The counts and prices are parallel arrays with eleven entries each, pairing count[i]
        // with price[i]. For example, entry 2 is 600 gems at 4.99. InAppIDs also returns eleven
        // ids.
        int[] counts = { 100, 250, 600, 300, 500, 800, 1000, 300, 500, 800, 1000 };
        float[] prices = { 0.99f, 1.99f, 4.99f, 9.99f, 14.99f, 19.99f, 29.99f, 2.99f, 4.99f, 6.99f, 9.99f };
        GemProduct[] products = new GemProduct[counts.Length];
        for (int i = 0; i < counts.Length; i++)
        {
            products[i] = new GemProduct { count = counts[i], price = prices[i] };
        }
        return products;
    }

    private static string[] InAppIDs()
    {
        return new[] { "gems_100", "gems_250", "gems_600", "pack1_offer", "pack2_offer", "pack3_offer", "pack4_offer", "pack1_full", "pack2_full", "pack3_full", "pack4_full" };
    }

    // ---- the map ----

    public static void Map()
    {
        // Builds the map scene. It starts with the shared canvas, then fills in the menus, the map
        // interface, the level map, the tiles and the game's manager objects.
        GameObject canvas;
        CanvasGlobalMenu menus = Canvas(out canvas);

        GameObject mainMenu = menus.mainMenu;
        GameObject fbButton = Obj("Facebook", mainMenu);

        // The leaderboard sits in MenuPlay. It has a half-second LeadboardShow clip, a hidden
        // Login button and a Container for entries.
        LeadboardManager board = Obj("Leadboard", menus.menuPlay).AddComponent<LeadboardManager>();
        board.gameObject.AddComponent<Image>();
        board.gameObject.AddComponent<Animation>().clip = new AnimationClip { name = "LeadboardShow", length = 0.5f };
        board.container = Obj("Container", board.gameObject);
        board.fb_Button = Obj("Login", board.gameObject, false);
        // The Entry object goes through Engine.Prefab before its children are added, and then
        // serves as the leaderboard's entry template.
        GameObject entry = Engine.Prefab(Obj("Entry"));
        LeadboardObject entryObject = entry.AddComponent<LeadboardObject>();
        entryObject.icon = Picture(entry, "Icon", "avatar");
        entryObject.place = Label(entry, "Place");
        entryObject.playerName = Label(entry, "Name");
        entryObject.score = Label(entry, "Score");
        board.playerIconPrefab = entry;
        GameObject offline = Obj("Offline", menus.menuPlay);
        offline.AddComponent<Offlineleadboard>();
        Label(Obj("Slot", offline), "Score");
        GameObject boosters = Obj("Boosters", menus.menuPlay);
        // Three booster icons (Shovel, Bomb, Energy), each named after its type and holding a
        // Count label.
        foreach (BoostType type in new[] { BoostType.Shovel, BoostType.Bomb, BoostType.Energy })
        {
            BoostIcon icon = Obj(type.ToString(), boosters).AddComponent<BoostIcon>();
            icon.type = type;
            icon.countText = Label(icon.gameObject, "Count");
        }

        LifeShop lifeShop = menus.liveShop.AddComponent<LifeShop>();
        GameObject lifePanel = Obj("Image", menus.liveShop);
        lifeShop.buyButton = Obj("BuyLife", lifePanel);
        lifeShop.refillCost = Label(lifeShop.buyButton, "Price");
        // The life shop reuses the ad button that Canvas built for the life-shop placement instead
        // of making its own.
        lifeShop.adButton = menus.menuADbuttons[1].bg.gameObject;
        lifeShop.textInfo = Term(lifePanel, "Info", "Lifes refilled soon", active: false).gameObject;
        // A refill costs 2.
        lifeShop.CostIfRefill = 2;

        GemsShopUI gemsShop = menus.gemsShop.AddComponent<GemsShopUI>();
        // Both arrays hold three entries, one per Pack child, with count[i] and prices[i] on the
        // same pack.
        gemsShop.count = new Text[3];
        gemsShop.prices = new Text[3];
        for (int i = 0; i < 3; i++)
        {
            GameObject pack = Obj("Pack" + (i + 1), menus.gemsShop);
            gemsShop.count[i] = Label(pack, "Count");
            gemsShop.prices[i] = Label(pack, "Price");
        }

        SettingsMenu settings = menus.settingsMenu.AddComponent<SettingsMenu>();
        Term(menus.settingsMenu, "Title", "Settings");
        settings.appVersion = Term(menus.settingsMenu, "Version", "Version number", LocalizationCallBack.TypeofData.version);
        settings.parseUserId = Term(menus.settingsMenu, "UserId", "User id", LocalizationCallBack.TypeofData.userID);
        // The English tick sits under an "English" object; the device-language tick and name sit
        // under "Device".
        settings.eng_tick = Obj("Tick", Obj("English", menus.settingsMenu));
        settings.device_LangObj = Obj("Device", menus.settingsMenu);
        settings.device_tick = Obj("Tick", settings.device_LangObj);
        settings.devicelaung = Label(settings.device_LangObj, "Name");
        settings.fb_LogoutButton = Obj("Logout", menus.settingsMenu);

        SpecialPackMenu packs = menus.SpecialBonusPack.AddComponent<SpecialPackMenu>();
        packs.canCloseMenu = true;
        packs.originalPack = PackRef(menus.SpecialBonusPack, "OriginalPack");
        packs.seasonPack = PackRef(menus.SpecialBonusPack, "SeasonPack");
        packs.designPack1 = PackRef(menus.SpecialBonusPack, "DesignPack1");
        // The fourth entry is the same object as originalPack, not a second copy.
        packs.packsTexts = new[] { PackRef(menus.SpecialBonusPack, "Pack1"), PackRef(menus.SpecialBonusPack, "Pack2"), PackRef(menus.SpecialBonusPack, "Pack3"), packs.originalPack };

        GameObject remote = menus.RemoteReward;
        remote.AddComponent<Image>();
        // The close clip is added to the clip list rather than set as the default, and autoplay is
        // off, so it plays only when asked.
        remote.AddComponent<Animation>().clips.Add(new AnimationClip { name = "RemoteRewardClose", length = 0.5f });
        remote.GetComponent<Animation>().playAutomatically = false;
        RemoteRewardMenu box = remote.AddComponent<RemoteRewardMenu>();
        GameObject boxPanel = Obj("Panel", remote);
        box.boxAnimation = Add<SkeletonGraphic>(boxPanel, "Box");
        box.rewardObj = Obj("Reward", boxPanel);
        box.rewardObj.AddComponent<Animator>();
        box.rewardImage = Picture(box.rewardObj, "Icon");
        box.rewardCountText = Label(box.rewardObj, "Count");
        // Two reward kinds: diamonds with no item value set, and a life reward with value 30.
        box.rewardTypes = new[]
        {
            new RewardsItem { itemType = BoxRewardType.Diamond, Icon = Art("gem") },
            new RewardsItem { itemType = BoxRewardType.Life, Icon = Art("life"), itemValue = 30 }
        };
        box.thisType = iTween.EaseType.easeInBack;

        RewardIcon reward = menus.reward.AddComponent<RewardIcon>();
        reward.sprites = Arts("gem", "life");
        reward.icon = Picture(menus.reward, "Icon");
        reward.textinfo = Term(menus.reward, "Info", "");

        Tutorial pages = menus.tutorial.AddComponent<Tutorial>();
        pages.sprites = Arts("tutorial_page_1", "tutorial_page_2", "tutorial_page_3", "tutorial_page_4");
        pages.image = Picture(menus.tutorial, "Page", "tutorial_page_1");
        pages.information = Label(menus.tutorial, "Information");

        TutorialAnimationInfo animations = menus.gametutorial.AddComponent<TutorialAnimationInfo>();
        animations.tutorialAnimation = Add<SkeletonGraphic>(menus.gametutorial, "Animation");
        // Track 0 starts on the looping three_connect animation, which show reports as the
        // skeleton's animation.
        animations.tutorialAnimation.AnimationState.SetAnimation(0, AnimationNames.three_connect.ToString(), true);
        // Thirteen messages, one per AnimationNames value from 0 to 12, each reading "Tutorial "
        // followed by the value's name.
        animations.messages = new string[13];
        for (int i = 0; i < 13; i++)
        {
            animations.messages[i] = "Tutorial " + (AnimationNames)i;
        }
        animations.description = Term(menus.gametutorial, "Description", animations.messages[0]);

        GameObject mapUI = Obj("MapUI");
        menus.removeAdsBtn = Obj("RemoveAds", mapUI);
        menus.specialpackButton = Obj("SpecialPack", mapUI);
        menus.specialpackButtonIcon = menus.specialpackButton.AddComponent<Image>();
        menus.specialpackButtonIcon.sprite = Art("special_pack");
        menus.specialpackSprites = Arts("special_pack", "season_pack");
        // Four map ad buttons replace the empty array that Canvas set.
        menus.mapAdButton = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            menus.mapAdButton[i] = Obj("AdButton" + (i + 1), mapUI);
        }
        menus.crossPromoButton = Obj("CrossPromo", mapUI);
        menus.crosspromo_Icon = menus.crossPromoButton.AddComponent<Image>();
        Text counters = Label(mapUI, "AdCounters");
        // The TestShowScript gets the same Text it sits on as its data.
        counters.gameObject.AddComponent<TestShowScript>().data = counters;
        Term(mapUI, "Title", "Game title").gameObject.AddComponent<NicerOutline>();
        Text status = Term(mapUI, "ServerStatus", "");
        GameObject message = Obj("Message", mapUI);
        GameObject achievements = Obj("Achievements", mapUI);
        Image gpgIcon = Picture(mapUI, "GooglePlay", "gpg_color");
        Image frame = Picture(mapUI, "Frame", "frame");
        GameObject background = Obj("Background");
        RawImage pattern = Add<RawImage>(background, "Pattern");
        RawImage tint = Add<RawImage>(background, "Tint");

        GameObject popups = Obj("Popups");
        VersionDetails version = popups.AddComponent<VersionDetails>();
        version.versionCanvas = Obj("WhatsNew", popups);
        version.versionNumText = Label(version.versionCanvas, "Version");
        version.enterAgeMenu = Obj("Age", popups, false);
        version.ageSlider = Add<Slider>(version.enterAgeMenu, "Slider");
        version.ageText = Label(version.enterAgeMenu, "AgeText");
        version.confirmButton = Add<Button>(version.enterAgeMenu, "Confirm");
        version.confirmButton.interactable = false;
        version.themeMenu = Obj("Halloween", popups, false);

        FacebookManager facebook = Obj("FacebookManager").AddComponent<FacebookManager>();
        facebook.shareUrl = "https://example.com/connect-the-spots";
        facebook.shareTitle = "Connect the spots";
        Obj("MainMenuScript").AddComponent<MainMenuScript>().fb_Button = fbButton;

        InitScript init = Obj("InitScript").AddComponent<InitScript>();
        init.mypacks = new[] { new SpecialPack { maxCount = 1, packName = "Starter Pack" }, new SpecialPack { maxCount = 1, packName = "Super Pack" }, new SpecialPack { maxCount = 2, packName = "Mega Pack" } };
        init.packsValues = new[]
        {
            PackValues("Starter Pack", 300, 30, 1, 1, 1, 1, 1, 1, "SP1_PurchaseCount"),
            PackValues("Super Pack", 500, 60, 2, 2, 2, 2, 2, 2, "SP2_PurchaseCount"),
            PackValues("Mega Pack", 800, 120, 3, 3, 3, 3, 3, 3, "SP3_PurchaseCount"),
            PackValues("Season Pack", 1000, 180, 5, 5, 5, 5, 5, 5, "SP4_PurchaseCount")
        };
        // Only the Season pack, at index 3, gets purchase ids: pack4_full for the full price and
        // pack4_offer for the cut price.
        init.packsValues[3].PackId_Purchase = "pack4_full";
        init.packsValues[3].PackId_Cut_Purchase = "pack4_offer";
        init.crossPromoIcons = new[] { new CrossPromoIcons { packName = "com.example.spotsmatch", icon = Art("spots_match") } };

        LevelManager levels = Obj("LevelManager").AddComponent<LevelManager>();
        levels.gameStatus = GameState.Map;
        levels.gemsProducts = GemProducts();
        levels.InAppIDs = InAppIDs();
        Obj("SoundBase").AddComponent<SoundBase>().click = Clip("click");

        SelectObjects themes = Obj("SelectObjects").AddComponent<SelectObjects>();
        themes.loadingMenu = menus.loading;
        // Fourteen themes, indexed as SelectObjects.Themes 0 to 13. Each theme has a hidden tick
        // under a menu object named after it. Theme 0 gets no pattern texture; the others get
        // "pattern_" plus the theme name.
        themes.ThemeMenutick = new GameObject[14];
        themes.patternTextures = new Texture[14];
        for (int i = 0; i < 14; i++)
        {
            SelectObjects.Themes theme = (SelectObjects.Themes)i;
            themes.ThemeMenutick[i] = Obj("Tick", Obj(theme.ToString(), menus.themeChange), false);
            themes.patternTextures[i] = i == 0 ? null : Pattern("pattern_" + theme);
        }
        themes.patternBG = pattern;
        themes.patternMenuBG = Add<RawImage>(menus.themeChange, "Pattern");
        // Title is found by name under MapUI, so this line must run after Term has created it.
        ColorObject colors = new ColorObject { colorObjs = new[] { mapUI.transform.Find("Title").gameObject, frame.gameObject, tint.gameObject } };
        string[] colorFields = { "theme_white", "theme_snow", "theme_beach", "theme_galaxy", "theme_Ocean", "theme_room", "theme_library", "theme_lab", "theme_Circus", "theme_Outdoor", "theme_airport", "theme_tribal", "theme_halloween", "theme_christmas" };
        for (int i = 0; i < 14; i++)
        {
            // Each theme color field gets a ramp from blue to red. Theme 0 is (0, 0.5, 1, 1), and
            // theme 13 has i/13 = 1, giving (1, 0.5, 0, 1).
            typeof(ColorObject).GetField(colorFields[i]).SetValue(colors, new Color(i / 13f, 0.5f, 1 - i / 13f, 1));
        }
        themes.Color_items = new[] { colors };

        LevelMapDisplayer map = Obj("Map").AddComponent<LevelMapDisplayer>();
        // Two locations of ten buttons each, covering levels 1 to 10 and 11 to 20; levelCount
        // matches the number of buttons made in Location.
        map.mapLocations.Add(new MapLocationInfo { prefab = Location("Location1", 10), levelCount = 10, firstLevel = 1, lastLevel = 10, order = 0 });
        map.mapLocations.Add(new MapLocationInfo { prefab = Location("Location2", 10), levelCount = 10, firstLevel = 11, lastLevel = 20, order = 1 });
        GameObject friends = Obj("Friends", map.gameObject);

        GameObject tiles = Obj("LevelTiles");
        tiles.AddComponent<StoreTranformValues>().levelsObjs = tiles;
        for (int i = 1; i <= 20; i++)
        {
            Level tile = Obj("Level" + i, tiles).AddComponent<Level>();
            // Tiles alternate sides as they climb: Level1 sits at (-120, 150) and Level2 at (120,
            // 300). All three stars on each tile start hidden.
            tile.transform.localPosition = new Vector3(i % 2 == 0 ? 120 : -120, i * 150);
            tile.number = i;
            tile.label = Label(tile.gameObject, "Label");
            tile.lockimage = Obj("Lock", tile.gameObject);
            for (int s = 1; s <= 3; s++)
            {
                Obj("Star" + s, tile.gameObject, false);
            }
            GameObject button = Obj("Button", tile.gameObject);
            // Each tile has two number labels, one on the button and one inside its Frame, each
            // with its own numbering component.
            Label(button, "Number").gameObject.AddComponent<MapLevelNumber>();
            Label(Obj("Frame", button), "Number").gameObject.AddComponent<MapLevelNumber1>();
        }

        Obj("UserUpdatedData").AddComponent<UserUpdatedData>();
        SocialController social = Obj("SocialController").AddComponent<SocialController>();
        // The FriendAvatar template goes through Engine.Prefab and carries an Image that its
        // FriendAvatar component points to.
        GameObject avatar = Engine.Prefab(Obj("FriendAvatar"));
        avatar.AddComponent<FriendAvatar>().image = avatar.AddComponent<Image>();
        social.friendAvatar_ = avatar;
        social.mapFriendsParent = friends;
        social.messageBTn = message;
        social.serverLoadingStatus = status;

        TestGPGMenu gpg = Obj("TestGPGMenu").AddComponent<TestGPGMenu>();
        gpg.AchiveButton = achievements;
        gpg.LoginButton = gpgIcon.gameObject;
        gpg.icon = gpgIcon;
        // The colored sprite is the one already on the icon; "gpg_grey" is kept as the alternative
        // sprite.
        gpg.colorImage = gpgIcon.sprite;
        gpg.grey = Art("gpg_grey");

        GoogleMediationController ads = Obj("GoogleMediationController").AddComponent<GoogleMediationController>();
        // The four ad-unit settings are new objects with no values set.
        ads.INT_levelComplete = new Interstitial_Units();
        ads.INT_levelfailed = new Interstitial_Units();
        ads.RV_Menus = new Rewarded_Units();
        ads.RV_Level = new Rewarded_Units();
        Obj("UnityInAppsIntegration").AddComponent<UnityInAppsIntegration>();
        Obj("InfiniteLifeTimer").AddComponent<InfiniteLifeTimer>();
        Obj("DailyRewardsInterface").AddComponent<DailyRewardsInterface>().dayText = Label(menus.dailyReward, "Day");
        Obj("ToastMessageScript").AddComponent<ToastMessageScript>();
        Obj("ParseInit").AddComponent<ParseInit>();
        Obj("KochavaDemo").AddComponent<KochavaDemo>();
        Obj("TargetHolder").AddComponent<TargetHolder>();
        // This line adds no AudioSource, so the object must already have one once SoundStatus is
        // added for the clip to be set; the Floating object below reads its Animation the same
        // way.
        Obj("Music").AddComponent<SoundStatus>().GetComponent<AudioSource>().clip = Clip("music");
        GameObject thunder = Obj("Thunder");
        thunder.AddComponent<ThunderEffect>();
        thunder.AddComponent<AudioSource>().clip = Clip("thunder");
        AnimationSpeed floating = Obj("Floating").AddComponent<AnimationSpeed>();
        floating.GetComponent<Animation>().clip = new AnimationClip { name = "float", length = 2, loop = true };
        // The float clip is two seconds long and loops, with an offset of 0.5 and timing set to
        // real time.
        floating.offset = 0.5f;
        floating.realTimeScale = true;
        GameObject corners = Obj("Corners");
        Obj("Round", corners).AddComponent<RoundModifier>();
        // The Free corner gets four separate radii; Uniform and OnlyOneEdge get a single radius
        // each.
        Obj("Free", corners).AddComponent<FreeModifier>().Radius = new Vector4(4, 8, 12, 16);
        Obj("Uniform", corners).AddComponent<UniformModifier>().Radius = 8;
        Obj("OnlyOneEdge", corners).AddComponent<OnlyOneEdgeModifier>().Radius = 10;
        // Each corner is sized 200 by 80, and show reports each modifier's radius for that rect.
        foreach (Transform corner in corners.transform)
        {
            ((RectTransform)corner).sizeDelta = new Vector2(200, 80);
        }
    }

    private static SpecialPackRef PackRef(GameObject parent, string name)
    {
        // One label per SpecialPackRef field, each named after its field and assigned by
        // reflection, so every name must match a public field exactly.
        SpecialPackRef pack = Obj(name, parent).AddComponent<SpecialPackRef>();
        foreach (string field in new[] { "packName", "actualPrice", "offerPrice", "offerPercentage", "Gemstxt", "Life_Timetxt", "Bombtxt", "Colorful_bombtxt", "Energytxt", "Extra_movestxt", "Shoveltxt", "Stripstxt" })
        {
            typeof(SpecialPackRef).GetField(field).SetValue(pack, Label(pack.gameObject, field));
        }
        return pack;
    }

    private static SpecialPackValues PackValues(string name, int gems, int lifeTime, int bomb, int colorfulBomb, int energy, int extraMoves, int shovel, int strips, string uniqueIndex)
    {
        // Every pack built here is active and has MaxCount 1. uniqueIndex holds the pack's own
        // key, such as "SP1_PurchaseCount".
        return new SpecialPackValues
        {
            isActive = true, PackName = name, MaxCount = 1, Gems = gems, Life_Time = lifeTime, Bomb = bomb, Colorful_bomb = colorfulBomb,
            Energy = energy, Extra_moves = extraMoves, Shovel = shovel, Strips = strips, uniqueIndex = uniqueIndex
        };
    }

    /// <summary>
    /// A map location prefab: its level buttons and its art for each of the fourteen themes.
    /// </summary>
    private static MapLocation Location(string name, int buttons)
    {
        // The location goes through Engine.Prefab before its children are added, so they end up
        // under the prefab.
        GameObject prefab = Engine.Prefab(Obj(name));
        MapLocation location = prefab.AddComponent<MapLocation>();
        location.themeArt = new GameObject[14];
        for (int i = 0; i < 14; i++)
        {
            // Fourteen hidden art children, one per theme index, named Theme1 to Theme14.
            location.themeArt[i] = Obj("Theme" + (i + 1), prefab, false);
        }
        location.levelButtons = new LevelButton[buttons];
        for (int i = 0; i < buttons; i++)
        {
            LevelButton button = Obj("Button" + (i + 1), prefab).AddComponent<LevelButton>();
            // Buttons alternate sides as they climb: Button1 sits at (-120, 0) and Button2 at
            // (120, 150). Stars and the lock start hidden, and the number is a TextMesh.
            button.transform.localPosition = new Vector3(i % 2 == 0 ? -120 : 120, i * 150);
            button.star1 = Obj("Star1", button.gameObject, false);
            button.star2 = Obj("Star2", button.gameObject, false);
            button.star3 = Obj("Star3", button.gameObject, false);
            button.lockImage = Obj("Lock", button.gameObject, false);
            button.levelNumber = Obj("Number", button.gameObject).AddComponent<TextMesh>();
            location.levelButtons[i] = button;
        }
        return location;
    }

    // ---- a level ----

    public static void Game()
    {
        // The level starts in PrepareGame with a limit of 20 moves, a stars target, and star
        // thresholds of 1000, 2000 and 3000 points.
        LevelManager level = Obj("LevelManager").AddComponent<LevelManager>();
        level.gameStatus = GameState.PrepareGame;
        level.limitType = LIMIT.MOVES;
        level.Limit = 20;
        level.target = Target.STARS;
        level.star1 = 1000;
        level.star2 = 2000;
        level.star3 = 3000;
        level.gemsProducts = GemProducts();
        level.InAppIDs = InAppIDs();
        Obj("SoundBase").AddComponent<SoundBase>().click = Clip("click");
        GameObject canvas;
        CanvasGlobalMenu menus = Canvas(out canvas);
        GameObject labels = Obj("Labels");
        // There are two move counters, one in Labels and one in the pause menu, but only one timer
        // counter.
        menus.movesTxt = new[] { Label(labels, "MovesCount"), Label(menus.menuPause, "MovesCount") };
        menus.timerTxt = new[] { Label(labels, "TimerCount") };

        GameObject field = Obj("GameField");
        // The one-second intro clip carries the end event name "EndAnimGamField".
        field.AddComponent<Animation>().clip = new AnimationClip { name = "GameFieldIntro", length = 1, endEvent = "EndAnimGamField" };
        field.AddComponent<GameFieldAnim>();
        level.squares = new Square[9];
        for (int i = 0; i < 9; i++)
        {
            Square square = Obj("Square" + i, field).AddComponent<Square>();
            // Squares form a 3-by-3 grid two units apart: square i sits at column i % 3 and row i
            // / 3, so square 4 is at (2, -2) in the middle and square 5 is at (4, -2).
            square.transform.localPosition = new Vector3(i % 3 * 2, -(i / 3) * 2);
            square.item = Obj("Item", square.gameObject).AddComponent<Item>();
            square.item.sprRenderer = square.item.gameObject.AddComponent<SpriteRenderer>();
            level.squares[i] = square;
        }
        // Only the middle square gets a cage, with an HP preview of 3 and a CageHP label as its HP
        // text.
        level.squares[4].cageHPPreview = 3;
        Add<Cage>(level.squares[4].gameObject, "Cage").HP = Label(level.squares[4].gameObject, "CageHP");

        Add<Image>(labels, "Background").gameObject.AddComponent<Background>().pictures = Arts("background_1", "background_2");
        Label(labels, "LimitLabel").gameObject.AddComponent<MovesLabel>();
        Term(labels, "LimitTerm", "Moves").gameObject.AddComponent<MovesTime>();
        SwapeTexts_Moves_Sec swap = Obj("MovesOrSeconds", labels).AddComponent<SwapeTexts_Moves_Sec>();
        // The Moves and Seconds labels both start hidden, for the swap component to switch
        // between.
        swap.moves = Term(swap.gameObject, "Moves", "Moves", active: false).gameObject;
        swap.sec = Term(swap.gameObject, "Seconds", "Timer", active: false).gameObject;
        Term(labels, "LevelNumber", "Level number", LocalizationCallBack.TypeofData.LevelNum);
        Term(labels, "TargetScore", "Target score", LocalizationCallBack.TypeofData.TargetScore);
        Term(labels, "TargetDescription", "Get Stars", LocalizationCallBack.TypeofData.TargetDiscription1);

        Help help = Obj("Help").AddComponent<Help>();
        help.parentObj = Obj("Popups", help.gameObject).transform;
        help.blackBackground = Obj("BlackBackground", help.gameObject, false);
        help.hand = Obj("Hand", help.gameObject, false);
        help.blackBoosterBackground = Obj("BlackBoosterBackground", help.gameObject, false);
        help.handBooster = Obj("HandBooster", help.gameObject, false);
        help.tutorialDescription = Term(Obj("Hint", help.gameObject, false), "Description", "");
        help.itemObj = new List<Square>();
        help.extraObj = new List<Square>();
        help.handPattern = new List<int>();
        GameObject boosters = Obj("Boosters", labels);
        help.boosters = new GameObject[3];
        // The same three booster types as on the map; help.boosters[i] holds the icon of
        // boosterTypes[i].
        BoostType[] boosterTypes = { BoostType.Shovel, BoostType.Bomb, BoostType.Energy };
        for (int i = 0; i < 3; i++)
        {
            BoostIcon icon = Obj(boosterTypes[i].ToString(), boosters).AddComponent<BoostIcon>();
            icon.type = boosterTypes[i];
            icon.countText = Label(icon.gameObject, "Count");
            help.boosters[i] = icon.gameObject;
        }
        // Each name is both a public field on Help and the file name of an embedded text under
        // Tutorials/. Index i also pairs with AnimationNames value i for the two step texts made
        // below.
        string[] assets = { "tutTextConnect3", "tutText6toPower", "tutText2PowerwithItems", "tutTextItems", "tutTextShovel", "tutTextSolidBlocks", "tutTextbombPower", "tutTextCollect", "tutTextEnergy", "tutTextBlocks", "tutTextCage", "tutTextVirus", "tutTextBombs" };
        help.tutorialInfo = new List<TutorialInfo>();
        for (int i = 0; i < assets.Length; i++)
        {
            typeof(Help).GetField(assets[i]).SetValue(help, Resource("Tutorials/" + assets[i] + ".txt"));
            string name = ((AnimationNames)i).ToString();
            help.tutorialInfo.Add(new TutorialInfo { info = new[] { "Tutorial step " + name + " 1", "Tutorial step " + name + " 2" } });
        }
        // The tutorial popup starts hidden and serves as help.prefab. Its message types out one
        // letter every 0.05 seconds, with an OK button.
        GameObject popup = Obj("TutorialPopup", help.gameObject, false);
        HelpPopup helpPopup = popup.AddComponent<HelpPopup>();
        helpPopup.skeleton = Add<SkeletonGraphic>(popup, "Animation");
        Text typed = Term(popup, "Message", "Tutorial popup");
        typed.gameObject.AddComponent<TextTyper>().button = Obj("OK", popup);
        typed.GetComponent<TextTyper>().letterPause = 0.05f;
        help.prefab = popup;
    }
}
