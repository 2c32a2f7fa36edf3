using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 场景主脚本：启动游戏，绘制主界面（金币、苹果、阳光堆、成长液按钮、红包）
/// </summary>
public class GameMain : MonoBehaviour
{
    public static GameMain Instance;

    public GameObject mainCanvas;
    public GameObject gameMenu;
    public GameObject gameView;
    public GameObject numInfo;
    public Text CoinText;
    public RectTransform treeBg;
    public GameObject appleTimeBarGroup;
    public GameObject mainUICoinIcon;
    public GameObject mainUIAppleIcon;
    public NutritionBtn goldenNutritionBtn;
    public NutritionBtn redNutritionBtn;
    public OnlineREBtn onlineREBtn;
    public InsterREBtn insterREBtn;
    public Button marketBtn;
    public Button withdrawBtn;
    public Button dailySignInBtn;
    public Button sunHeapBtn;
    public Text sunHeapText;
    public GameObject effectsMask;
    public SellNoticeManager sellNoticeManager;
    public Apple applePrf;

    [HideInInspector]
    public Apple[] appleArray = new Apple[0];
    [HideInInspector]
    public bool isApprove;
    [HideInInspector]
    public int AD_CONF_VERSION;

    private GameConfS2C _gameConf;
    private UserInfoConfS2C _gameData;
    private int _loadStepCount;

    // 启动时的加载步骤：苹果地图、client/conf、game/info、task/info
    private const int LOAD_STEP_MAX = 4;

    public bool IsAudio
    {
        // Sound is on while the preference is unset.
        get { return PlayerPrefs.GetInt("isAudio", 1) == 1; }
        set { PlayerPrefs.SetInt("isAudio", Constant.BoolToInt(value)); }
    }

    /// <summary>
    /// 成长液浇灌特效或结果界面进行中
    /// </summary>
    public bool IsNutritionSuccess
    {
        // Both effectsMask and nutritionCompleteUI must be assigned before this is read.
        get { return effectsMask.activeSelf || GameCtrl.Instance.nutritionCompleteUI.activeSelf; }
    }

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        GameCtrl.Instance.Init();
        EffectsManager.GetInstance().Init(effectsMask);
        GameCtrl.Instance.helpUI.Init();
        BaseSingleton<SentManager>.Instance.Init();

        marketBtn.onClick.AddListener(() =>
        {
            GameCtrl.Instance.OpenFruitMarketUI();
        });
        withdrawBtn.onClick.AddListener(() =>
        {
            GameCtrl.Instance.OpenWithdrawUI();
        });
        dailySignInBtn.onClick.AddListener(() =>
        {
            GameCtrl.Instance.OpenDailySignInUI();
        });
        sunHeapBtn.onClick.AddListener(OnClickSunHeap);
        EventBus.GetInstance().AddListener(EventDef.REFRESH_ALL_UI, (obj) =>
        {
            RefreshAllUI();
        });

        // The apples exist before LoadGame runs, so a tree reply always finds appleArray filled.
        InitAppleMap();
        LoadGame();
    }

    /// <summary>
    /// 退出登录后重新加载
    /// </summary>
    public void ReloadGame()
    {
        GameCtrl.Instance.CloseSignoutUI();
        GameCtrl.Instance.CloseSettingUI();
        GameCtrl.Instance.CloseWithdrawUI();
        LoadGame();
    }

    private void LoadGame()
    {
        // Reset to 1, so a reload starts the progress bar again from 1/4.
        _loadStepCount = 1;
        GameCtrl.Instance.OpenLoadingUI();
        GameCtrl.Instance.SetLoadingProgress((float)_loadStepCount / LOAD_STEP_MAX);

        BaseSingleton<NetUtils>.Instance.PostRequest<NetMessageC2S, GameConfS2C>(Constant.GAME_CONF, new NetMessageC2S(), (res) =>
        {
            _gameConf = res.data;
            isApprove = Constant.IntToBool(_gameConf.is_approve);
            InitSettingUI();
            // The conf reply counts its own step. The tree and task requests then go out together,
            // and each counts one more step when it answers, on success or on error.
            OnLoadStep();
            LoadTreeData(OnLoadStep);
            LoadTaskInfo(OnLoadStep);
        }, (error) =>
        {
            GameCtrl.Instance.OpenToastUI(error);
            OnLoadStep();
        });

        // Started without waiting for the conf reply.
        sellNoticeManager.Init();
    }

    private void OnLoadStep()
    {
        _loadStepCount++;
        GameCtrl.Instance.SetLoadingProgress((float)_loadStepCount / LOAD_STEP_MAX);
        // The loading screen closes only after all four steps, and only when the help steps are
        // over.
        if (_loadStepCount < LOAD_STEP_MAX)
        {
            return;
        }

        GameCtrl.Instance.helpUI.CheckHelp(HelpUI.StepNum);
        if (HelpUI.StepNum == HelpUI.HelpState.HelpOver)
        {
            GameCtrl.Instance.CloseLoadingUI();
        }
    }

    private void InitSettingUI()
    {
        var settingUI = GameCtrl.Instance.settingUI.GetComponent<SettingUI>();
        settingUI.Init(new SettingUI.UIParams { isAudio = IsAudio });
        if (isApprove)
        {
            settingUI.InitApproveUI();
        }
    }

    /// <summary>
    /// 苹果与树叶的位置来自 Resources/Data/appleMap
    /// </summary>
    private void InitAppleMap()
    {
        var text = Resources.Load<TextAsset>("Data/appleMap").text;
        var mapConfig = JsonConvert.DeserializeObject<AppleMapConfig>(text);
        var apples = new List<Apple>();
        foreach (var item in mapConfig.apple_config)
        {
            var apple = Instantiate(applePrf, treeBg);
            apple.Init(item);
            apples.Add(apple);
        }
        appleArray = apples.ToArray();
        EffectsManager.GetInstance().InitLeafMap(mapConfig.leaf_config);
    }

    /// <summary>
    /// 重新请求树的数据和红包任务（领取红包后）
    /// </summary>
    public void LoadTreeData()
    {
        LoadTreeData(null);
        LoadTaskInfo(null);
    }

    private void LoadTreeData(Action onComplete)
    {
        BaseSingleton<NetUtils>.Instance.PostRequest<NetMessageC2S, UserInfoConfS2C>(Constant.GAME_TREE, new NetMessageC2S(), (res) =>
        {
            RefreshAllUI(res.data);
            onComplete?.Invoke();
        }, (error) =>
        {
            GameCtrl.Instance.OpenToastUI(error);
            onComplete?.Invoke();
        });
    }

    private void LoadTaskInfo(Action onComplete)
    {
        var c2s = new TaskInfoC2S
        {
            uid = int.Parse(NativeUtils.GetUID()),
            product = Constant.PRODUCT,
            conf_ver = AD_CONF_VERSION,
            ids = Constant.ONLINE_RE_IDS.Concat(Constant.INSTER_RE_IDS).ToArray()
        };
        BaseSingleton<NetUtils>.Instance.PostRequest<TaskInfoC2S, TaskInfoS2C>(Constant.TASK_INFO, c2s, (res) =>
        {
            // Stored and sent back as conf_ver on the next request.
            AD_CONF_VERSION = res.data.version;
            // 在线红包只有一个按钮：取第一个今天还能领的
            var onlineItems = res.data.list.Where(x => Constant.ONLINE_RE_IDS.Contains(x.task_id)).ToList();
            // Items with pro_crt of -1 or times_crt of 0 are skipped. When every online item is
            // skipped, the first one is shown anyway.
            var onlineItem = onlineItems.FirstOrDefault(x => x.pro_crt != -1 && x.times_crt != 0) ?? onlineItems.FirstOrDefault();
            if (onlineItem != null)
            {
                onlineREBtn.Init(onlineItem);
            }
            // Only the first interstitial task is used.
            var insterItem = res.data.list.FirstOrDefault(x => Constant.INSTER_RE_IDS.Contains(x.task_id));
            if (insterItem != null)
            {
                insterREBtn.Init(insterItem);
            }
            onComplete?.Invoke();
        }, (error) =>
        {
            GameCtrl.Instance.OpenToastUI(error);
            onComplete?.Invoke();
        });
    }

    public void RefreshAllUI(UserInfoConfS2C data = null)
    {
        // Without data, the tree is requested again rather than redrawn. The REFRESH_ALL_UI
        // listener always takes this path.
        if (data == null)
        {
            LoadTreeData(null);
            return;
        }
        RefreshTreeUI(data);
    }

    public void RefreshTreeUI(UserInfoConfS2C data)
    {
        _gameData = data;
        // The balance is total minus used: 500 earned and 120 spent shows 380.
        CoinText.text = (data.total_gold - data.used_gold).ToString();
        RefreshApples(data);
        SetSunHeap(data.sun_fall);
        goldenNutritionBtn.Init(data.GetGrowthFluidData(Apple.AppleType.golden));
        redNutritionBtn.Init(data.GetGrowthFluidData(Apple.AppleType.red));
    }

    /// <summary>
    /// 每个苹果的进度在 tree_fruit 同类型列表中的位置是它的 sell_id
    /// </summary>
    public void RefreshApples(UserInfoConfS2C data)
    {
        foreach (var apple in appleArray)
        {
            var type = apple.mapConfig.APPLE_TYPE;
            // tree_fruit must hold an entry for every apple type on the map, or First throws.
            var fruit = data.tree_fruit.First(x => x.mode == type);
            // sell_id indexes the progress list of that type.
            apple.Refresh(fruit.progress[apple.mapConfig.sell_id], data.GetFruitProgressConfig(type));
        }
    }

    public void SetSunHeap(int[] sunFall)
    {
        int sum = sunFall.Sum();
        sunHeapText.text = "x " + sum;
        // The button is hidden when the sum is 0.
        sunHeapBtn.gameObject.SetActive(sum > 0);
    }

    /// <summary>
    /// 只有一处阳光时单个领取，否则一次领取全部
    /// </summary>
    private void OnClickSunHeap()
    {
        int[] sunFall = _gameData.sun_fall;
        // {0, 3, 0} has one heap: single, sunIndex 1, collectNum 3. {2, 0, 5} collects all heaps:
        // collectNum 7, sunIndex 0.
        bool single = sunFall.Count(x => x > 0) == 1;
        GameCtrl.Instance.OpenSunCollectUI(new SunCollectUI.UIParams
        {
            adRewardType = SunCollectUI.AdRewardType.ad,
            collectType = single ? SunCollectUI.CollectType.SingleSunlight : SunCollectUI.CollectType.MultiSunlight,
            collectNum = sunFall.Sum(),
            sunIndex = Array.FindIndex(sunFall, x => x > 0),
            pos = single ? Constant.GAIN_SUN_POS : Constant.COLLECT_SUN_POS,
            uiType = SunCollectUI.AdRewardType.ad.ToString(),
            _closeHandler = (type, gameInfo, c2s, s2c) =>
            {
                Debug.Log("------------------SunCollect " + type);
            }
        });
    }

    public Apple GetApple(int index)
    {
        return appleArray[index];
    }

    public bool HasNoRipe(Apple.AppleType appleType)
    {
        // True while at least one apple of that type is not ripe.
        return appleArray.Any(x => x.mapConfig.APPLE_TYPE == appleType && x.GROW_STATE != Fruit.GrowState.RIPE);
    }

    public UserInfoConfS2C GetGameData()
    {
        return _gameData;
    }

    /// <summary>
    /// 按 inster_ad_conf 中该位置的概率决定是否展示插屏，延时后展示，然后回调
    /// </summary>
    public void CheckShowInsterAd(InsterAdConfig.InsterAdPosType pos, Action onComplete = null)
    {
        // Without a conf (not loaded yet, or no entry for the position), the callback runs at
        // once. Random.value lies in [0, 1], so a rate of 0.3 shows the ad about 30% of the time,
        // and a rate of 0 never shows it.
        var conf = _gameConf?.GetInsterAdConfData().Find(x => x.id == (int)pos);
        if (conf == null || UnityEngine.Random.value >= conf.rate)
        {
            onComplete?.Invoke();
            return;
        }
        // The callback runs whether the ad succeeds or fails.
        LeanTween.delayedCall(gameObject, conf.delay, () =>
        {
            NativeUtils.ShowInsterAd(pos.ToString(), (res) =>
            {
                onComplete?.Invoke();
            }, (error) =>
            {
                onComplete?.Invoke();
            });
        });
    }
}
