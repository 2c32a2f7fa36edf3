/*
 * Lazily created singleton that holds the latest turntable data from the server. Its constructor
 * subscribes to the refresh and login-success events, so GetInstance must be called before those
 * events fire. Each event posts a request; on success the data is stored and
 * LOAD_TURNTABLE_DATA_SUCCESS is emitted with it.
 */
using UnityEngine;

public class TurntableDataManager
{
    private static TurntableDataManager _instance = null;
    private TurntableInfoS2C _turntableData = null;

    private TurntableDataManager()
    {
        EventBus.GetInstance().AddListener(EventDef.REFRESH_TURNTABLE_DATA, OnRefreshTurntableData);
        EventBus.GetInstance().AddListener(EventDef.WX_LOGIN_SUCCESS, OnRefreshTurntableData);
    }

    public static TurntableDataManager GetInstance()
    {
        if (_instance == null)
        {
            _instance = new TurntableDataManager();
        }

        return _instance;
    }
    
    public TurntableInfoS2C GetTurntableData()
    {
        return _turntableData;
    }

    private void OnRefreshTurntableData(object param)
    {
        NetMessageC2S req = new NetMessageC2S();
        BaseSingleton<NetUtils>.Instance.PostRequest<NetMessageC2S, TurntableInfoS2C>(Constant.TURNTABLE_DATA,
            req, (res) =>
            {
                _turntableData = res.data;
                EventBus.GetInstance().Emit(EventDef.LOAD_TURNTABLE_DATA_SUCCESS, _turntableData);
            }, (err) =>
            {
                Debug.Log("加载转盘数据失败：" + err);
                // On failure the data is cleared to null and no event is emitted, so
                // GetTurntableData returns null until a later request succeeds.
                _turntableData = null;
            }, Constant.SERVER_URL);
    }
}
