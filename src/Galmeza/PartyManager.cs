using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Galmeza
{
    /// <summary>
    /// The party taken into battle (user card ids) and the player's recently used cards, which
    /// are kept on the device.
    /// </summary>
    public static class PartyManager
    {
        const string RecentlyKey = "RecentlyCardList";
        const int RecentlyMax = 100;

        static List<long> party = new List<long>();

        /// <summary>Party slot the battle preparation picked for a swap; -1 when none.</summary>
        public static int SwapIndex = -1;

        /// <summary>Sets the party to the current deck.</summary>
        public static void Initialize()
        {
            party = DeckManager.GetCurrentDeck().Select(c => c.tUserCard.id).ToList();
            SwapIndex = -1;
        }

        public static void ClearParty()
        {
            party = new List<long>();
            SwapIndex = -1;
        }

        internal static void SetParty(List<long> ids)
        {
            party = ids;
        }

        /// <summary>Whether the card list was opened to swap a party member.</summary>
        public static bool IsPartyMember()
        {
            return SwapIndex >= 0 && SwapIndex < party.Count;
        }

        /// <summary>Puts the card into the picked party slot and stores the party on the server.</summary>
        public static void SwapPartyMember(UserCardDto card)
        {
            party[SwapIndex] = card.tUserCard.id;
            SwapIndex = -1;
            var pack = Api.CreateReqeustQueuePack(() => { });
            Api.AddReqeustQueueData<DeckForm>(pack, new UpdatePartyDto { listId = party }, form => { });
            Api.StartReqeustQueuePack(pack);
            AddRecentlyCardList(card);
        }

        /// <summary>Puts the card first in the recent list (cids, newest first).</summary>
        public static void AddRecentlyCardList(UserCardDto card)
        {
            if (card == null || card.tUserCard == null)
            {
                return;
            }
            var cids = RecentlyCids();
            cids.Remove(card.tUserCard.cid);
            cids.Insert(0, card.tUserCard.cid);
            PlayerPrefs.SetString(RecentlyKey, string.Join(",", cids.Take(RecentlyMax)));
            PlayerPrefs.Save();
        }

        /// <summary>Up to max recent cards, newest first.</summary>
        public static List<UserCardDto> GetRecentlyCardList(int max)
        {
            return RecentlyCids().Select(cid => DeckManager.GetUserCardDataFromId(cid)).Where(c => c != null).Take(max).ToList();
        }

        static List<int> RecentlyCids()
        {
            return PlayerPrefs.GetString(RecentlyKey, "").Split(',').Where(s => s != "").Select(int.Parse).ToList();
        }

        /// <summary>Forgets the party and the recent list.</summary>
        public static void DeleteAll()
        {
            ClearParty();
            PlayerPrefs.DeleteKey(RecentlyKey);
            PlayerPrefs.Save();
        }
    }
}
