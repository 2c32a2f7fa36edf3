/*
 * Drives a market screen for selling red and golden apples. Init stores the server's market data,
 * shows the owned counts and resets both quantity panels to 1. The add and subtract buttons then
 * step a panel's quantity within the owned count. A sell click checks the count locally and posts
 * a sell request; on success it opens a reward screen, refetches market data through RefreshUIData
 * and refreshes the main game UI. Init must run before the add, subtract or sell buttons are used,
 * because their handlers read the stored market data.
 */
using UnityEngine;
using UnityEngine.UI;


public class FruitMarketUI : MonoBehaviour
{

    /// <summary>
    /// Assigned in Start, so it stays null until this screen has started once.
    /// </summary>
    public static FruitMarketUI Instance => instance;
    private enum SELL_NUM_TYPE
    {
        num_1,
        num_2
    }

    private static FruitMarketUI instance;

    public Text goldenAppleNumText;
    public Text redAppleNumText;
    //价格数据
    public Text goldenApplePriceText;
    public Text redApplePriceText;
    //出售数量
    public SellApplePanel redSellApplePanel;
    //出售数量
    public SellApplePanel goldenSellApplePanel;
    public Button goldenAppleSellBtn;
    public Button redAppleSellBtn;

    public Button closeBtn;

    //当前时间
    [HideInInspector]
    public int nowHour;

    /// <summary>
    /// Server market data from the latest Init; every owned-count lookup here reads it.
    /// </summary>
    private MarketInfoS2C _params;

    private void Start()
    {
        // The most recently started screen replaces any earlier one.
        instance = this;

        goldenAppleSellBtn.onClick.AddListener(OnClickGoldenAppleSellBtn);
        redAppleSellBtn.onClick.AddListener(OnClickRedAppleSellBtn);

        redSellApplePanel.addBtn.onClick.AddListener(OnClickRedAppleAddBtn);
        goldenSellApplePanel.addBtn.onClick.AddListener(OnClickGoldenAppleAddBtn);
        redSellApplePanel.subBtn.onClick.AddListener(OnClickRedAppleSubBtn);
        goldenSellApplePanel.subBtn.onClick.AddListener(OnClickGoldenAppleSubBtn);
        closeBtn.onClick.AddListener(OnClickCloseBtn);
    }

    public int GetAppleNum(Apple.AppleType appleType)
    {
        return _params.GetItemData(appleType).owned;
    }

    /// <summary>
    /// The add and subtract handlers pass the current quantity ±1 with the owned count, and
    /// SetSellNum decides whether to accept it. For example, with 3 owned and 3 selected, + asks
    /// for 4 and is rejected with a toast; at quantity 1, − asks for 0 and is ignored.
    /// </summary>
    private void OnClickRedAppleAddBtn()
    {
        redSellApplePanel.SetSellNum(redSellApplePanel.SellNum + 1, _params.GetItemData(Apple.AppleType.red).owned);
    }

    private void OnClickRedAppleSubBtn()
    {
        redSellApplePanel.SetSellNum(redSellApplePanel.SellNum - 1, _params.GetItemData(Apple.AppleType.red).owned);

    }

    private void OnClickGoldenAppleAddBtn()
    {
        goldenSellApplePanel.SetSellNum(goldenSellApplePanel.SellNum + 1, _params.GetItemData(Apple.AppleType.golden).owned);
    }

    private void OnClickGoldenAppleSubBtn()
    {
        goldenSellApplePanel.SetSellNum(goldenSellApplePanel.SellNum - 1, _params.GetItemData(Apple.AppleType.golden).owned);

    }


    public void Init(MarketInfoS2C m_params)
    {
        _params = m_params;
        MarketInfoS2C.MarketItem goldenAppleItem = _params.GetItemData(Apple.AppleType.golden);
        MarketInfoS2C.MarketItem redAppleItem = _params.GetItemData(Apple.AppleType.red);
        goldenAppleNumText.text = string.Format("{0}", goldenAppleItem.owned);
        redAppleNumText.text = string.Format("{0}", redAppleItem.owned);
        // Quantity 1 is accepted even when none are owned, because SetSellNum lets 1 through
        // regardless of the owned count.
        goldenSellApplePanel.SetSellNum(1, goldenAppleItem.owned);
        redSellApplePanel.SetSellNum(1, redAppleItem.owned);
    }
    private void InitRedApplePrice()
    {

    }
    private void InitGoldenApplePrice()
    {

    }

    #region 出售苹果

    /// <summary>
    /// 最少1个
    /// </summary>
    private void OnClickGoldenAppleSellBtn()
    {
        FruitSell(Apple.AppleType.golden, goldenSellApplePanel.SellNum);
    }

    /// <summary>
    /// 最少1个
    /// </summary>
    private void OnClickRedAppleSellBtn()
    {
        FruitSell(Apple.AppleType.red, redSellApplePanel.SellNum);
    }

    private void FruitSell(Apple.AppleType appleType, int sellCount)
    {
        Debug.Log($"----------------------FruitSell appleType {appleType.ToString()}  sellNumType  {sellCount}");
        MarketInfoS2C.MarketItem sellAppleItem = _params.GetItemData(appleType);         
        // The checks run in order. With 0 owned and quantity 1, this first check fires, so the
        // shortage toast is shown rather than the minimum-one toast.
        if (sellAppleItem.owned < sellCount)
        {
            GameCtrl.Instance.OpenToastUI("苹果不足", "", 3.0f);
            return;
        }
        if (sellAppleItem.owned == 0 || sellCount == 0)
        {
            GameCtrl.Instance.OpenToastUI("最少1个才可以出售！", "", 3.0f);
            return;
        }

        MarketSellC2S selMessage = new MarketSellC2S
        {
            Mode = appleType,
            count = sellCount
        };
        // Only code 0 counts as success; for any other code this callback does nothing.
        BaseSingleton<NetUtils>.Instance.PostRequest<MarketSellC2S, MarketSellS2C>(Constant.MARKET_SELL, selMessage, (jo) =>
        {
            if (jo.code == 0)
            {
                //加载成功
                var gameData = jo.data.game_info;
                // Gold on hand is total minus used: 500 total and 120 used gives 380. Here it is
                // only logged.
                decimal newGold = gameData.total_gold - gameData.used_gold;

                Debug.Log($"-----------------OnClickSellAllBtn targetNum {newGold}");
                GameCtrl.Instance.OpenReceiveCompleteUI(new ReceiveCompleteUI.UIParams()
                {
                    rewardItems = JObjectToRewardItem.GetReward(jo.data.reward),
                    onComplete = () =>
                    {
                        GameMain.Instance.CheckShowInsterAd( InsterAdConfig.InsterAdPosType.market_reward);
                    }
                });
                // The refetch runs Init again, which updates the owned counts and puts both
                // quantities back to 1.
                RefreshUIData();
                GameMain.Instance.RefreshAllUI(gameData);
            }
        }, (error) =>
        {
            //加载失败
            GameCtrl.Instance.OpenToastUI(error, "交易失败", 3.0f);
            // After the error toast, GameCtrl is asked to open the market screen again.
            GameCtrl.Instance.OpenFruitMarketUI();
        }, "http://test.api.game.example/");
    }

    /// <summary>
    /// Refetches market info and re-runs Init; onComplete fires only on success, and errors are
    /// shown as a toast.
    /// </summary>
    public void RefreshUIData(System.Action onComplete=null)
    {
        BaseSingleton<NetUtils>.Instance.PostRequest<NetMessageC2S, MarketInfoS2C>(Constant.MARKET_INFO, new NetMessageC2S(), (jo) =>
        {
            // Init replaces the stored data, so later clicks read counts from this response.
            Init(jo.data);
            onComplete?.Invoke();
        }, (error) =>
        {
            GameCtrl.Instance.OpenToastUI(error, "", 3f);
        }, "http://test.api.game.example/");
    }
    #endregion

    private void OnClickCloseBtn()
    {
        // Closing is left to GameCtrl rather than done by this object itself.
        GameCtrl.Instance.CloseFruitMarketUI();
    }
}
