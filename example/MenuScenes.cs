/*
 * Builds the loading and menu scenes from the game's own components, plus the sound manager and
 * header that the gameplay scene also uses. LoadingScene adds the loading images and, when none
 * exists, the consent dialog. GameScene builds the main menu, rate-us, daily rewards, level
 * selection, store and about screens, and points the game manager and the ad helper at them. The
 * helper's object stays inactive until every field it needs has been set. Art and sound are named
 * blank sprites and silent clips.
 */
using LanleRex;
using SingleSceneTemplate;
using UnityEngine;
using UnityEngine.UI;
using static Build;

/// <summary>
/// The loading scene and the menu scene, built from the game's own components and wired as the scenes
/// hold them.
/// </summary>
public static class MenuScenes
{
    public static SoundManager SoundManager()
    {
        SoundManager sm = Add<SoundManager>("SoundManager");
        Transform t = sm.transform;
        // Music clips run 60 s (2646000 samples each), the ambiances 20 s and the alert 3 s; the
        // other effects take the default 1 s.
        sm.mainMenu = Sound("Main Menu Music", t, 60f);
        sm.gamePlay = Sound("Gameplay Music", t, 60f);
        sm.loading = Sound("Loading Music", t, 60f);
        sm.buttonClick = Sound("Button Click", t);
        sm.levelFail = Sound("Level Fail", t);
        sm.levelComplete = Sound("Level Complete", t);
        sm.scratch = Sound("Scratch", t);
        sm.alert = Sound("Alert", t, 3f);
        sm.headShot = Sound("Head Shot", t);
        sm.bodyShot = Sound("Body Shot", t);
        sm.glassBreak = Sound("Glass Break", t);
        sm.dialogBox = Sound("Dialog Box", t);
        sm.fire = Sound("Fire", t);
        sm.slowMo = Sound("Slow Motion", t);
        sm.stampSound = Sound("Stamp", t);
        // Three hit sounds, Human Hit 1 to 3.
        sm.humanHitSounds = Each(3, i => Sound("Human Hit " + (i + 1), t));
        sm.sirenAmbiance = Sound("Siren Ambiance", t, 20f);
        sm.helicopterAmbiance = Sound("Helicopter Ambiance", t, 20f);
        return sm;
    }

    public static void LoadingScene()
    {
        // Each scene builder makes its own SoundManager.
        SoundManager();
        LoadingScene loading = Add<LoadingScene>("Loading");
        // Three inactive loading images.
        loading.LoadingImages = Each(3, i => Add<Image>("Loading Image " + (i + 1), loading.transform, false).gameObject);
        // Skipped when an active ConsentScript is already found, so a second consent object is not
        // added.
        if (Object.FindObjectOfType<ConsentScript>() == null)
            Consent();
    }

    static void Consent()
    {
        ConsentScript consent = Add<ConsentScript>("Consent");
        Transform t = consent.transform;
        // Eleven privacy policy strings, one for each index cast to ConsentScript.brand.
        consent.privacyPolicyLink = Each(11, i => "https://studio.example/privacy/" + (ConsentScript.brand)i);
        consent.dialog = Make("Consent Dialog", t, false);
        consent.bg = consent.dialog.AddComponent<Image>();
        // The consent fields hold each button's Image rather than the Button itself.
        consent.okButton = Button("Yes", consent.dialog.transform, consent.Yes).GetComponent<Image>();
        consent.noButton = Button("No", consent.dialog.transform, consent.No).GetComponent<Image>();
        consent.privacyButton = Button("Privacy Policy", consent.dialog.transform, consent.openPrivacyPolicy).GetComponent<Image>();
        consent.NoDialog = Make("Decline Dialog", t, false);
        Button("Decline", consent.NoDialog.transform, consent.Decline);
        // Five dialog sprites, five OK sprites and five privacy sprites follow, each blank and
        // named.
        consent.group1Dialog = new Sprite { name = "Group 1 Dialog" };
        consent.group2Dialog = new Sprite { name = "Group 2 Dialog" };
        consent.tenlogixDialog = new Sprite { name = "Tenlogix Dialog" };
        consent.theGameFeastDialog = new Sprite { name = "GameFeast Dialog" };
        consent.pelderixDialog = new Sprite { name = "Pelderix Dialog" };
        consent.group1okButton = new Sprite { name = "Group 1 OK" };
        consent.group2okButton = new Sprite { name = "Group 2 OK" };
        consent.tenlogixokButton = new Sprite { name = "Tenlogix OK" };
        consent.GameFeastokButton = new Sprite { name = "GameFeast OK" };
        consent.GssokButton = new Sprite { name = "Pelderix OK" };
        consent.group1privacyButton = new Sprite { name = "Group 1 Privacy" };
        consent.group2privacyButton = new Sprite { name = "Group 2 Privacy" };
        consent.tenlogixprivacyButton = new Sprite { name = "Tenlogix Privacy" };
        consent.gameFeastprivacyButton = new Sprite { name = "GameFeast Privacy" };
        consent.GssprivacyButton = new Sprite { name = "Pelderix Privacy" };
    }

    public static void GameScene()
    {
        SoundManager();
        GameManager manager = Add<GameManager>("GameManager");
        // The helper starts inactive, so its components wait for the activation on the last line,
        // when all its button and handler fields are set.
        PELDERIXAdSdkHelper helper = Add<PELDERIXAdSdkHelper>("AdSdkHelper", null, false);
        Transform canvas = Make("Canvas").transform;

        // With a helper, the header also gets the settings panel and the coin dialog.
        HeaderFooter header = Header(canvas, helper);

        MainMenu menu = Add<MainMenu>("Main Menu", canvas, false);
        manager._mainMenuObj = menu;
        manager._mainMenuOverlay = Make("Main Menu Overlay", canvas, false);
        // The main menu buttons pass 0 to 3 to one handler.
        Button("Levels", menu.transform, () => menu.buttonClick(0));
        Button("About", menu.transform, () => menu.buttonClick(1));
        Button("Achievements", menu.transform, () => menu.buttonClick(2));
        Button("Leaderboards", menu.transform, () => menu.buttonClick(3));
        // The helper keeps these button objects.
        helper.removeAdsButton = Button("Remove Ads", menu.transform, () => helper.InAppPurchase(Constants.removeAdsInApp)).gameObject;
        helper.unlockEverythingButton = Button("Unlock Everything", menu.transform, () => helper.InAppPurchase(Constants.unlockEverything)).gameObject;
        RateUs rateUs = Add<RateUs>("Rate Us", canvas, false);
        menu.rateUs = rateUs.gameObject;
        Button("Rate Now", rateUs.transform, rateUs.RateUsClicked);
        Button("Not Now", rateUs.transform, rateUs.NotNowClicked);
        Button("Never", rateUs.transform, rateUs.NeverClicked);
        DailyRewards rewards = Add<DailyRewards>("Daily Rewards", canvas, false);
        // A for loop's variable is shared by all iterations, so claimed copies day for the lambda;
        // without it every button would claim day 8.
        for (int day = 1; day <= 7; day++)
        {
            int claimed = day;
            // Rewards grow by 50 a day: day 1 gives 50 and day 7 gives 350.
            rewards.rewards.Add(new Reward { unit = "Coins", reward = 50 * day });
            Button("Day " + day, rewards.transform, () => rewards.ClaimPrize(claimed));
        }
        rewards.gameObject.AddComponent<IntegrationDailyRewards>();
        Button("Close Rewards", rewards.transform, () => rewards.gameObject.SetActive(false));
        // The daily bonus button shows the rewards panel, and Close Rewards hides it.
        menu.dailyBonusButton = Button("Daily Bonus", menu.transform, () => rewards.gameObject.SetActive(true)).gameObject;
        menu.dailyBonusButton.AddComponent<Animation>();

        // Both screens get the helper, which is pointed back at them.
        manager._levelSelectionObj = LevelSelection(canvas, helper);
        manager._storeObj = Store(canvas, helper);

        AboutUS about = Add<AboutUS>("About Us", canvas, false);
        manager._aboutUS = about;
        menu.aboutUs = about.gameObject;
        string[] pages = { "Facebook", "Google Plus", "Twitter", "YouTube", "Privacy" };
        for (int i = 0; i < pages.Length; i++)
        {
            // page copies i for the same reason as claimed above, so the five links pass 0 to 4.
            int page = i;
            Button(pages[i], about.transform, () => about.btnAction(page));
        }
        Button("More Games", about.transform, () => about.buttonClick(0));
        Button("Back", about.transform, () => about.buttonClick(1));

        // The four screens, in this order, each get an inactive header child and footer child, so
        // child 0 is Main Menu and child 3 is About.
        string[] screens = { "Main Menu", "Levels", "Store", "About" };
        manager._screenSpecificHeader = Make("Screen Header", canvas).transform;
        manager._screenSpecificFooter = Make("Screen Footer", canvas).transform;
        foreach (string screen in screens)
        {
            Make(screen + " Header", manager._screenSpecificHeader, false);
            Make(screen + " Footer", manager._screenSpecificFooter, false);
        }
        // Activated last, once all its fields are set.
        helper.gameObject.SetActive(true);
    }

    /// <summary>The coins and xp, with the settings panel and the coin dialog they open.</summary>
    public static HeaderFooter Header(Transform canvas, PELDERIXAdSdkHelper helper)
    {
        HeaderFooter header = Add<HeaderFooter>("Header", canvas);
        header.coinsText = Text("Coins", header.transform);
        header.xpText = Text("XP", header.transform);
        // The gameplay scene passes null, and the header then has only its texts.
        if (helper == null)
            return header;
        Button("Settings", header.transform, header.SettingsButtonClicked);
        Button("More Coins", header.transform, header.MoreCashButtonClicked);

        MySettings settings = Add<MySettings>("Settings Panel", canvas, false);
        header.settings = settings.gameObject;
        // Slider changes call these parameterless handlers.
        settings.musicSlider = Slider("Music", settings.transform, settings.MusicSliderValueChanged);
        settings.soundSlider = Slider("Sound", settings.transform, settings.SoundSliderValueChanged);
        settings.qualitySlider = Slider("Quality", settings.transform, settings.QualitySliderValueChanged);
        Button("Close Settings", settings.transform, settings.CrossButtonClicked);

        CoinScript coins = Add<CoinScript>("Coin Dialog", canvas, false);
        header.coinDialog = coins.gameObject;
        // The three packs go by their in-app constants, and Free Coins passes 0 to the video call.
        Button("Coin Pack 1", coins.transform, () => helper.InAppPurchase(Constants.coinPack1InApp));
        Button("Coin Pack 2", coins.transform, () => helper.InAppPurchase(Constants.coinPack2InApp));
        Button("Coin Pack 3", coins.transform, () => helper.InAppPurchase(Constants.coinPack3InApp));
        Button("Free Coins", coins.transform, () => helper.WatchVideoButtonClicked(0));
        Button("Close Coins", coins.transform, coins.CrossButtonClicked);
        return header;
    }

    /// <summary>
    /// Chapters of noOfLevelsInChapter levels. A chapter's children: 0 highlight, 1 lock, 2 unlock
    /// stamp; a level's: 0 marker, 1 done, 2 lock.
    /// </summary>
    static LevelSelection LevelSelection(Transform canvas, PELDERIXAdSdkHelper helper)
    {
        LevelSelection ls = Add<LevelSelection>("Level Selection", canvas, false);
        helper.levelSelectionHandler = ls;
        Transform t = ls.transform;
        // Five levels make a chapter. Integer division drops leftovers, so 30 levels give 6
        // chapters and so would 32, whose last two levels would find no chapter holder below.
        ls.noOfLevelsInChapter = 5;
        ls.noOfChapters = SessionManager.totalLevels / ls.noOfLevelsInChapter;
        // Chapter i is placed at x = -400 * i, so chapter 3 (i = 2) is at -800.
        ls.posz = Each(ls.noOfChapters, i => new Vector2(-400f * i, 0f));
        ls.chaptersScrollView = Animated("Chapters Scroll View", t).transform;
        GameObject chapters = Make("Chapters", ls.chaptersScrollView);
        // Adding a RectTransform replaces the object's plain Transform in place.
        chapters.AddComponent<RectTransform>();
        ls.chaptersTransform = chapters.transform;
        ls.levelsTransform = Make("Levels", t, false).transform;
        // This chapter loop also makes each chapter's level holder, which the level loop needs, so
        // it must run first.
        ls.chaptersData = Each(ls.noOfChapters, c =>
        {
            // c is the lambda's own parameter, so each button keeps its own chapter.
            Transform chapter = Button("Chapter " + (c + 1), chapters.transform, () => ls.ChapterClicked(c)).transform;
            // The children come in the order the summary gives: Selected 0, Locked 1, Unlocked
            // Stamp 2. The stamp sound fires 0.2 s into its clip.
            Make("Selected", chapter, false);
            Make("Locked", chapter, false);
            Clip(Make("Unlocked Stamp", chapter, false), ("PlayStampSound", 0.2f)).AddComponent<PlaySound>();
            Make("Chapter " + (c + 1) + " Levels", ls.levelsTransform, false);
            return chapter;
        });
        ls.levelsData = Each(SessionManager.totalLevels, i =>
        {
            // Level i goes under holder i / 5, so level index 7 lands in chapter holder 1.
            Transform level = Button("Level " + (i + 1), ls.levelsTransform.GetChild(i / ls.noOfLevelsInChapter), () => ls.LevelClicked(i)).transform;
            Animated("Selected", level, false);
            Make("Done", level, false);
            Make("Locked", level, false);
            return level;
        });
        ls.levelsInfo = Make("Level Info", t, false).transform;
        ls.xpText = Text("XP", ls.levelsInfo);
        ls.coinsText = Text("Coins", ls.levelsInfo);
        ls.recommendedWeapon = Make("Recommended Weapon", ls.levelsInfo).transform;
        // Four inactive gun markers sit under the recommended weapon.
        for (int i = 0; i < 4; i++)
            Make("Gun " + (i + 1), ls.recommendedWeapon, false);
        // Play starts non-interactable, so Host.Click skips it until something makes it
        // interactable.
        ls.playButton = Button("Play", ls.levelsInfo, () => ls.buttonClick(0));
        ls.playButton.interactable = false;
        // buttonClick takes 0 for Play, 1 for the store and 2 for Back.
        Button("Back", t, () => ls.buttonClick(2));
        ls.unlockAllButton = Button("Unlock All Levels", t, () => helper.InAppPurchase(Constants.unlockAllLevelsInApp)).gameObject;
        helper.unlockAllLevelsButton = ls.unlockAllButton;
        ls.recommendedGun = Make("Recommended Gun", t, false);
        Button("Open Store", ls.recommendedGun.transform, () => ls.buttonClick(1));
        Button("Play Anyway", ls.recommendedGun.transform, ls.PlayClicked);
        ls.chapterLocked = Make("Chapter Locked", t, false);
        Button("OK", ls.chapterLocked.transform, ls.ChapterLockedOkClicked);
        ls.levelLocked = Make("Level Locked", t, false);
        Button("OK", ls.levelLocked.transform, ls.LevelLockedOkClicked);
        // The level-locked dialog offers a video as well as OK.
        Button("Watch Video", ls.levelLocked.transform, ls.WatchVideoClicked);
        return ls;
    }

    /// <summary>Four guns; each gun's info holds the arrows that lead on from it, so none leads past the ends.</summary>
    static Store Store(Transform canvas, PELDERIXAdSdkHelper helper)
    {
        Store store = Add<Store>("Store", canvas, false);
        helper.weaponSelectionHandler = store;
        Transform t = store.transform;
        // Gun 1 costs 0, and each later gun costs 1000 more.
        store.gunsCost = new[] { 0, 1000, 2000, 3000 };
        store._weaponsArray = Each(4, i =>
        {
            Rotate turntable = Add<Rotate>("Gun Model " + (i + 1), t, false);
            // Each model turns about the up axis at speed 30.
            turntable.rot = Vector3.up;
            turntable.speed = 30f;
            return turntable.gameObject;
        });
        store._highlightedArr = Each(4, i => Make("Gun Highlight " + (i + 1), t, false));
        store._weaponInfo = Each(4, i =>
        {
            GameObject info = Make("Gun Info " + (i + 1), t, false);
            // Gun 1's info has no Previous arrow and Gun 4's has no Next, so no arrow leads past
            // the first or last gun.
            if (i > 0)
                Button("Previous", info.transform, store.nextBackWeapon, Constants.TAG_BTN_STORE_PREV_WEPN);
            if (i < 3)
                Button("Next", info.transform, store.nextBackWeapon, Constants.TAG_BTN_STORE_NEXT_WEPN);
            return info;
        });
        for (int i = 0; i < 4; i++)
        {
            // gun copies i for the lambda, as in the other for loops.
            int gun = i;
            Button("Gun " + (i + 1), t, () => store.JumpOnRequiredGun(gun));
        }
        // Buy, Equip and Equipped start hidden. Equipped has no handler, and Buy Now sits inside
        // Buy.
        store._buyButton = Button("Buy", t, store.BuyClicked, active: false).gameObject;
        Button("Buy Now", store._buyButton.transform, store.purchaseButtonAction);
        store._equipButton = Button("Equip", t, store.EquipButtonAction, active: false).gameObject;
        store._equippedButton = Button("Equipped", t, (UnityEngine.Events.UnityAction)null, active: false).gameObject;
        store._costImage = Make("Cost", t, false);
        store._costText = Text("Cost Text", store._costImage.transform);
        store._unlockAllButton = Button("Unlock All Guns", t, () => helper.InAppPurchase(Constants.unlockAllGunsInApp)).gameObject;
        helper.unlockAllGunsButton = store._unlockAllButton;
        // Each dialog starts hidden, with its own buttons.
        store.buyCanvas = Make("Buy Dialog", t, false);
        Button("Yes", store.buyCanvas.transform, store.BuyYesClicked);
        Button("No", store.buyCanvas.transform, store.BuyNoClicked);
        store.notEnoughCoinsCanvas = Make("Not Enough Coins", t, false);
        Button("OK", store.notEnoughCoinsCanvas.transform, store.OkNotEnoughCoinsClicked);
        store.gunPurchasedCanvas = Make("Gun Purchased", t, false);
        Button("OK", store.gunPurchasedCanvas.transform, store.OkPurchasedGunClicked);
        // The store passes 0 for Play and 2 for Back, the same numbers level selection uses.
        Button("Play", t, () => store.buttonClick(0));
        Button("Back", t, () => store.buttonClick(2));
        return store;
    }
}
