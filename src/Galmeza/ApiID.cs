/*
 * Names each server call and ties it, through attributes, to a relative path string and a request
 * method. Every member carries exactly one Label and one RequestMethod attribute. The order in
 * which the two are written varies between members, and that order has no effect on which
 * attribute a lookup by attribute type finds. Members have no explicit values, so each takes its
 * position counted from zero. Inserting or reordering members therefore renumbers every member
 * after the change.
 */
namespace Galmeza
{
    public enum ApiID
    {
        /// <summary>
        /// The init calls come first and use Get, so InitSession has value 0.
        /// </summary>
        [Label("init/session"), RequestMethod(RequestMethod.Get)]
        InitSession,
        [RequestMethod(RequestMethod.Get), Label("init/connection")]
        InitConnection,
        /// <summary>
        /// Only these three paths sit under the noauth prefix, and all three use Post.
        /// </summary>
        [Label("noauth/user_create"), RequestMethod(RequestMethod.Post)]
        NoauthUserCreate,
        [Label("noauth/login"), RequestMethod(RequestMethod.Post)]
        NoauthLogin,
        [Label("noauth/confirm_device_code"), RequestMethod(RequestMethod.Post)]
        NoauthConfirmDeviceCode,
        [RequestMethod(RequestMethod.Get), Label("asset/list")]
        AssetList,
        [RequestMethod(RequestMethod.Get), Label("web/list")]
        WebList,
        [Label("information"), RequestMethod(RequestMethod.Get)]
        Information,
        /// <summary>
        /// UserLoad and PlayerLoad are Get reads, while PlayerSave is sent with Post.
        /// </summary>
        [Label("user/load"), RequestMethod(RequestMethod.Get)]
        UserLoad,
        [Label("player/load"), RequestMethod(RequestMethod.Get)]
        PlayerLoad,
        [RequestMethod(RequestMethod.Post), Label("player/save")]
        PlayerSave,
        /// <summary>
        /// The master and information paths are single segments with no slash.
        /// </summary>
        [RequestMethod(RequestMethod.Get), Label("master")]
        Master,
        /// <summary>
        /// All four reward box and reward paths use Get.
        /// </summary>
        [Label("rewardbox/get"), RequestMethod(RequestMethod.Get)]
        RewardBoxGet,
        [Label("rewardbox/receive"), RequestMethod(RequestMethod.Get)]
        RewardBoxReceive,
        [RequestMethod(RequestMethod.Get), Label("reward/result")]
        RewardResult,
        [RequestMethod(RequestMethod.Get), Label("reward/get")]
        RewardGet,
        [RequestMethod(RequestMethod.Get), Label("shop/get")]
        ShopGet,
        /// <summary>
        /// The item calls mix methods: purchase, buy, sale and eval use Post, while get, info and
        /// use use Get.
        /// </summary>
        [Label("item/purchase"), RequestMethod(RequestMethod.Post)]
        ItemPurchase,
        [Label("item/get"), RequestMethod(RequestMethod.Get)]
        ItemGet,
        [RequestMethod(RequestMethod.Get), Label("item/info")]
        ItemInfo,
        [Label("item/buy"), RequestMethod(RequestMethod.Post)]
        ItemBuy,
        [Label("item/sale"), RequestMethod(RequestMethod.Post)]
        ItemSale,
        [RequestMethod(RequestMethod.Get), Label("item/use")]
        ItemUse,
        [RequestMethod(RequestMethod.Post), Label("item/eval")]
        ItemEval,
        /// <summary>
        /// The gacha list and detail reads use Get, and GachaRotate is the only gacha call sent
        /// with Post.
        /// </summary>
        [RequestMethod(RequestMethod.Get), Label("gacha/get/list")]
        GachaGetList,
        [Label("gacha/get"), RequestMethod(RequestMethod.Get)]
        GachaGet,
        [RequestMethod(RequestMethod.Post), Label("gacha/rotate")]
        GachaRotate,
        /// <summary>
        /// The friend list reads use three-segment paths under friend/get with Get, and the
        /// request, approve and remove calls use Post.
        /// </summary>
        [RequestMethod(RequestMethod.Get), Label("friend/get/nowlist")]
        FriendGetNowList,
        [Label("friend/get/requestlist"), RequestMethod(RequestMethod.Get)]
        FriendGetRequestList,
        [Label("friend/get/approvelist"), RequestMethod(RequestMethod.Get)]
        FriendGetApproveList,
        [RequestMethod(RequestMethod.Get), Label("friend/get/matchlist")]
        FriendGetMatchList,
        [RequestMethod(RequestMethod.Post), Label("friend/request")]
        FriendRequest,
        [Label("friend/approve/yes"), RequestMethod(RequestMethod.Post)]
        FriendApproveYes,
        [Label("friend/approve/no"), RequestMethod(RequestMethod.Post)]
        FriendApproveNo,
        [RequestMethod(RequestMethod.Post), Label("friend/remove")]
        FriendRemove,
        [RequestMethod(RequestMethod.Post), Label("ranking/get")]
        RankingGet,
        /// <summary>
        /// The three invite list paths share the matching/invite_list prefix and use Get, while
        /// invite and invite_request use Post.
        /// </summary>
        [Label("matching/robby"), RequestMethod(RequestMethod.Get)]
        MatchingRobby,
        [RequestMethod(RequestMethod.Get), Label("matching/battle")]
        MatchingBattle,
        [Label("matching/invite_list/robby"), RequestMethod(RequestMethod.Get)]
        MatchingInviteListRobby,
        [RequestMethod(RequestMethod.Get), Label("matching/invite_list/friend")]
        MatchingInviteListFriend,
        [RequestMethod(RequestMethod.Get), Label("matching/invite_list/guild")]
        MatchingInviteListGuild,
        [Label("matching/invite"), RequestMethod(RequestMethod.Post)]
        MatchingInvite,
        [Label("matching/invite_request"), RequestMethod(RequestMethod.Post)]
        MatchingInviteRequest,
        [Label("user/regist_birthday"), RequestMethod(RequestMethod.Post)]
        UserRegistBirthday,
        [Label("shop/remaining_charge"), RequestMethod(RequestMethod.Get)]
        ShopRemainingCharge,
        [Label("player/heropower"), RequestMethod(RequestMethod.Get)]
        PlayerHeroPower,
        [Label("player/vstar"), RequestMethod(RequestMethod.Get)]
        PlayerVStar,
        [Label("mission/show"), RequestMethod(RequestMethod.Get)]
        MissionShow,
        [Label("home/banner"), RequestMethod(RequestMethod.Get)]
        HomeBanner,
        /// <summary>
        /// CardList is a Get read, while deck/swap, card/favorite, party/update and legendia/equip
        /// use Post.
        /// </summary>
        [Label("card/list"), RequestMethod(RequestMethod.Get)]
        CardList,
        [Label("deck/swap"), RequestMethod(RequestMethod.Post)]
        DeckSwap,
        [Label("card/favorite"), RequestMethod(RequestMethod.Post)]
        CardFavorite,
        [Label("party/update"), RequestMethod(RequestMethod.Post)]
        PartyUpdate,
        [Label("legendia/equip"), RequestMethod(RequestMethod.Post)]
        LegendiaEquip,
        /// <summary>
        /// EventShow is last, so appending new calls after it leaves every existing value
        /// unchanged.
        /// </summary>
        [Label("event/show"), RequestMethod(RequestMethod.Get)]
        EventShow
    }
}
