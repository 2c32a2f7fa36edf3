/*
 * Finds the game's panels by child name under GameMain's main canvas, keeps them in fields, and
 * opens or closes them by toggling their active state. Init has to run before any Open or Close
 * call, because it fills the panel fields and the someUIList list that HasOpenSomeUI scans. Most
 * Open methods first hand the panel its data through Init, RefreshData or LoadUIData, and only
 * then activate it. Some also move the panel above a clicked element, ask GameMain to check for an
 * interstitial ad, or show a native flow ad that the matching Close method hides.
 * ReceiveCompleteUI entries are linked through merged onComplete callbacks, and toasts are prefab
 * copies that are created on each call and destroyed on close.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GameCtrl : MonoBehaviour
{
    /// <summary>
    /// Set in Awake and again in Init, both without a check, so the GameCtrl that assigns it last
    /// wins.
    /// </summary>
    private static GameCtrl instance;
    GameObject mainUIGroup = null;
    private GameObject gameMenuUI = null;

    /// <summary>
    /// Init reassigns this and the other panel fields from the canvas, so any value they held
    /// before Init is replaced. The prefab and sprite fields below are never assigned in this
    /// class.
    /// </summary>
    public GameObject withdrawUI = null;
    GameObject withdrawalsRecordUI = null;
    public GameObject loadingUI = null;
    public GameObject settingUI = null;
    public GameObject userAgreementUI = null;
    public GameObject privacyPolicyUI = null;
    public GameObject accountCancellationUI = null;
    public GameObject wXLoadingUI = null;
    public GameObject fruitMarketUI = null;
    public GameObject sunCollectUI = null;
    public GameObject appleCollectUI = null;
    public GameObject howToPlayUI = null;
    public GameObject receiveCompleteUI = null;
    public GameObject sunCollectCompleteUI = null;
    public GameObject signoutUI = null;
    public GameObject dailySignInUI = null;
    public GameObject insterRedEnvelopeUI = null;
    public GameObject onlineRedEnvelopeUI = null;
    public GameObject nutritionUI = null;
    public GameObject nutritionCompleteUI = null;
    public TopToastUI topToastUIPrf = null;
    public GameObject toastUIPrf = null;
    public HelpUI helpUI = null;
    public GameObject guideMask = null;
    public Sprite homeBtnImgH = null;
    public Sprite taskBtnImgH = null;
    public Sprite myInfoBtnImgH = null;
    public Sprite homeBtnImgL = null;
    public Sprite taskBtnImgL = null;
    public Sprite myInfoBtnImgL = null;
    public Sprite spIconCoin = null;
    public Sprite spIconDrip = null;
    public Sprite spIconSunlight = null;
    public Sprite spIconTelephoneCharge5 = null;
    public Sprite spIconTelephoneCharge100 = null;
    enum MenuStatus
    {
        HOME,
        TASK,
        MYINFO,
    }
    private int currentMenuStatus;
    public GameObject GameMenuUI { 
        get { return gameMenuUI; }
        set { gameMenuUI = value; }
    }

    /// <summary>
    /// The public setter lets other code replace the shared instance that every static caller of
    /// GameCtrl goes through.
    /// </summary>
    public static GameCtrl Instance
    {
        get { return instance; }
        set { instance = value; }
    }

    /// <summary>
    /// Sets Instance early so that scripts running before Init can reach this object, though its
    /// panel fields are still unset until Init runs.
    /// </summary>
    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Needs GameMain.Instance.mainCanvas to exist with every named child below. Transform.Find
    /// returns null for a missing name, so the following .gameObject access throws and leaves the
    /// remaining fields unset. A second call appends all twenty panels to someUIList again.
    /// </summary>
    public void Init()
    {
        instance = this;
        mainUIGroup = GameMain.Instance.mainCanvas.transform.Find("MainUIGroup").gameObject;
        gameMenuUI = mainUIGroup.transform.Find("GameMenu").gameObject;
        withdrawUI = GameMain.Instance.mainCanvas.transform.Find("WithdrawUI").gameObject;
        someUIList.Add(withdrawUI);
        withdrawalsRecordUI = GameMain.Instance.mainCanvas.transform.Find("WithdrawalsRecordUI").gameObject;
        someUIList.Add(withdrawalsRecordUI);
        loadingUI = GameMain.Instance.mainCanvas.transform.Find("LoadingUI").gameObject;
        someUIList.Add(loadingUI);
        settingUI = GameMain.Instance.mainCanvas.transform.Find("SettingUI").gameObject;
        someUIList.Add(settingUI);
        userAgreementUI = GameMain.Instance.mainCanvas.transform.Find("UserAgreementUI").gameObject;
        someUIList.Add(userAgreementUI);
        privacyPolicyUI = GameMain.Instance.mainCanvas.transform.Find("PrivacyPolicyUI").gameObject;
        someUIList.Add(privacyPolicyUI);
        accountCancellationUI = GameMain.Instance.mainCanvas.transform.Find("AccountCancellationUI").gameObject;
        someUIList.Add(accountCancellationUI);
        wXLoadingUI = GameMain.Instance.mainCanvas.transform.Find("WXLoadingUI").gameObject;
        someUIList.Add(wXLoadingUI);
        fruitMarketUI = GameMain.Instance.mainCanvas.transform.Find("FruitMarketUI").gameObject;
        someUIList.Add(fruitMarketUI);
        sunCollectUI = GameMain.Instance.mainCanvas.transform.Find("SunCollectUI").gameObject;
        someUIList.Add(sunCollectUI);
        appleCollectUI = GameMain.Instance.mainCanvas.transform.Find("AppleCollectUI").gameObject;
        someUIList.Add(appleCollectUI);
        howToPlayUI = GameMain.Instance.mainCanvas.transform.Find("HowToPlayUI").gameObject;
        someUIList.Add(howToPlayUI);
        receiveCompleteUI = GameMain.Instance.mainCanvas.transform.Find("ReceiveCompleteUI").gameObject;
        someUIList.Add(receiveCompleteUI);
        sunCollectCompleteUI = GameMain.Instance.mainCanvas.transform.Find("SunCollectCompleteUI").gameObject;
        someUIList.Add(sunCollectCompleteUI);
        signoutUI = GameMain.Instance.mainCanvas.transform.Find("SignOutUI").gameObject;
        someUIList.Add(signoutUI);
        dailySignInUI = GameMain.Instance.mainCanvas.transform.Find("DailySignInUI").gameObject;
        someUIList.Add(dailySignInUI);
        insterRedEnvelopeUI = GameMain.Instance.mainCanvas.transform.Find("InsterRedEnvelopeUI").gameObject;
        someUIList.Add(insterRedEnvelopeUI);
        onlineRedEnvelopeUI = GameMain.Instance.mainCanvas.transform.Find("OnlineRedEnvelopeUI").gameObject;
        someUIList.Add(onlineRedEnvelopeUI);
        nutritionUI = GameMain.Instance.mainCanvas.transform.Find("NutritionUI").gameObject;
        someUIList.Add(nutritionUI);
        nutritionCompleteUI = GameMain.Instance.mainCanvas.transform.Find("NutritionCompleteUI").gameObject;
        someUIList.Add(nutritionCompleteUI);
        helpUI = GameMain.Instance.mainCanvas.transform.Find("HelpUI").GetComponent<HelpUI>();
        // Searched under howToPlayUI, so it has to come after that panel is found.
        guideMask = howToPlayUI.transform.Find("GuideMask").gameObject;

        // Replaces the 1080 default with the menu's RectTransform width. This is the sizeDelta
        // value, not Screen.width.
        screenWidth = gameMenuUI.GetComponent<RectTransform>().sizeDelta.x;

        // helpUI is activated here but never added to someUIList, so it never makes HasOpenSomeUI
        // return true.
        helpUI.gameObject.SetActive(true);
    }

    /// <summary>
    /// Moves openUI to clickUI's index only when clickUI sits later in its sibling order. Example:
    /// siblings [open=0, B=1, click=2] become [B, click, open], so open draws on top of the clicked
    /// element. A null clickUI, or an openUI already later in the order, leaves the order as it is.
    /// The indices are only comparable when both share a parent.
    /// </summary>
    private void UISibling(GameObject openUI, Transform clickUI)
    {
        if (clickUI != null)
        {
            if (clickUI.GetSiblingIndex() > openUI.transform.GetSiblingIndex())
            {
                openUI.transform.SetSiblingIndex(clickUI.GetSiblingIndex());
            }
        }
    }
    /// <summary>
    /// Checks activeSelf, so a registered panel counts as open even when an inactive parent hides
    /// it. The loading panels are in the list too.
    /// </summary>
    public bool HasOpenSomeUI() {
        foreach (GameObject item in someUIList)
        {
            if (item.activeSelf)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Matches the exact, case-sensitive file name. Any other name, null included, falls to the
    /// default branch and throws, so callers must pass only these five names.
    /// </summary>
    public Sprite GetRewardSprite(string iconName) {
        switch (iconName)
        {
            case "gold.png":
                return spIconCoin;
            case "water.png":
                return spIconDrip;
            case "sun.png":
                return spIconSunlight;
            case "telephone_charge5.png":
                return spIconTelephoneCharge5;
            case "telephone_charge100.png":
                return spIconTelephoneCharge100;
            default:
                throw new System.Exception("Unsupported reward icon.");
        }
    }
    /// <summary>
    /// Returns the world position of numInfo's coinImage child for every iconName, so all reward
    /// fly-to animations aim at the coin counter.
    /// </summary>
    public Vector3 GetRewardTargetP(string iconName) {
        Vector3 targetPosition = GameMain.Instance.numInfo.transform.Find("coinImage").position;
        if (iconName == "gold.png")
        {
            targetPosition = GameMain.Instance.numInfo.transform.Find("coinImage").position;
        }

        return targetPosition;
    }

    /// <summary>
    /// 打开设置UI
    /// </summary>
    public void OpenSettingUI() {
        Debug.Log("---------------------------------OpenSettingUI ");
        settingUI.gameObject.SetActive(true);
    }
    /// <summary>
    /// 关闭设置UI
    /// </summary>
    public void CloseSettingUI() {
        settingUI.gameObject.SetActive(false);
    }

    public void OpenUserAgreementUI() {
        userAgreementUI.gameObject.SetActive(true);
    }
    public void CloseUserAgreementUI() {
        userAgreementUI.gameObject.SetActive(false);
    }

    public void OpenSignoutUI() {
        signoutUI.gameObject.SetActive(true);
    }
    public void CloseSignoutUI() {
        signoutUI.gameObject.SetActive(false);
    }

    public void OpenPrivacyPolicyUI() {
        privacyPolicyUI.gameObject.SetActive(true);
    }
    public void ClosePrivacyPolicyUI() {
        privacyPolicyUI.gameObject.SetActive(false);
    }


    /// <summary>
    /// 打开账号注销UI
    /// </summary>
    public void OpenAccountCancellationUI() {
        accountCancellationUI.gameObject.SetActive(true);
    }

    /// <summary>
    /// 关闭账号注销UI
    /// </summary>
    public void CloseAccountCancellationUI() {
        accountCancellationUI.gameObject.SetActive(false);
    }

    /// <summary>
    /// 打开微信加载UI
    /// </summary>
    public void OpenWXLoadingUI(Transform clickUI = null) {
        // Runs before activation so the panel is already in place when it first renders; a null
        // clickUI keeps the current order.
        UISibling(wXLoadingUI, clickUI);
        wXLoadingUI.gameObject.SetActive(true);
    }
    /// <summary>
    /// 关闭微信加载UI
    /// </summary>
    public void CloseWXLoadingUI() {
        wXLoadingUI.gameObject.SetActive(false);
    }

    public void OpenErrorUI()
    {
    }
    public void CloseErrorUI()
    {
    }

    public void OpenLoadingUI() {
        loadingUI.SetActive(true);
    }
    public void CloseLoadingUI() {
        loadingUI.SetActive(false);
    }
    /// <summary>
    /// Without includeInactive, GetComponentInChildren skips inactive objects, so call this after
    /// OpenLoadingUI, or the lookup returns null and the assignment throws.
    /// </summary>
    public void SetLoadingProgress(float p) {
        loadingUI.transform.GetComponentInChildren<UnityEngine.UI.Slider>().value = p;
    }
    
    /// <summary>
    /// 打开取现UI
    /// </summary>
    public void OpenWithdrawUI(Transform clickUI = null) {
        // With a clickUI given, the withdraw panel ends up drawn above that element, as traced in
        // UISibling.
        UISibling(withdrawUI, clickUI);

        withdrawUI.gameObject.SetActive(true);
    }
    /// <summary>
    /// 关闭取现UI
    /// </summary>
    public void CloseWithdrawUI() {
        withdrawUI.gameObject.SetActive(false);
    }

    public void OpenWithdrawalsRecordUI(Transform clickUI = null) {
        Debug.Log("-------------------------OpenWithdrawalsRecordUI");

        UISibling(withdrawalsRecordUI, clickUI);
        withdrawalsRecordUI.gameObject.SetActive(true);
    }
    public void CloseWithdrawalsRecordUI() {
        withdrawalsRecordUI.gameObject.SetActive(false);
    }

    /// <summary>
    /// The panel stays hidden until NutritionUI calls back from RefreshData. Only then is it
    /// activated and the ad check run, so if that callback never fires the panel never appears.
    /// </summary>
    public void OpenNutritionUI(Apple.AppleType aType)
    {
        Debug.Log("-------------------------------OpenNutritionUI aType " + aType);
        Instance.nutritionUI.GetComponent<NutritionUI>().RefreshData(aType, ()=> {
            nutritionUI.SetActive(true);
            // Only golden and red apples have an interstitial position; any other AppleType opens
            // the panel with no ad check.
            switch (aType)
            {
                case Apple.AppleType.golden:
                    GameMain.Instance.CheckShowInsterAd(InsterAdConfig.InsterAdPosType.golden_nutrition_open);
                    break;
                case Apple.AppleType.red:
                    GameMain.Instance.CheckShowInsterAd(InsterAdConfig.InsterAdPosType.red_nutrition_open);
                    break;
                default:
                    break;
            }
        });
    }
    public void CloseNutritionUI()
    {
        nutritionUI.gameObject.SetActive(false);
    }

    /// <summary>
    /// The panel gets its parameters before it is activated, so it first shows with current data.
    /// </summary>
    public void OpenNutritionCompleteUI(NutritionCompleteUI.UIParams uIParams) {
        nutritionCompleteUI.GetComponent<NutritionCompleteUI>().Init(uIParams);
        nutritionCompleteUI.SetActive(true);
    }

    public void CloseNutritionCompleteUI() {
        nutritionCompleteUI.gameObject.SetActive(false);
    }

    /// <summary>
    /// 打开水果商店UI
    /// </summary>
    public void OpenFruitMarketUI() {
        Debug.Log("-----------------------OpenFruitMarketUI ");
        // As with nutrition, activation and the market_open ad check wait for the RefreshUIData
        // callback.
        fruitMarketUI.GetComponent<FruitMarketUI>().RefreshUIData(()=> {
            fruitMarketUI.SetActive(true);
            GameMain.Instance.CheckShowInsterAd(InsterAdConfig.InsterAdPosType.market_open);
        });
    }
    /// <summary>
    /// 关闭水果商店UI
    /// </summary>
    public void CloseFruitMarketUI() {
        fruitMarketUI.SetActive(false);
    }

    /// <summary>
    /// 打开阳光收集UI
    /// </summary>
    /// <param name="_p"></param>
    public void OpenSunCollectUI(SunCollectUI.UIParams _p) {
        sunCollectUI.GetComponent<SunCollectUI>().Init(_p);
        sunCollectUI.SetActive(true);
        // The sun_collect flow ad opened here is hidden only by CloseSunCollectUI, so closing this
        // panel some other way leaves the ad showing.
        NativeUtils.ShowFlowAd(FlowAdConfig.FlowAdPosType.sun_collect);
        GameMain.Instance.CheckShowInsterAd(InsterAdConfig.InsterAdPosType.sun_collect_open);
    }
    /// <summary>
    /// 关闭阳光收集UI
    /// </summary>
    public void CloseSunCollectUI() {
        sunCollectUI.SetActive(false);
        // Uses the same position type as OpenSunCollectUI, so the two calls pair up.
        NativeUtils.HideFlowAd(FlowAdConfig.FlowAdPosType.sun_collect);
    }

    /// <summary>
    /// 打开苹果收集结果UI
    /// </summary>
    /// <param name="_p"></param>
    public void OpenAppleCollectUI(AppleCollectUI.UIParams _p) {
        Debug.Log("--------------OpenAppleCollectUI collectNum ");
        appleCollectUI.GetComponent<AppleCollectUI>().Init(_p);
        appleCollectUI.SetActive(true);
        // Paired with the HideFlowAd call in CloseAppleCollectUI, which uses the same
        // apple_collect position.
        NativeUtils.ShowFlowAd(FlowAdConfig.FlowAdPosType.apple_collect);
        GameMain.Instance.CheckShowInsterAd(InsterAdConfig.InsterAdPosType.apple_collect_open);
    }
    /// <summary>
    /// 关闭苹果收集结果UI
    /// </summary>
    public void CloseAppleCollectUI() {
        appleCollectUI.SetActive(false);
        NativeUtils.HideFlowAd(FlowAdConfig.FlowAdPosType.apple_collect);
    }

    /// <summary>
    /// Opens only the first entry directly; later entries are reached through the onComplete chain.
    /// An empty list returns without opening anything and without calling onListComplete, and a
    /// null list throws on the Count read in the log line.
    /// </summary>
    public void OpenReceiveCompleteUIList(List<ReceiveCompleteUI.UIParams> uiDataList,  Action onListComplete)
    {
        Debug.Log("----------------OpenReceiveCompleteUIList Count " + uiDataList.Count);
        if (uiDataList.Count == 0)
        {
            return;
        }

        for (int i = 0; i < uiDataList.Count; i++)
        {
            ReceiveCompleteUI.UIParams tempData = uiDataList[i];
            // A C# for loop shares one variable i across iterations, so without this per-iteration
            // copy every closure would read i's final value. Each closure would then index past
            // the end of the list.
            var dataIndex = i;
            if (dataIndex + 1 < uiDataList.Count)
            {
                // Wraps tempData's onComplete so that it then opens the entry after it. Example
                // with three entries: the closures keep dataIndex 0 and 1 and open entries 1 and
                // 2.
                tempData = MergeLastAction(tempData, () => {
                    OpenReceiveCompleteUI(uiDataList[dataIndex + 1]);
                });
            }
        }

        // Written back into the list, so the last entry's onComplete runs its own callback first
        // and then onListComplete.
        uiDataList[uiDataList.Count-1] = MergeLastAction(uiDataList[uiDataList.Count-1], onListComplete);

        OpenReceiveCompleteUI(uiDataList[0]);
    }

    /// <summary>
    /// Returns the params with onComplete replaced by a delegate that runs the old onComplete and
    /// then the given action.
    /// </summary>
    public ReceiveCompleteUI.UIParams MergeLastAction(ReceiveCompleteUI.UIParams tempData, Action onListComplete)
    {
        tempData.onComplete = MergeAction(tempData.onComplete, onListComplete);

        return tempData;
    }

    /// <summary>
    /// Invokes both delegates directly, so a null aAction or bAction throws when the merged action
    /// runs. If aAction throws, bAction is skipped.
    /// </summary>
    public Action MergeAction(Action aAction, Action bAction) {
        Debug.Log("----------------MergeAction");
        Action nAction = () => {
            aAction();
            bAction();
        };

        return nAction;
    }

    /// <summary>
    /// Reuses the single receiveCompleteUI object, so each chained call re-inits that one panel
    /// instead of stacking copies.
    /// </summary>
    public void OpenReceiveCompleteUI(ReceiveCompleteUI.UIParams jo)
    {
        receiveCompleteUI.GetComponent<ReceiveCompleteUI>().Init(jo);
        receiveCompleteUI.SetActive(true);
    }
    /// <summary>
    /// 关闭领取完成UI
    /// </summary>
    public void CloseReceiveCompleteUI()
    {
        receiveCompleteUI.SetActive(false);
    }

    /// <summary>
    /// 打开太阳收集完成UI
    /// </summary>
    public void OpenSunCollectCompleteUI(SunCollectCompleteUI.UIParams jo) {

        sunCollectCompleteUI.GetComponent<SunCollectCompleteUI>().Init(jo);
        sunCollectCompleteUI.SetActive(true);
    }
    /// <summary>
    /// 关闭太阳收集完成UI
    /// </summary>
    public void CloseSunCollectCompleteUI() {
        sunCollectCompleteUI.SetActive(false);
    }

    /// <summary>
    /// 打开每日签到UI
    /// </summary>
    /// <param name="uiData"></param>
    public void OpenDailySignInUI(DailySigninInfoS2C uiData = null)
    {
        // uiData defaults to null, and that null is passed straight to LoadUIData.
        dailySignInUI.GetComponent<DailySignInUI>().LoadUIData(uiData);
        dailySignInUI.SetActive(true);
        GameMain.Instance.CheckShowInsterAd(InsterAdConfig.InsterAdPosType.dailySignIn_open);
    }
    /// <summary>
    /// 关闭每日签到UI
    /// </summary>
    public void CloseDailySignInUI()
    {
        dailySignInUI.SetActive(false);
    }
    /// <summary>
    /// 打开玩法教程UI
    /// </summary>
    public void OpenHowToPlayUI(HowToPlayUI.UIParams uIParams)
    {
        howToPlayUI.GetComponent<HowToPlayUI>().Init(uIParams);
        howToPlayUI.SetActive(true);
    }
    /// <summary>
    /// 关闭玩法教程UI
    /// </summary>
    public void CloseHowToPlayUI() {
        howToPlayUI.SetActive(false);
    }

    public void OpenInsterRedEnvelopeUI(InsterREBtn oreb)
    {
        Debug.Log("---------------------OpenInsterRedEnvelopeUI ");
        insterRedEnvelopeUI.GetComponent<InsterRedEnvelopeUI>().Init(oreb);
        insterRedEnvelopeUI.SetActive(true);
        GameMain.Instance.CheckShowInsterAd(InsterAdConfig.InsterAdPosType.inster_RE_open);
    }
    public void CloseInsterRedEnvelopeUI()
    {
        insterRedEnvelopeUI.SetActive(false);
    }

    public void OpenOnlineRedEnvelopeUI(OnlineREBtn oreb)
    {
        Debug.Log("----------------OpenOnlineRedEnvelopeUI 1 ");
        onlineRedEnvelopeUI.GetComponent<OnlineRedEnvelopeUI>().Init(oreb);
        Debug.Log("----------------OpenOnlineRedEnvelopeUI 2 ");
        onlineRedEnvelopeUI.SetActive(true);
        Debug.Log("----------------OpenOnlineRedEnvelopeUI 3 ");
        GameMain.Instance.CheckShowInsterAd(InsterAdConfig.InsterAdPosType.online_RE_open);
        Debug.Log("----------------OpenOnlineRedEnvelopeUI 4 ");
    }
    public void CloseOnlineRedEnvelopeUI() {
        onlineRedEnvelopeUI.SetActive(false);
    }


    /// <summary>
    /// Each call creates a new copy without removing the previous one, so several top toasts can be
    /// on screen together.
    /// </summary>
    public TopToastUI OpenTopToastUI(string msg,string url = "", float time = 3.0f, System.Action onComplete = null) {

        // Parented under GameMain's gameMenu, not under mainCanvas as normal toasts are.
        TopToastUI g = Instantiate(topToastUIPrf, GameMain.Instance.gameMenu.transform);
        // Only the newest top toast is kept here; earlier ones stay alive until they are destroyed
        // elsewhere.
        laseTopToast = g;

        g.GetComponent<TopToastUI>().Init(msg, url, time, onComplete);
        return g;
    }

    /// <summary>
    /// Destroy takes effect at the end of the frame, and laseTopToast keeps its reference, which
    /// then compares equal to null.
    /// </summary>
    public void CloseTopToastUI(GameObject obj)
    {
        Destroy(obj);
    }

    public TopToastUI laseTopToast = null;
    GameObject lastToastUI = null;
    /// <summary>
    /// Returns null without creating anything when both msg and title fail Constant.IsNullStr, so
    /// callers must handle a null result.
    /// </summary>
    public GameObject OpenToastUI(string msg,string title="", float time = 3.0f) {
        if (Constant.IsNullStr(msg) && Constant.IsNullStr(title))
        {
            return null;
        }

        if (lastToastUI != null)
        {
            // DestroyImmediate removes the previous toast before the new copy is created in the
            // same frame, so at most one normal toast exists at a time.
            DestroyImmediate(lastToastUI);
        }

        GameObject g = Instantiate(toastUIPrf, GameMain.Instance.mainCanvas.transform);
        lastToastUI = g;

        g.GetComponent<ToastUI>().Init(msg, title, time);
        return g;
    }

    /// <summary>
    /// Same as for top toasts: a destroyed object stays in lastToastUI and compares as null, so the
    /// check in OpenToastUI skips it.
    /// </summary>
    public void CloseToastUI(GameObject obj) {
        Destroy(obj);
    }

    /// <summary>
    /// Filled only by Init. The field initializer makes it an empty list before that, so
    /// HasOpenSomeUI returns false if called early.
    /// </summary>
    private List<GameObject> someUIList = new List<GameObject>();


    /// <summary>
    /// Holds 1080 until Init overwrites it with the game menu's width.
    /// </summary>
    float screenWidth = 1080f;

}
