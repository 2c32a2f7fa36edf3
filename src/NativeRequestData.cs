/// <summary>
/// Envelope for a native network request; the constructor presets action_name to requestNet, and
/// TASK_LOGIC_API holds task_api.
/// </summary>
public class NativeRequestData<T>
{

    public string action_name;
    // 不传默认用原生的路径 task_api默认为任务时间上传路径
    public string route_path;

    public static readonly string TASK_LOGIC_API = "task_api";
    public NativeRequestData()
    {
        action_name = "requestNet";
    }
    public string handler;
    public string logic_api;
    public T params_data;

}
