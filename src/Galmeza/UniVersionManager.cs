namespace Galmeza
{
    public static class UniVersionManager
    {
        /// <summary>The app version written in Settings/settings.json.</summary>
        public static string GetVersion()
        {
            return Api.Current.appVersion;
        }
    }
}
