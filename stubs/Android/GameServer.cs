// Stand-in for the game's server (not available here): each route_path is answered from the JSON
// file of the same path under the server folder (game/info -> game/info.json), holding the envelope
// the game reads ({code, msg, data}). A route without a file answers an error.
using System;
using System.IO;
using Newtonsoft.Json.Linq;

namespace AndroidSide
{
    public class GameServer
    {
        readonly string _folder;

        public GameServer(string folder)
        {
            _folder = folder;
        }

        /// <summary>Prints the request and returns the envelope, or throws when the route has no file.</summary>
        public JObject Handle(string routePath, string logicApi, JToken paramsData)
        {
            string route = routePath.Split('?')[0];
            string api = string.IsNullOrEmpty(logicApi) ? "" : $" ({logicApi})";
            Console.WriteLine($"[server] {route}{api} {paramsData?.ToString(Newtonsoft.Json.Formatting.None) ?? "null"}");
            var file = Path.Combine(_folder, route + ".json");
            if (!File.Exists(file)) throw new FileNotFoundException($"no server answer for route {route}");
            return JObject.Parse(File.ReadAllText(file));
        }
    }
}
