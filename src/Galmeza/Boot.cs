/*
 * Runs start-up as three server rounds, in order, each a request pack awaited by Run. A failed
 * round ends the coroutine, so IsDone stays false and no scene change happens. The version read in
 * the first round decides whether the second round fetches master data. The third round puts
 * account creation, when needed, in the same pack as the loads of server data, user info, items
 * and cards.
 */
using System;
using System.Collections;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace Galmeza
{
    /// <summary>
    /// The start component of the boot scene: applies the saved settings, reads the server's master
    /// version, loads master data when MASTER_VERSION differs, creates the account when there is none
    /// (UID -1), then loads the player's key/values and state, then opens FirstScene.
    /// </summary>
    public class Boot : MonoBehaviour
    {
        public class ConnectionDto : BaseRequestDto
        {
            public override ApiID ApiId { get { return ApiID.InitConnection; } }
            public string appVersion;
        }

        public class MasterDto : BaseRequestDto
        {
            public override ApiID ApiId { get { return ApiID.Master; } }
        }

        public class MasterForm
        {
            public int masterVersion;
            public JObject master;
        }

        /// <summary>Set by the host before the boot scene is built.</summary>
        public static SceneID FirstScene = SceneID.Debug;

        /// <summary>
        /// Set only after all three rounds have succeeded, just before the scene change.
        /// </summary>
        public bool IsDone { get; private set; }

        void Start()
        {
            OptionMenu.ApplySavedSettings();
            StartCoroutine(Load());
        }

        IEnumerator Load()
        {
            int serverVersion = 0;
            bool ok = false;
            // The connection answer is read as a MasterForm, and only its masterVersion is kept.
            yield return Run((pack) => Api.AddReqeustQueueData<MasterForm>(pack, new ConnectionDto { appVersion = UniVersionManager.GetVersion() },
                (form) => serverVersion = form.masterVersion), (result) => ok = result);
            if (!ok) { yield break; }

            // Master data is fetched when the saved version differs from the server's or no master
            // data was ever saved; for example, saved 12 against server 13, or a first run where
            // the version falls back to 0 and the data key is absent.
            if (Data.Load(Data.Key.MASTER_VERSION, 0) != serverVersion || !PlayerPrefs.HasKey(Data.Key.MASTER_DATA.ToString()))
            {
                yield return Run((pack) => Api.AddReqeustQueueData<MasterForm>(pack, new MasterDto(), (form) =>
                {
                    Data.Save(Data.Key.MASTER_DATA, form.master);
                    Data.Save(Data.Key.MASTER_VERSION, form.masterVersion);
                }), (result) => ok = result);
                if (!ok) { yield break; }
            }

            yield return Run((pack) =>
            {
                // -1 is the default when no UID is saved, so only a device without an account asks
                // for one.
                if (Data.Load(Data.Key.UID, -1) == -1)
                {
                    Api.AddReqeustQueueData<PlayerManager.PlayerForm>(pack, new PlayerManager.Request(ApiID.NoauthUserCreate), (form) =>
                    {
                        Data.Save(Data.Key.UID, form.userInfo.uid);
                        Data.Save(Data.Key.UUID, form.userInfo.uuid);
                        PushManager.SendCreateAccountEvent();
                        PushManager.SendUidTag(form.userInfo.uid);
                    });
                }
                ServerData.Load(pack);
                PlayerManager.LoadUserInfo(pack);
                PlayerManager.LoadUserItem(pack);
                DeckManager.LoadCards(pack);
            }, (result) => ok = result);
            if (!ok) { yield break; }

            IsDone = true;
            SceneChangeManager.SceneChange(SceneID.None, FirstScene);
        }

        static IEnumerator Run(Action<RequestQueuePack> fill, Action<bool> done)
        {
            // null means the pack has not finished yet; one of the two callbacks sets true or
            // false.
            bool? result = null;
            RequestQueuePack pack = Api.CreateReqeustQueuePack(() => result = true, () => result = false);
            fill(pack);
            Api.StartReqeustQueuePack(pack);
            // Waits one frame at a time, so Load resumes only after the pack ends.
            while (result == null)
            {
                yield return null;
            }
            done(result.Value);
        }
    }
}
