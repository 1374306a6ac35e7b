/*
 * Debug screen that shows the API server, the saved uid and uuid, the advertising id, the app
 * version and the resource settings. Its buttons switch server, reset the account, clear resource
 * and CRI file data, send test billing events through AdjustManager and start the game. Each
 * handler that changes saved data refreshes the labels it affects, and OnGUI draws screen,
 * resolution and canvas sizes as IMGUI labels stacked up from the bottom.
 */
using UnityEngine;
using UI;
using UnityEngine.UI;
using System;
using DeviceKit;
using UnityEngine.Events;

namespace Galmeza
{
    public class DebugManager : CustomMonoBehaviour
    {
        [SerializeField]
        private Text serverText = default;
        [SerializeField]
        private Text uidText = default;
        [SerializeField]
        private Text uuidText = default;
        [SerializeField]
        private Text idfaText = default;
        [SerializeField]
        private Text appVersionText = default;
        [SerializeField]
        private Text resourceTypeText = default;
        [SerializeField]
        private Text resourceVersionText = default;
        [SerializeField]
        private InputField resourceVersionInputText = default;

        // Use this for initialization
        void Start()
        {
            // Labels come from the saved UID, default -1, and the saved UUID, default empty.
            this.ChangeAccountText();
            serverText.text = Api.InitApiServerName;

            // The ad id arrives through Adjust's callback, so its label is set only when that
            // callback runs.
            com.adjust.sdk.Adjust.getGoogleAdId((id) =>
            {
                idfaText.text = id;
                Debug.Log(id);
            });

            appVersionText.text = UniVersionManager.GetVersion();

            OnChangeResource();
        }

        /// <summary>
        /// The five server buttons map to indices 0 to 4.
        /// </summary>
        public void OnClickServer1Button()
        {
            ChangeServerButton(0);
        }

        public void OnClickServer2Button()
        {
            ChangeServerButton(1);
        }

        public void OnClickServer3Button()
        {
            ChangeServerButton(2);
        }

        public void OnClickServer4Button()
        {
            ChangeServerButton(3);
        }

        public void OnClickServer5Button()
        {
            ChangeServerButton(4);
        }

        void ChangeServerButton(int index)
        {
            Api.SetServerIndex(index);
            // After switching, the label is refreshed, the account is reset and MASTER_VERSION is
            // saved as 0, in that order.
            serverText.text = Api.InitApiServerName;

            // 互換性のないプレイヤーで遊ぶとアプリが終了するため、ユーザー情報とパーティも変更にあたりリセットしておく
            this.OnClickAccountResetButton();
            Data.Save(Data.Key.MASTER_VERSION, 0);
        }

        /// <summary>
        /// None of these three handlers changes the resource type; each only refreshes the labels.
        /// </summary>
        public void OnClickResourceMaster()
        {
            OnChangeResource();
        }

        public void OnClickResourceTrunk()
        {
            OnChangeResource();
        }

        public void OnClickResourceVersion()
        {
            OnChangeResource();
        }

        /// <summary>
        /// With type VERSION, the label also shows the version in parentheses. The version label
        /// shows the saved RESOURCE_VERSION, or an empty string when none is saved.
        /// </summary>
        public void OnChangeResource()
        {
            var type = ResourceManager.GetResourceType();
            resourceTypeText.text = LabelAttribute.GetLabel(type);
            if (type == ResourceManager.Type.VERSION)
            {
                resourceTypeText.text = LabelAttribute.GetLabel(type) + "(" + ResourceManager.GetResourceVersion() + ")";
            }
            resourceVersionText.text = Data.Load<string>(Data.Key.RESOURCE_VERSION, string.Empty);
        }

        /// <summary>
        /// PlayerPrefs are wiped first, then UID is saved as -1, UUID as empty and the restart
        /// state as NONE, so the labels show those values. Party data and the first-information
        /// flag are cleared last.
        /// </summary>
        public void OnClickAccountResetButton()
        {
            UnityEngine.PlayerPrefs.DeleteAll();
            Data.Save(Data.Key.UID, -1);
            Data.Save(Data.Key.UUID, string.Empty);
            Data.Save(Data.Key.RESTART_STATE, new Restart(Restart.State.NONE));

            this.ChangeAccountText();

            PartyManager.DeleteAll();
            PlayerManager.IsFirstInformation = false;
        }

        void ChangeAccountText()
        {
            int uid = Data.Load(Data.Key.UID, -1);
            string uuid = Data.Load(Data.Key.UUID, string.Empty);
            uidText.text = uid.ToString();
            uuidText.text = uuid;
        }



        /// <summary>
        /// Clears the saved resource version and restart state. The delete button below does the
        /// same and also calls Caching.CleanCache to remove Unity's cached asset bundles.
        /// </summary>
        public void OnClickAssetBundleUpdateButton()
        {
            Data.Save(Data.Key.RESOURCE_VERSION, string.Empty);
            Data.Save(Data.Key.RESTART_STATE, new Restart(Restart.State.NONE));
            OnChangeResource();
        }


        public void OnClickAssetBundleDeleteButton()
        {
            Data.Save(Data.Key.RESOURCE_VERSION, string.Empty);
            Data.Save(Data.Key.RESTART_STATE, new Restart(Restart.State.NONE));
            Caching.CleanCache();
            OnChangeResource();
        }

        public void OnClickCpkDeleteButton()
        {
            CriFsManager.DeleteAll();
        }

        public void OnClickDataDeleteButton()
        {
            Data.DeleteAll();
            OnChangeResource();
        }

        public void OnClickGameStartButton()
        {
            SceneChangeManager.SceneChange(SceneID.Debug, SceneID.TermsOfService);
        }

        // nullテスト
        public void OnClickAdjustTest1Button()
        {
            // Each test sends 100 JPY; the three differ only in the first and last arguments.
            AdjustManager.AddBillingEvent(null, 100, "JPY", null);
        }

        // 空文字テスト
        public void OnClickAdjustTest2Button()
        {
            AdjustManager.AddBillingEvent(string.Empty, 100, "JPY", null);
        }

        // ATRKEYありテスト
        public void OnClickAdjustTest3Button()
        {
            AdjustManager.AddBillingEvent(null, 100, "JPY", "ATRKEY_PLACEHOLDER");
        }



        /// <summary>
        /// Labels are stacked upward, 15 pixels apart, from the bottom edge. Example: with
        /// Screen.height 1080, the screen, resolution and canvas lines sit at y 1065, 1050 and
        /// 1035.
        /// </summary>
        void OnGUI()
        {
            var textHeight = 15;
            var height = Screen.height - textHeight; // ラベルの表示位置をスクリーンサイズから算出する。

            var rectTransform = GetComponent<RectTransform>();

            var screenWidth = ScreenManager.width;
            var screenHeight = ScreenManager.height;
            GUI.Label(new Rect(0, height, 1000, 200), "screen : width:" + screenWidth + " height:" + screenHeight);

            height -= textHeight;
            var resolutionWidth = Screen.currentResolution.width;
            var resolutionHeight = Screen.currentResolution.height;
            GUI.Label(new Rect(0, height, 1000, 200), "resolut : width:" + resolutionWidth + " height:" + resolutionHeight);

            height -= textHeight;
            // The canvas line shows the CanvasScaler reference resolution truncated to int, not
            // the actual canvas size.
            var scaler = UIManager.UiSsOverlayRootCanvas.GetComponent<CanvasScaler>();
            var canvasWidth = (int)scaler.referenceResolution.x;
            var canvasHeight = (int)scaler.referenceResolution.y;
            GUI.Label(new Rect(0, height, 1000, 200), "canvas : width:" + canvasWidth + " height:" + canvasHeight);

            height -= textHeight;
        }


    }
}
