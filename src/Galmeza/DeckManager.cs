using System;
using System.Collections.Generic;
using System.Linq;

namespace Galmeza
{
    /// <summary>
    /// The player's cards, deck and legendia as the server last sent them. Cards are held for every
    /// master card (tUserCard.uid 0 when not owned) and are matched by cid.
    /// </summary>
    public static class DeckManager
    {
        static List<UserCardDto> userCards = new List<UserCardDto>();
        static List<long> deck = new List<long>();
        static List<UserLgdDto> userLegendia = new List<UserLgdDto>();
        static List<int> equipLegendia = new List<int>();

        /// <summary>Queues the request that loads the cards, deck and legendia.</summary>
        public static void LoadCards(RequestQueuePack pack)
        {
            Api.AddReqeustQueueData<DeckForm>(pack, new ShowCardDto(), SetForm);
        }

        static void SetForm(DeckForm form)
        {
            if (form.listUserCardDto != null)
            {
                form.listUserCardDto.ForEach(UpdateUserCardDto);
            }
            if (form.listDeckId != null)
            {
                deck = form.listDeckId;
            }
            if (form.listPartyId != null)
            {
                PartyManager.SetParty(form.listPartyId);
            }
            if (form.listUserLgdDto != null)
            {
                userLegendia = form.listUserLgdDto;
            }
            if (form.listEquipLgdId != null)
            {
                equipLegendia = form.listEquipLgdId;
            }
        }

        static bool IsOwned(UserCardDto card)
        {
            return card != null && card.tUserCard != null && card.tUserCard.uid > 0;
        }

        public static List<UserCardDto> GetAllUserCard()
        {
            return userCards.Where(IsOwned).ToList();
        }

        /// <summary>The deck's cards in deck order.</summary>
        public static List<UserCardDto> GetCurrentDeck()
        {
            return deck.Select(id => userCards.Find(c => IsOwned(c) && c.tUserCard.id == id)).Where(c => c != null).ToList();
        }

        public static UserCardDto GetUserCardDataFromId(long cid)
        {
            return userCards.Find(c => c.tUserCard != null && c.tUserCard.cid == cid);
        }

        public static UserCardDto GetUserCardDataFromId(string strCid)
        {
            return userCards.Find(c => c.mCard != null && c.mCard.strCid == strCid);
        }

        /// <summary>Stores the card, replacing the one with the same cid.</summary>
        public static void UpdateUserCardDto(UserCardDto card)
        {
            if (card == null || card.tUserCard == null)
            {
                return;
            }
            var index = userCards.FindIndex(c => c.tUserCard.cid == card.tUserCard.cid);
            if (index < 0)
            {
                userCards.Add(card);
            }
            else
            {
                userCards[index] = card;
            }
        }

        /// <summary>
        /// Sort modes of the card list's dropdown: 0 squad order, 1 rarity, 2 favorites first,
        /// 3 newest first, 4 squad order descending. Ties keep the squad order.
        /// </summary>
        public static List<UserCardDto> GetSortList(List<UserCardDto> list, int sortMode)
        {
            var cards = list.Where(c => c != null);
            if (sortMode == 4)
            {
                return cards.OrderByDescending(c => c.mGalmeza.listOrder).ThenByDescending(c => c.tUserCard.cid).ToList();
            }
            IOrderedEnumerable<UserCardDto> sorted;
            switch (sortMode)
            {
                case 1: sorted = cards.OrderByDescending(c => c.mCard.rarity); break;
                case 2: sorted = cards.OrderByDescending(c => c.tUserCard.favoriteFlag); break;
                case 3: sorted = cards.OrderByDescending(c => c.tUserCard.id); break;
                default: sorted = cards.OrderBy(c => 0); break;
            }
            return sorted.ThenBy(c => c.mGalmeza.listOrder).ThenBy(c => c.tUserCard.cid).ToList();
        }

        /// <summary>Whether the card is in the deck.</summary>
        public static bool IsCard(UserCardDto card)
        {
            return IsOwned(card) && deck.Contains(card.tUserCard.id);
        }

        /// <summary>Puts addCard into the deck and takes removeCard out; either may be null.</summary>
        public static void SetCard(UserCardDto addCard, UserCardDto removeCard, Action onComplete)
        {
            var add = new List<long>();
            var remove = new List<long>();
            if (addCard != null)
            {
                add.Add(addCard.tUserCard.id);
            }
            if (removeCard != null)
            {
                remove.Add(removeCard.tUserCard.id);
            }
            SwapDeck(add, remove, onComplete);
        }

        /// <summary>Sends one deck change: the user card ids to add and to remove.</summary>
        public static void SwapDeck(List<long> addCards, List<long> removeCards, Action onComplete)
        {
            Send(new SwapDeckDto { listAddId = addCards, listRemoveId = removeCards }, onComplete, null);
        }

        /// <summary>Stores the card's favoriteFlag on the server.</summary>
        public static void RequestFavorite(UserCardDto card, Action onComplete, Action<DeckForm> callback)
        {
            Send(new FavoriteDto { cid = card.tUserCard.cid, favoriteFlag = card.tUserCard.favoriteFlag }, onComplete, callback);
        }

        static void Send(BaseRequestDto dto, Action onComplete, Action<DeckForm> callback)
        {
            var pack = Api.CreateReqeustQueuePack(onComplete);
            Api.AddReqeustQueueData<DeckForm>(pack, dto, form =>
            {
                SetForm(form);
                if (callback != null)
                {
                    callback(form);
                }
            });
            Api.StartReqeustQueuePack(pack);
        }

        public static List<UserLgdDto> GetAllUserLegendia()
        {
            return new List<UserLgdDto>(userLegendia);
        }

        public static UserLgdDto GetLegendia(long lgdId)
        {
            return userLegendia.Find(l => l.tUserLegendia.lgdId == lgdId);
        }

        /// <summary>Whether the legendia is equipped in the deck.</summary>
        public static bool IsEquipDia(UserLgdDto lgd)
        {
            return lgd != null && equipLegendia.Contains(lgd.tUserLegendia.lgdId);
        }

        /// <summary>Equips equip and unequips remove; either may be null.</summary>
        public static void SetLegendia(UserLgdDto equip, UserLgdDto remove, Action onComplete)
        {
            Send(new EquipLegendiaDto
            {
                equipLgdId = equip == null ? 0 : equip.tUserLegendia.lgdId,
                removeLgdId = remove == null ? 0 : remove.tUserLegendia.lgdId
            }, onComplete, null);
        }
    }
}
