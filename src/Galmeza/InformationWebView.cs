/*
 * Places and drives a native web view over this object's rectangle. Update recomputes the margins
 * each frame from the RectTransform's world corners, so the page follows the layout. Open lowers
 * the frame rate to 10, initialises the WebViewObject and loads the URL with PlayerManager's
 * parameters added. Close hides it and restores the frame rate that Open saved. Messages from the
 * page are passed to SceneChangeManager.jump.
 */
using System.Collections;
using UnityEngine;
using Galmeza.UI;
using UnityEngine.UI;

namespace Galmeza
{
    public class InformationWebView : CustomMonoBehaviour
    {
        [SerializeField]
        private RectTransform leftObject;
        [SerializeField]
        private RectTransform topObject;
        [SerializeField]
        private RectTransform rightObject;
        [SerializeField]
        private RectTransform bottomObject;

        private int left;
        private int top;
        private int right;
        private int bottom;
        private int oldFrameRate;

        private bool isOpen;

        public bool IsOpen { get { return isOpen; } }

        void Update()
        {
            var scaler = UIManager.UiSsOverlayRootCanvas.GetComponent<CanvasScaler>();
            var width = ScreenManager.width;
            var height = ScreenManager.height;
            var corners = new Vector3[4];
            var rectTransform = GetComponent<RectTransform>();
            rectTransform.GetWorldCorners(corners);
            // GetWorldCorners fills bottom-left, top-left, top-right, bottom-right; right and top
            // are distances from the screen edges, e.g. with width 1080 and a bottom-right corner
            // at x 1000, right is 80.
            left = (int)corners[0].x;
            right = (int)(width - corners[3].x);
            top = (int)(height - corners[1].y);
            bottom = (int)corners[0].y;
            var webview = GetComponent<WebViewObject>();
            webview.SetMargins(left, top, right, bottom);
        }

        public IEnumerator Open(string url)
        {
            oldFrameRate = Application.targetFrameRate;
            Application.targetFrameRate = 10;
            yield return new WaitForSeconds(1f);

            var webview = GetComponent<WebViewObject>();
             webview.Init((msg) =>
             {
                 SceneChangeManager.jump(msg);
                 Debug.Log(msg);
             });

            webview.LoadURL(PlayerManager.AddURLParameter(url));
            webview.SetMargins(left, top, right, bottom);
             webview.SetVisibility(true);
            yield return new WaitForSeconds(1f);
            isOpen = true;
        }
        public IEnumerator Close()
        {
            yield return new WaitForSeconds(1f);
            var webview = GetComponent<WebViewObject>();
            webview.SetVisibility(false);
            yield return new WaitForSeconds(1f);
            // oldFrameRate stays 0 until Open has stored a value, so a Close with no prior Open
            // leaves the frame rate alone.
            if (oldFrameRate != 0)
            {
                Application.targetFrameRate = oldFrameRate;
            }
            isOpen = false;
        }

    }
}
