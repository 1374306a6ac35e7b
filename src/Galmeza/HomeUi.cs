/*
 * Initialize reads the player's figures from PlayerManager and the mission clear count from
 * AllMissionManager, then fills the labels and count badges and rebuilds one clickable banner
 * clone per entry of HomeManager.banners. Every button handler only raises its matching event;
 * banner clicks also pass that banner's link. ShowLoginBonusDialog fills and opens the bonus
 * dialog from PlayerManager.LoginBonuses, filtered by type.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Galmeza
{
    /// <summary>
    /// Home screen: shows the player's info, badges and banners that HomeManager loaded, and raises
    /// one event per home button for HomeManager to route.
    /// </summary>
    public class HomeUi : MonoBehaviour
    {
        /// <summary>Values are the server's login bonus type numbers.</summary>
        public enum LoginBonusType
        {
            /// <summary>
            /// Cast to int and compared with each login bonus's type in ShowLoginBonusDialog.
            /// </summary>
            SPECIAL = 1,
        }

        [SerializeField] private Text nameText;
        [SerializeField] private Text levelText;
        [SerializeField] private Text gemText;
        [SerializeField] private Text heroPowerText;
        [SerializeField] private Text vStarText;
        [SerializeField] private Text itemText;
        [SerializeField] private Text presentCountText;
        [SerializeField] private Text friendRequestCountText;
        [SerializeField] private Text missionCountText;
        /// <summary>
        /// Parent of the banner clones built by Initialize.
        /// </summary>
        [SerializeField] private GameObject bannerArea;
        /// <summary>Template of one banner: an Image and a Button.</summary>
        [SerializeField] private GameObject bannerPrefab;
        [SerializeField] private BaseDialogUi loginBonusDialog;
        [SerializeField] private Text loginBonusText;

        /// <summary>
        /// Clones made by the previous Initialize, kept so that a later call can destroy them
        /// before building new ones, which stops banners from piling up on repeated calls.
        /// </summary>
        private List<GameObject> bannerObjects = new List<GameObject>();

        public event Action OnClickBoxEvent;
        public event Action OnClickQuizEvent;
        public event Action OnClickMissionEvent;
        public event Action OnClickStrengtheningEvent;
        public event Action OnClickGashaEvent;
        public event Action OnClickShopEvent;
        public event Action<string> OnClickBannerEvent;
        public event Action OnClickFriendEvent;
        public event Action OnClickWarsEvent;
        public event Action OnClickMyCollectionEvent;
        public event Action OnClickOptionEvent;

        /// <summary>Shows what HomeManager loaded; the banner images are loaded already.</summary>
        public IEnumerator Initialize()
        {
            nameText.text = PlayerManager.UserInfo.name;
            levelText.text = "Lv." + PlayerManager.UserInfo.level;
            gemText.text = PlayerManager.UserGem.gemQuantity.ToString();
            heroPowerText.text = PlayerManager.HeroPower.ToString();
            vStarText.text = PlayerManager.VStar.ToString();
            // One line per owned item; item 7 with quantity 2 and no master entry reads "7 ×2",
            // since ItemName falls back to the id.
            itemText.text = string.Join("\n", PlayerManager.UserItems.ConvertAll(item => ItemName("ITEM", item.iid) + " ×" + item.quantity));
            SetBadge(presentCountText, PlayerManager.PresentCount);
            SetBadge(friendRequestCountText, PlayerManager.FriendRequestCount);
            SetBadge(missionCountText, AllMissionManager.ClearCount);

            // Unity destroys the objects late in the frame, but Clear drops the references now, so
            // the list ends up holding only this call's clones.
            bannerObjects.ForEach(Destroy);
            bannerObjects.Clear();
            foreach (var banner in HomeManager.banners)
            {
                var clone = Instantiate(bannerPrefab);
                clone.name = "Banner" + banner.bannerId;
                // Passing false keeps the prefab's local layout instead of its world position
                // under the new parent.
                clone.transform.SetParent(bannerArea.transform, false);
                clone.GetComponent<Image>().sprite = ResourceManager.GetAsset<Sprite>(AssetBundleUtility.GetAssetBundlePath(AssetBundleType.homebanner, banner.imgFile));
                // Copied into a local, so each listener captures its own banner's link.
                var link = banner.link;
                clone.GetComponent<Button>().onClick.AddListener(() => OnClickBanner(link));
                bannerObjects.Add(clone);
            }
            yield break;
        }

        static void SetBadge(Text badge, int count)
        {
            badge.text = count.ToString();
            // The count text is set either way, but a count of 0 or less hides the badge; a count
            // of 3 shows "3".
            badge.gameObject.SetActive(count > 0);
        }

        static string ItemName(string valueType, long id)
        {
            // Any type other than "ITEM" is named with the ShopVGemName text, with "Vジェム" passed
            // as the second argument.
            if (valueType != "ITEM")
            {
                return TextManager.GetExternalConstxtText("ShopVGemName", "Vジェム");
            }
            var mItem = MasterDataItem.GetItemData(id);
            // An id missing from the item master is shown as the number itself.
            return mItem != null ? mItem.name : id.ToString();
        }

        /// <summary>Opens the login bonus dialog with the bonuses of this type today's login gave, if any.</summary>
        public void ShowLoginBonusDialog(LoginBonusType type)
        {
            var bonuses = PlayerManager.LoginBonuses.FindAll(bonus => bonus.type == (int)type);
            // When no bonus matches, the dialog stays closed and the text is left untouched.
            if (bonuses.Count == 0)
            {
                return;
            }
            // One line per matching bonus, in list order; a day-2 bonus of 50 gems reads "2日目 <gem
            // name> ×50".
            loginBonusText.text = string.Join("\n", bonuses.ConvertAll(b => b.day + "日目 " + ItemName(b.valueType, b.valueId) + " ×" + b.quantity));
            loginBonusDialog.OpenDialog();
        }

        /// <summary>
        /// These handlers only relay to their events; with no subscriber they do nothing.
        /// </summary>
        public void OnClickBox() { OnClickBoxEvent?.Invoke(); }
        public void OnClickQuiz() { OnClickQuizEvent?.Invoke(); }
        public void OnClickMission() { OnClickMissionEvent?.Invoke(); }
        public void OnClickStrengthening() { OnClickStrengtheningEvent?.Invoke(); }
        public void OnClickGasha() { OnClickGashaEvent?.Invoke(); }
        public void OnClickShop() { OnClickShopEvent?.Invoke(); }
        /// <summary>
        /// Banner clones call this with their own link, which is passed on unchanged.
        /// </summary>
        public void OnClickBanner(string link) { OnClickBannerEvent?.Invoke(link); }
        public void OnClickFriend() { OnClickFriendEvent?.Invoke(); }
        public void OnClickWars() { OnClickWarsEvent?.Invoke(); }
        public void OnClickMyCollection() { OnClickMyCollectionEvent?.Invoke(); }
        public void OnClickOption() { OnClickOptionEvent?.Invoke(); }
    }
}
