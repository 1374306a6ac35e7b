using System;
using System.IO;
using Newtonsoft.Json.Linq;

namespace Galmeza
{
    public static class UniVersionManager
    {
        /// <summary>The app version written in Settings/settings.json.</summary>
        public static string GetVersion()
        {
            string path = Path.Combine(AppContext.BaseDirectory, "Settings", "settings.json");
            return (string)JObject.Parse(File.ReadAllText(path))["appVersion"];
        }
    }
}
