namespace Galmeza
{
    /// <summary>
    /// Texts and numbers the server can change: the external const's value, or the default.
    /// </summary>
    public static class TextManager
    {
        public static string GetExternalConstxtText(string key, string defaultText)
        {
            MExternalConst data = MasterDataExternalConst.GetExternalConstData(key);
            return data != null && data.value != null ? data.value : defaultText;
        }

        public static int GetExternalConstxtText(string key, int defaultValue)
        {
            MExternalConst data = MasterDataExternalConst.GetExternalConstData(key);
            int value;
            return data != null && int.TryParse(data.value, out value) ? value : defaultValue;
        }
    }
}
