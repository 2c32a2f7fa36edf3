using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;

/// <summary>
/// The host's part: builds in code the scene the game's objects would be loaded from (the canvas
/// with every panel GameCtrl.Init finds, the main screen GameMain holds, the prefabs GameCtrl and
/// EffectsManager instantiate), all off, then switches it on so Awake sees filled objects.
/// </summary>
public static class SceneBuilder
{
    /// <summary>
    /// Holder for prefabs. It stays switched off, so objects under it never wake, and Show skips it
    /// by name.
    /// </summary>
    static Transform _prefabs;

    static readonly string[] Panels =
    {
        "WithdrawUI", "WithdrawalsRecordUI", "LoadingUI", "SettingUI", "UserAgreementUI", "PrivacyPolicyUI",
        "AccountCancellationUI", "WXLoadingUI", "FruitMarketUI", "SunCollectUI", "AppleCollectUI", "HowToPlayUI",
        "ReceiveCompleteUI", "SunCollectCompleteUI", "SignOutUI", "DailySignInUI", "InsterRedEnvelopeUI",
        "OnlineRedEnvelopeUI", "NutritionUI", "NutritionCompleteUI",
    };

    public static GameMain Build()
    {
        // Array sizes are registered before any Fill below. goldenSA and redSA need 4 because
        // Apple indexes them by GrowState, which has four values.
        SceneStandIn.ArrayCounts["goldenSA"] = 4;
        SceneStandIn.ArrayCounts["redSA"] = 4;
        SceneStandIn.ArrayCounts["leafSA"] = 3;
        // Matches the three receive items built under ReceiveCompleteUI.
        SceneStandIn.ArrayCounts["receiveItemA"] = 3;
        SceneStandIn.ArrayCounts["spRates"] = 3;

        _prefabs = SceneStandIn.Child(null, "Prefabs", false).transform;

        var canvas = SceneStandIn.Child(null, "MainCanvas", false);
        // The canvas and the menu take a 1080x1920 portrait screen.
        Size(canvas, 1080, 1920);
        var menu = SceneStandIn.Child(SceneStandIn.Child(canvas.transform, "MainUIGroup").transform, "GameMenu");
        Size(menu, 1080, 1920);
        foreach (var name in Panels)
        {
            BuildPanel(canvas.transform, name);
        }
        var help = SceneStandIn.Create<HelpUI>("HelpUI", canvas.transform, false);
        var mask = SceneStandIn.Child(canvas.transform, "EffectsMask");

        var gameMain = BuildMainScreen(canvas, menu, mask);
        var gameCtrl = BuildGameCtrl(canvas, help);
        var effects = BuildEffects();
        var audio = SceneStandIn.Create<AudioCtrl>("AudioCtrl", null);
        audio.audioSource = audio.gameObject.AddComponent<AudioSource>();

        // Awake runs when an object first becomes active, so these objects wake in this order,
        // each after all its fields are set. The canvas goes last and wakes only the children that
        // are already on.
        gameCtrl.gameObject.SetActive(true);
        effects.gameObject.SetActive(true);
        gameMain.gameObject.SetActive(true);
        canvas.SetActive(true);
        return gameMain;
    }

    /// <summary>
    /// Only for objects that have a RectTransform; the cast throws otherwise.
    /// </summary>
    static void Size(GameObject g, float width, float height)
    {
        ((RectTransform)g.transform).sizeDelta = new Vector2(width, height);
    }

    /// <summary>Moves an object out of the scene into the switched-off holder prefabs live in.</summary>
    static T Prefab<T>(T obj) where T : Object
    {
        // Anything that is not a GameObject must be a Component, or the cast throws.
        var t = obj is GameObject g ? g.transform : ((Component)(Object)obj).transform;
        // false keeps the local position, rotation and scale.
        t.SetParent(_prefabs, false);
        return obj;
    }

    static T Fitted<T>(T c) where T : Component
    {
        c.gameObject.AddComponent<ContentSizeFitter>();
        return c;
    }

    static void BuildPanel(Transform canvas, string name)
    {
        var panel = SceneStandIn.Child(canvas, name, false);
        // Panels start off and are opened later through GameCtrl.
        panel.SetActive(false);
        switch (name)
        {
            case "WithdrawUI":
                var cash = panel.AddComponent<CashUI>();
                cash.objCashCoupon = BuildCashPage<ContentCashCoupon, PadCashCoupon>(panel.transform, "objCashCoupon");
                cash.objCashNormal = BuildCashPage<ContentCashNormal, PadCashNormal>(panel.transform, "objCashNormal");
                SceneStandIn.Fill(cash);
                break;
            case "WithdrawalsRecordUI":
                var records = panel.AddComponent<WithdrawalsRecordUI>();
                // The order gives the index in objRecordPanelA: 0 is withdrawPanel, 1 is
                // goldPanel.
                records.objRecordPanelA = new[] { "withdrawPanel", "goldPanel" }.Select(n =>
                {
                    var recordPanel = SceneStandIn.Child(panel.transform, n).AddComponent<WithdrawRecordPanel>();
                    var scrollView = SceneStandIn.Child(recordPanel.transform, "scrollView");
                    scrollView.AddComponent<WithdrawalsRecordPanelScrollView>();
                    var scrollRect = scrollView.AddComponent<ScrollRect>();
                    scrollRect.content = (RectTransform)SceneStandIn.Child(scrollView.transform, "content").transform;
                    scrollRect.content.gameObject.AddComponent<VerticalLayoutGroup>();
                    return recordPanel;
                }).ToArray();
                var recordItem = SceneStandIn.Create<WithdrawRecordItem>("prefabRecordItem", null, false);
                records.prefabRecordItem = Prefab(recordItem).gameObject;
                // Switched on only after the move under the holder. The object is then on itself
                // but stays off in the hierarchy, while copies made from it start active.
                // applePrf, the toasts and the sunshine group follow the same pattern.
                recordItem.gameObject.SetActive(true);
                SceneStandIn.Fill(records);
                break;
            case "LoadingUI":
                SceneStandIn.Child(panel.transform, "progress").AddComponent<Slider>();
                break;
            case "FruitMarketUI":
                // Add must leave redSellApplePanel set, since it is used at once.
                SceneStandIn.Add<FruitMarketUI>(panel).redSellApplePanel.appleType = Apple.AppleType.red;
                break;
            case "AppleCollectUI":
                // 场景里关闭按钮接到 OnClickCloseBtn
                var appleCollect = SceneStandIn.Add<AppleCollectUI>(panel);
                SceneStandIn.Create<Button>("closeBtn", panel.transform).onClick.AddListener(appleCollect.OnClickCloseBtn);
                break;
            case "SunCollectUI":
                var sunCollect = panel.AddComponent<SunCollectUI>();
                sunCollect.objCollectInfo = Fitted(SceneStandIn.Child(panel.transform, "objCollectInfo").transform).gameObject;
                SceneStandIn.Fill(sunCollect);
                break;
            case "HowToPlayUI":
                // 第一页放 ok1Btn，第二页放 ok2Btn
                var howToPlay = panel.AddComponent<HowToPlayUI>();
                howToPlay.infoGroupA = new[] { SceneStandIn.Child(panel.transform, "infoGroupA0"), SceneStandIn.Child(panel.transform, "infoGroupA1") };
                howToPlay.ok1Btn = SceneStandIn.Create<Button>("ok1Btn", howToPlay.infoGroupA[0].transform);
                howToPlay.ok2Btn = SceneStandIn.Create<Button>("ok2Btn", howToPlay.infoGroupA[1].transform);
                howToPlay.nextTimeGroup = SceneStandIn.Child(panel.transform, "nextTimeGroup");
                howToPlay.nextTimeText = SceneStandIn.Create<Text>("nextTimeText", howToPlay.nextTimeGroup.transform);
                SceneStandIn.Fill(howToPlay);
                // GuideMask must keep this name and place, because BuildGameCtrl looks it up as
                // "HowToPlayUI/GuideMask".
                SceneStandIn.Child(panel.transform, "GuideMask");
                break;
            case "ReceiveCompleteUI":
                var receive = panel.AddComponent<ReceiveCompleteUI>();
                var dlg = SceneStandIn.Child(panel.transform, "dlg").transform;
                receive.objReceiveInfo = Fitted(SceneStandIn.Child(dlg, "objReceiveInfo").transform).gameObject;
                // Three items, as registered for receiveItemA in Build.
                receive.receiveItemA = Enumerable.Range(0, 3)
                    .Select(i => SceneStandIn.Create<ReceiveItem>("receiveItem" + i, receive.objReceiveInfo.transform)).ToArray();
                SceneStandIn.Fill(receive);
                break;
            case "DailySignInUI":
                var signIn = panel.AddComponent<DailySignInUI>();
                signIn.signInItemGroup = SceneStandIn.Child(panel.transform, "signInItemGroup");
                // Numbered from 1: signInItem1 to signInItem7.
                for (int i = 1; i <= 7; i++)
                {
                    SceneStandIn.Create<SignInItem>("signInItem" + i, signIn.signInItemGroup.transform);
                }
                SceneStandIn.Fill(signIn);
                break;
            case "NutritionUI":
                var nutrition = panel.AddComponent<NutritionUI>();
                nutrition.aDUpBtn = SceneStandIn.Create<Button>("aDUpBtn", panel.transform);
                nutrition.normalUpBtn = SceneStandIn.Create<Button>("normalUpBtn", panel.transform);
                // ButtonClickInterval reads the Button on its object in Awake, so the Button is
                // created first.
                nutrition.aDUpBtn.gameObject.AddComponent<ButtonClickInterval>();
                nutrition.normalUpBtn.gameObject.AddComponent<ButtonClickInterval>();
                SceneStandIn.Fill(nutrition);
                break;
            default:
                // 其余面板只有一个同名脚本
                SceneStandIn.Fill(panel.AddComponent(typeof(GameMain).Assembly.GetType(name)));
                break;
        }
    }

    /// <summary>A withdrawal page: the user's pad, and the cash pad with its list of items.</summary>
    static GameObject BuildCashPage<TContent, TPad>(Transform panel, string name) where TContent : Component where TPad : Component
    {
        var page = Fitted(SceneStandIn.Child(panel, name).transform).gameObject;
        var content = page.AddComponent<TContent>();
        var userInfo = SceneStandIn.Child(page.transform, "objUserInfoPad").AddComponent<PadUserInfo>();
        userInfo.objGoldInfo = Fitted(SceneStandIn.Child(userInfo.transform, "objGoldInfo").transform).gameObject;
        SceneStandIn.Fill(userInfo);
        var cashPad = Fitted(SceneStandIn.Child(page.transform, "objCashPad").transform).gameObject;
        var pad = cashPad.AddComponent<TPad>();
        var list = SceneStandIn.Child(cashPad.transform, "normalCashListObj");
        // Four cash items per list.
        for (int i = 0; i < 4; i++)
        {
            SceneStandIn.Create<CashItem>("cashItem" + i, list.transform);
        }
        typeof(TPad).GetField("normalCashListObj").SetValue(pad, list);
        SceneStandIn.Fill(pad);
        typeof(TContent).GetField("objUserInfoPad").SetValue(content, userInfo.gameObject);
        typeof(TContent).GetField("objCashPad").SetValue(content, cashPad);
        SceneStandIn.Fill(content);
        return page;
    }

    static GameMain BuildMainScreen(GameObject canvas, GameObject menu, GameObject mask)
    {
        var gameMain = SceneStandIn.Child(null, "GameMain", false).AddComponent<GameMain>();
        gameMain.mainCanvas = canvas;
        gameMain.gameMenu = menu;
        gameMain.effectsMask = mask;
        gameMain.gameView = SceneStandIn.Child(menu.transform, "gameView");
        gameMain.treeBg = (RectTransform)SceneStandIn.Child(gameMain.gameView.transform, "treeBg").transform;
        // Apples are instantiated under treeBg, so this size is the area they are placed in.
        gameMain.treeBg.sizeDelta = new Vector2(1080, 1200);
        gameMain.appleTimeBarGroup = SceneStandIn.Child(gameMain.gameView.transform, "appleTimeBarGroup");
        gameMain.numInfo = SceneStandIn.Child(menu.transform, "numInfo");
        SceneStandIn.Child(gameMain.numInfo.transform, "coinImage");
        gameMain.CoinText = SceneStandIn.Create<Text>("CoinText", gameMain.numInfo.transform);
        gameMain.mainUICoinIcon = SceneStandIn.Child(gameMain.numInfo.transform, "mainUICoinIcon");
        gameMain.mainUIAppleIcon = SceneStandIn.Child(gameMain.numInfo.transform, "mainUIAppleIcon");
        gameMain.goldenNutritionBtn = MainButton<NutritionBtn>(menu, "goldenNutritionBtn");
        gameMain.redNutritionBtn = MainButton<NutritionBtn>(menu, "redNutritionBtn");
        // Each NutritionBtn's btn is the Button that MainButton added to the same object.
        gameMain.goldenNutritionBtn.btn = gameMain.goldenNutritionBtn.GetComponent<Button>();
        gameMain.redNutritionBtn.btn = gameMain.redNutritionBtn.GetComponent<Button>();
        gameMain.onlineREBtn = MainButton<OnlineREBtn>(menu, "onlineREBtn");
        gameMain.insterREBtn = MainButton<InsterREBtn>(menu, "insterREBtn");
        foreach (var btn in new Component[] { gameMain.goldenNutritionBtn, gameMain.redNutritionBtn, gameMain.onlineREBtn, gameMain.insterREBtn })
        {
            SceneStandIn.Fill(btn);
        }
        foreach (var name in new[] { "marketBtn", "withdrawBtn", "dailySignInBtn", "sunHeapBtn" })
        {
            // Each name must match a public Button field of GameMain.
            typeof(GameMain).GetField(name).SetValue(gameMain, SceneStandIn.Create<Button>(name, menu.transform));
        }
        // The count sits under sunHeapBtn, so hiding the button when no sunshine is left hides the
        // count too.
        gameMain.sunHeapText = SceneStandIn.Create<Text>("sunHeapText", gameMain.sunHeapBtn.transform);
        SceneStandIn.Create<UpTaskBtn>("UpTaskBtn", SceneStandIn.Child(menu.transform, "UpTaskGroup").transform).gameObject.AddComponent<Button>();
        SceneStandIn.Create<ShanhuBtn>("ShanhuBtn", SceneStandIn.Child(menu.transform, "ShanhuGroup").transform).gameObject.AddComponent<Button>();
        SceneStandIn.Create<MoreRewardBar>("MoreRewardBar", menu.transform);

        var apple = SceneStandIn.Child(null, "applePrf", false);
        // Apple needs both components: Start takes the Button and Refresh takes the Image.
        apple.AddComponent<Image>();
        apple.AddComponent<Button>();
        gameMain.applePrf = Prefab(SceneStandIn.Add<Apple>(apple));
        apple.SetActive(true);
        SceneStandIn.Fill(gameMain);
        return gameMain;
    }

    static T MainButton<T>(GameObject menu, string name) where T : Component
    {
        var g = SceneStandIn.Child(menu.transform, name);
        g.AddComponent<Button>();
        return g.AddComponent<T>();
    }

    static GameCtrl BuildGameCtrl(GameObject canvas, HelpUI help)
    {
        var gameCtrl = SceneStandIn.Child(null, "GameCtrl", false).AddComponent<GameCtrl>();
        gameCtrl.helpUI = help;
        var toast = SceneStandIn.Child(null, "toastUIPrf", false);
        toast.AddComponent<CanvasGroup>();
        toast.AddComponent<ToastUI>().toast = toast;
        SceneStandIn.Fill(toast.GetComponent<ToastUI>());
        gameCtrl.toastUIPrf = Prefab(toast);
        toast.SetActive(true);
        var topToast = SceneStandIn.Child(null, "topToastUIPrf", false);
        topToast.AddComponent<CanvasGroup>();
        gameCtrl.topToastUIPrf = topToast.AddComponent<TopToastUI>();
        gameCtrl.topToastUIPrf.toast = topToast;
        SceneStandIn.Fill(gameCtrl.topToastUIPrf);
        Prefab(topToast);
        topToast.SetActive(true);
        // GameObject fields that are still unset are bound to the canvas child whose name matches,
        // ignoring case. Only direct children are searched, and a field without a match stays
        // null.
        foreach (var f in typeof(GameCtrl).GetFields().Where(f => f.FieldType == typeof(GameObject) && f.GetValue(gameCtrl) == null))
        {
            f.SetValue(gameCtrl, canvas.transform.Cast<Transform>().FirstOrDefault(t => t.name.ToLower() == f.Name.ToLower())?.gameObject);
        }
        // GuideMask is nested one level down, so the direct-child search above cannot find it.
        gameCtrl.guideMask = canvas.transform.Find("HowToPlayUI/GuideMask").gameObject;
        SceneStandIn.Fill(gameCtrl);
        // 运行时字段，场景里为空
        Object.DestroyImmediate(gameCtrl.laseTopToast.gameObject);
        gameCtrl.laseTopToast = null;
        return gameCtrl;
    }

    static EffectsManager BuildEffects()
    {
        var effects = SceneStandIn.Child(null, "EffectsManager", false).AddComponent<EffectsManager>();
        var group = SceneStandIn.Child(null, "fullSunshineEffectGroup", false);
        // bg stays off inside the group.
        SceneStandIn.Child(group.transform, "bg", false);
        SceneStandIn.Create<SkeletonGraphic>("sunshine", group.transform);
        effects.fullSunshineEffectGroup = Prefab(group);
        group.SetActive(true);
        SceneStandIn.Fill(effects);
        // Fill must come first, because these fields are read here and moved under the holder.
        foreach (var prefab in new Component[] { effects.appleChangeEffect, effects.leafPrf, effects.bubbleTipsPrf, effects.nutritionREffectPrf, effects.nutritionYEffectPrf })
        {
            Prefab(prefab);
        }
        // Added after the move, on the prefabs themselves, so every copy carries these components.
        effects.leafPrf.gameObject.AddComponent<Image>();
        effects.nutritionREffectPrf.gameObject.AddComponent<Animator>();
        effects.nutritionYEffectPrf.gameObject.AddComponent<Animator>();
        foreach (var prefab in new[] { effects.addWaterTextPrf, effects.addAppleTextPrf, effects.addCoinTextPrf, effects.subSunshineTextPrf })
        {
            // Each floating-text prefab gets a Text.
            Prefab(prefab).AddComponent<Text>();
        }
        foreach (var prefab in new[] { effects.sunshineEffectPrf, effects.flyCoinPrf, effects.flyApplePrf })
        {
            Prefab(prefab);
        }
        return effects;
    }
}
