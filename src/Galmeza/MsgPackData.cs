/*
 * Gives each master table class one static instance of its rows, parsed from the JSON text that
 * PlayerPrefs holds under Data.Key.MASTER_DATA. GetAllData builds the instance on first use and
 * rebuilds it when the saved text differs from the text it was built from. Find searches those
 * rows.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace Galmeza
{
    /// <summary>
    /// One master table (EMasterIndex named after TRecord: MCard -> CARD) read from what Boot saved
    /// under Data.Key.MASTER_DATA; read again once other master data is saved there.
    /// </summary>
    public class MsgPackData<TData, TRecord> where TData : MsgPackData<TData, TRecord>, new()
    {
        /// <summary>
        /// Static per closed generic type, so every table class keeps its own instance.
        /// </summary>
        public static TData Instance { get; private set; }

        string source;
        public List<TRecord> records = new List<TRecord>();

        static string Saved
        {
            get { return PlayerPrefs.GetString(Data.Key.MASTER_DATA.ToString(), null); }
        }

        public static TData CreateInstance(EMasterIndex index)
        {
            TData data = new TData();
            data.source = Saved;
            // Reads the property named after the index in lower case, so CARD reads card; with no
            // saved text or no such property, the rows stay empty.
            JToken table = data.source == null ? null : JObject.Parse(data.source)[index.ToString().ToLowerInvariant()];
            if (table != null)
            {
                data.records = table.ToObject<List<TRecord>>();
            }
            return Instance = data;
        }

        public static List<TRecord> GetAllData()
        {
            string saved = Saved;
            if (Instance == null || (saved != null && saved != Instance.source))
            {
                // MCard drops its first letter and then matches CARD, ignoring case.
                CreateInstance((EMasterIndex)Enum.Parse(typeof(EMasterIndex), typeof(TRecord).Name.Substring(1), true));
            }
            return Instance.records;
        }

        protected static TRecord Find(Predicate<TRecord> match)
        {
            return GetAllData().Find(match);
        }
    }
}
