/*
 * Bridges Unity and the Android side with a request and reply pattern. Each call registers a
 * callback handler under a generated key in a static dictionary. It then sends a JSON
 * NativeCallData carrying that key to the bridge class's static method. Later, OnMessageReceives
 * parses the reply, finds the handler by key and runs its success or failure path. Handlers drop
 * out after one reply unless registered with autoRemove false, as the native task handler from
 * Initialize is. Typed handlers deserialize the reply data into the caller's type and branch on
 * its code field.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// 原生与U3D的交互
/// </summary>
public class NativeAsyncApi : BaseSingleton<NativeAsyncApi>
{
    private const string TAG = "【NativeAsyncApi】";
    /// <summary>
    /// Static, so pending handlers are shared by every caller; an entry stays until its reply
    /// arrives, or for good when autoRemove is false.
    /// </summary>
    private static readonly Dictionary<string, BaseHandler> _eventDictionary = new Dictionary<string, BaseHandler>();

    /// <summary>
    /// Key of the long-lived native task handler, kept after Initialize and logged below.
    /// </summary>
    private string _strNativeTaskSuccessHandlerKey;

    protected override void Initialize()
    {
        // H5执行原生任务回调
        _strNativeTaskSuccessHandlerKey = AddMessageHandler<NativeTaskCbData>((NativeTaskCbData res) =>
        {
            Debug.Log($"{TAG}-------原生任务回调: {res}");
            EventBus.GetInstance().Emit(EventDef.NATIVE_TASK_SUCCESS, res);
        },
            (string err) => {
            Debug.Log($"{TAG}-------执行原生任务时发生错误:{err}");
            EventBus.GetInstance().Emit(EventDef.NATIVE_TASK_FAIL, err);
        }, false);

        Debug.Log($"{TAG}-------原生任务handler: {_strNativeTaskSuccessHandlerKey}");

    }

    /// <summary>
    /// 原生回调方法
    /// </summary>
    public void OnMessageReceives(params object[] args)
    {
        // args[0] must be the reply JSON string, e.g.
        // {"handler":"k1","error":"","data":{"code":0}}, which is deserialized into
        // NativeCallbackData.
        Debug.Log($"{TAG}-------------------111-OnMessageReceive: "+(string)args[0]);
        NativeCallbackData obj = JsonConvert.DeserializeObject<NativeCallbackData>((string)args[0]);

        string handler = obj.handler;
        // A key that is not registered throws below, so a second reply to an already-removed
        // one-shot handler ends in an exception.
        if (_eventDictionary.TryGetValue(handler, out var listener))
        {
            // A null or empty error counts as success; missing data is replaced by an empty
            // JObject, so the handler always receives an object.
            if (obj.error == null || obj.error == "") // 确保与Java代码无冲突
            {
                if(obj.data!=null)
                    listener?.Invoke(obj.data);
                else
                    listener?.Invoke(new JObject());
            }
            else
            {
                listener?.ErrorInvoke(obj != null ? obj.error : null);
            }

            // Removal happens after the callback has run, so the callback still finds its own
            // entry registered.
            if (listener.autoRemove)
            {
                _eventDictionary.Remove(handler);
            }
        }
        else
        {
            throw new Exception($"{TAG}-------msg has no corresponding handler. key {handler}");
        }
    }

    // 添加消息听监听方法
    public string AddMessageHandler<T>(Action<T> cbSuccess = null, Action<string> cbFail = null, bool autoRemove = true)
    {
        // 随机生成key
        string key = Constant.GetEventKey();

        var handler = new Handler<T>(cbSuccess, cbFail, autoRemove);
        _eventDictionary.Add(key, handler);

        return key;
    }

    /// <summary>
    /// 带数据 有返回
    /// </summary>
    /// <param name="actionName"></param>
    /// <param name="cbSuccess"></param>
    /// <param name="cbFail"></param>
    public void ExecAndroidAction<TU2N, TN2U>(string actionName, TU2N data, Action<TN2U> cbSuccess, Action<string> cbFail = null) 
    {
        // autoRemove keeps its default of true, so this handler is dropped after its first reply.
        string handler = AddMessageHandler(cbSuccess, cbFail);

        NativeCallData<TU2N> msg = new NativeCallData<TU2N>
        {
            action_name = actionName,
            handler = handler,
            params_data = data,
        };

        using AndroidJavaClass jc = new AndroidJavaClass(NativeDef.ANDROID_CLASS);
        // Sent as one JSON string holding action_name, handler and params_data; the handler key is
        // what routes the reply back to this callback.
        jc.CallStatic(NativeDef.ANDROID_EXEC_ACTION, JsonConvert.SerializeObject(msg));
    }

    /// <summary>
    /// 不带来数据 有返回
    /// </summary>
    /// <param name="actionName"></param>
    /// <param name="cbSuccess"></param>
    /// <param name="cbFail"></param>
    public void ExecAndroidAction<TN2U>(string actionName, Action<TN2U> cbSuccess, Action<string> cbFail = null)
    {
        // No payload, so params_data stays at its default in the serialized message.
        string handler = AddMessageHandler<TN2U>(cbSuccess, cbFail);

        NativeCallData<EmptyMsg> msg = new NativeCallData<EmptyMsg>
        {
            action_name = actionName,
            handler = handler,
        };

        using AndroidJavaClass jc = new AndroidJavaClass(NativeDef.ANDROID_CLASS);
        jc.CallStatic(NativeDef.ANDROID_EXEC_ACTION, JsonConvert.SerializeObject(msg));
       
    }

    /// <summary>
    /// 带数据 无返回
    /// </summary>
    /// <param name="actionName"></param>
    /// <param name="cbFail"></param>
    public void ExecAndroidAction<TU2N>(string actionName, TU2N data, Action<string> cbFail = null)
    {
        // An EmptyMsg handler with no success callback: only an error or a nonzero code reaches
        // the caller, through cbFail.
        string handler = AddMessageHandler<EmptyMsg>(null, cbFail);

        NativeCallData<TU2N> msg = new NativeCallData<TU2N>
        {
            action_name = actionName,
            handler = handler,
            params_data = data,
        };

        using AndroidJavaClass jc = new AndroidJavaClass(NativeDef.ANDROID_CLASS);
        jc.CallStatic(NativeDef.ANDROID_EXEC_ACTION, JsonConvert.SerializeObject(msg));
    }

    /// <summary>
    /// 不带数据 无返回
    /// </summary>
    /// <param name="actionName"></param>
    /// <param name="cbFail"></param>
    public void ExecAndroidAction(string actionName, Action<string> cbFail = null)
    {
        // Same as the previous overload, with params_data explicitly null.
        string handler = AddMessageHandler<EmptyMsg>(null, cbFail);

        NativeCallData<EmptyMsg> msg = new NativeCallData<EmptyMsg>
        {
            action_name = actionName,
            handler = handler,
            params_data = null,
        };

        using AndroidJavaClass jc = new AndroidJavaClass(NativeDef.ANDROID_CLASS);
        jc.CallStatic(NativeDef.ANDROID_EXEC_ACTION, JsonConvert.SerializeObject(msg));
    }

    /// <summary>
    /// 不带数据 有返回
    /// </summary>
    /// <param name="actionName"></param>
    /// <param name="cbSuccess"></param>
    /// <param name="cbFail"></param>
    public void ExecAndroidAction(string actionName, Action<JObject> cbSuccess=null, Action< string> cbFail = null)
    {
        // Success passes the whole reply JObject to cbSuccess, with no conversion to another type.
        string handler = AddMessageHandler(cbSuccess,cbFail);

        NativeCallData<EmptyMsg> msg = new NativeCallData<EmptyMsg>
        {
            action_name = actionName,
            handler = handler,
            params_data = null,
        };

        using AndroidJavaClass jc = new AndroidJavaClass(NativeDef.ANDROID_CLASS);
        Debug.Log("------------------ExecAndroidAction 1111");
        jc.CallStatic(NativeDef.ANDROID_EXEC_ACTION, JsonConvert.SerializeObject(msg));
        Debug.Log("------------------ExecAndroidAction 22222");
    }

    /// <summary>
    /// With an EmptyMsg success callback, cbSuccess learns only that code was 0, not what the reply
    /// contained.
    /// </summary>
    public void ExecAndroidAction<T>(string actionName,T data, Action<EmptyMsg> cbSuccess = null, Action<string> cbFail = null)
    {
        string handler = AddMessageHandler(cbSuccess, cbFail);

        NativeCallData<T> msg = new NativeCallData<T>
        {
            action_name = actionName,
            handler = handler,
            params_data = data
        };

        using AndroidJavaClass jc = new AndroidJavaClass(NativeDef.ANDROID_CLASS);
        jc.CallStatic(NativeDef.ANDROID_EXEC_ACTION, JsonConvert.SerializeObject(msg));

    }

    /// <summary>
    /// 用于Androdi向Unity发送数据的句柄
    /// </summary>
    private abstract class BaseHandler
    {
        /// <summary>
        /// Checked by OnMessageReceives after each reply to decide whether to drop the entry.
        /// </summary>
        public bool autoRemove;
        public abstract void Invoke(JObject data);
        public abstract void ErrorInvoke(string error);
    }

    /// <summary>
    /// 句柄的定义
    /// </summary>
    private class Handler<T> : BaseHandler
    {
        private readonly Action<T> _cbSuccess;
        private readonly Action<string> _cbFail;

        public Handler(Action<T> cbSuccess = null, Action<string> cbFail = null, bool autoRemove = true)
        {
            _cbSuccess = cbSuccess;
            _cbFail = cbFail;
            this.autoRemove = autoRemove;
        }


        public override void Invoke(JObject data)
        {
            // Deserializes the whole data object into T, so T sees the same JSON that also carries
            // code and msg.
            var res = JsonConvert.DeserializeObject<T>(data == null || data.Type==JTokenType.Null? "" : data.ToString());

            // code 0 sends the deserialized value to cbSuccess; any other code sends data's msg
            // field to cbFail, e.g. {"code":3,"msg":"busy"} calls cbFail("busy").
            int code = data.Value<int>("code");
            if (code == 0)
            {
                _cbSuccess?.Invoke(res);
            }
            else
            {
                _cbFail?.Invoke(data.Value<string>("msg"));
            }

        }

        /// <summary>
        /// Error text from the native side goes straight to cbFail, without reading data.
        /// </summary>
        public override void ErrorInvoke(string error)
        {
            _cbFail?.Invoke(error);
        }
    }
}
