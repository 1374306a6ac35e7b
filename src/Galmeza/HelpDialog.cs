using System.Collections;
using UnityEngine;

namespace Galmeza
{
    /// <summary>
    /// Option "dialog" for help: the help page, opened in the web view with its URL from the
    /// external constants.
    /// </summary>
    public class HelpDialog : MonoBehaviour
    {
        public IEnumerator Open()
        {
            MExternalConst mExternalConst = MasterDataExternalConst.GetExternalConstData("ヘルプ_AND");
            WebViewManager.OpenWebView("Help.html", mExternalConst.value);
            yield break;
        }
    }
}
