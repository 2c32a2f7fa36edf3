/*
 * Incoming native reply: handler key, error text and JSON data, dispatched by OnMessageReceives.
 */
using Newtonsoft.Json.Linq;

public class NativeCallbackData
{
    public string handler;
    public string error;
    public JObject data;

}
