/*
 * Keeps the player's last known server state in static properties. Each Load method only adds a
 * request and its callback to a pack the caller owns. The properties change only when that pack
 * runs and the callback receives the parsed PlayerForm, so they hold the previous values until
 * then. Every endpoint here answers the same PlayerForm shape, and each callback copies just the
 * fields its endpoint fills. IsItem, GetItemCount and AddURLParameter read whatever was stored
 * last.
 */
using System;
using System.Collections.Generic;

namespace Galmeza
{
    /// <summary>
    /// The player's state as the server last answered it, and the requests (queued in a pack) that reload it.
    /// </summary>
    public static class PlayerManager
    {
        [Serializable]
        public class UserInfoDto
        {
            public int uid;
            public string uuid;
            public string name;
            public int level;
            public int gemQuantity;
        }

        /// <summary>gemQuantity is all gems, payGemQuantity the paid part of them.</summary>
        [Serializable]
        public class UserGemDto
        {
            public int gemQuantity;
            public int payGemQuantity;
        }

        [Serializable]
        public class UserItemDto
        {
            public long iid;
            public int quantity;
        }

        /// <summary>A bonus today's login gave; type is a HomeUi.LoginBonusType number.</summary>
        [Serializable]
        public class LoginBonusDto
        {
            public int type;
            public int day;
            public string valueType;
            public long valueId;
            public int quantity;
        }

        /// <summary>Answer of the player endpoints; each fills its own fields.</summary>
        [Serializable]
        public class PlayerForm
        {
            public UserInfoDto userInfo;
            public UserGemDto userGem;
            public List<UserItemDto> listUserItem;
            public int heroPower;
            public int vStar;
            public List<LoginBonusDto> listLoginBonus;
            public int presentCount;
            public int friendRequestCount;
        }

        /// <summary>A request without parameters.</summary>
        internal class Request : BaseRequestDto
        {
            /// <summary>
            /// The request carries nothing but its ApiID, so one class serves every parameterless
            /// endpoint in this file.
            /// </summary>
            readonly ApiID apiId;
            public Request(ApiID apiId) { this.apiId = apiId; }
            public override ApiID ApiId { get { return apiId; } }
        }

        /// <summary>
        /// These start as empty objects, so readers get zeros and empty lists rather than null
        /// before the first answer; a callback then replaces the whole object with the answer's
        /// value as given.
        /// </summary>
        public static UserInfoDto UserInfo { get; private set; } = new UserInfoDto();
        public static UserGemDto UserGem { get; private set; } = new UserGemDto();
        public static List<UserItemDto> UserItems { get; private set; } = new List<UserItemDto>();
        public static int HeroPower { get; private set; }
        public static int VStar { get; private set; }
        public static List<LoginBonusDto> LoginBonuses { get; private set; } = new List<LoginBonusDto>();
        public static int PresentCount { get; private set; }
        public static int FriendRequestCount { get; private set; }
        public static bool IsFirstInformation { get; set; }

        /// <summary>
        /// Pairs a parameterless Request for the endpoint with a callback typed to PlayerForm, and
        /// adds both to the pack.
        /// </summary>
        static void Add(RequestQueuePack pack, ApiID id, Action<PlayerForm> callback)
        {
            Api.AddReqeustQueueData(pack, new Request(id), callback);
        }

        public static void LoadUserInfo(RequestQueuePack pack)
        {
            // UserLoad answers both the profile and the gem counts, so both are replaced together.
            Add(pack, ApiID.UserLoad, form => { UserInfo = form.userInfo; UserGem = form.userGem; });
        }

        public static void LoadHeroPower(RequestQueuePack pack)
        {
            Add(pack, ApiID.PlayerHeroPower, form =>
            {
                HeroPower = form.heroPower;
                // Each load also passes the new value on as a push tag.
                PushManager.SendHeroPowerTag(HeroPower);
            });
        }

        public static void LoadUserItem(RequestQueuePack pack)
        {
            // The whole list is replaced by the answer's list, so items missing from the answer
            // disappear.
            Add(pack, ApiID.ItemGet, form => UserItems = form.listUserItem);
        }

        public static void LoadUserVStar(RequestQueuePack pack)
        {
            Add(pack, ApiID.PlayerVStar, form => VStar = form.vStar);
        }

        /// <summary>The day's login: the server gives the day's bonuses once a day and answers them with the gems and items after them.</summary>
        public static void loginRequest(RequestQueuePack pack)
        {
            Add(pack, ApiID.NoauthLogin, form =>
            {
                // The login answer replaces the bonuses, profile, gems and items at once, and only
                // after that reports the login event.
                LoginBonuses = form.listLoginBonus;
                UserInfo = form.userInfo;
                UserGem = form.userGem;
                UserItems = form.listUserItem;
                PushManager.SendLoginEvent();
            });
        }

        public static void LoadPresent(RequestQueuePack pack)
        {
            // Only the count is stored from this answer.
            Add(pack, ApiID.RewardBoxGet, form => PresentCount = form.presentCount);
        }

        public static void ReceiveRequestFriend(RequestQueuePack pack)
        {
            Add(pack, ApiID.FriendGetRequestList, form => FriendRequestCount = form.friendRequestCount);
        }

        public static bool IsItem(long iid)
        {
            // This only checks that an entry exists, so an entry whose quantity is 0 still counts
            // as owned.
            return UserItems.Exists(x => x.iid == iid);
        }

        public static int GetItemCount(long iid)
        {
            var item = UserItems.Find(x => x.iid == iid);
            // An item with no entry reads as 0.
            return item != null ? item.quantity : 0;
        }

        /// <summary>url with the player's uid and uuid added as query parameters.</summary>
        public static string AddURLParameter(string url)
        {
            // Uses & when the url already has a query, else ?; the uuid is escaped, and a null
            // uuid gives an empty value. Example: "page?a=1" with uid 5 and uuid "x y" becomes
            // "page?a=1&uid=5&uuid=x%20y".
            return url + (url.Contains("?") ? "&" : "?") + "uid=" + UserInfo.uid + "&uuid=" + Uri.EscapeDataString(UserInfo.uuid ?? "");
        }
    }
}
