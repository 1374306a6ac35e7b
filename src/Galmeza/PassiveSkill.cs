/*
 * Returns the passive effect records of one requested Effect kind for a battle unit, or for all
 * living units of a side, keeping only records whose activation conditions hold. A passive from
 * master data holds two '|'-separated lists, condition strings and effect ids, paired by index.
 * GetEffects keeps the entries whose effectId equals the requested value. Only then does it run
 * that entry's condition string through CheckConditions, which resolves each id with
 * CheckCondition.
 */
using System.Collections.Generic;

namespace Galmeza
{
    //==============================
    // パッシブスキル管理
    //==============================
    public class PassiveSkill
    {
        //==============================
        // パッシブの発動条件
        //==============================
        public enum Condition
        {
            /// <summary>
            /// Values are cast from master-data condId, so only a condId of 0 maps to a known case.
            /// </summary>
            NONE,	 // なし
        }

        //==============================
        // パッシブエフェクト
        //==============================
        public enum Effect
        {
            NONE,	// なし

            //---------------
            // ダメージに対する防御
            NODAMAGE_EXCEPT_COMBO = 1,		// コンボ攻撃に対する無敵
            NODAMAGE_EXCEPT_SUPERSKILL = 2,	// 奥義に対する無敵
            /// <summary>
            /// This is implicitly 3; the values here are compared as integers with master-data
            /// effectId.
            /// </summary>
            NODAMAGE_EXCEPT_LEGENDIA_RELEASE, // レジェンディアゲージ解放に対する無敵
            GUTS_EXCEPT_BATTLE_SKILL = 4,	// バトルスキル攻撃に対してHP1残す

            LEGENDIA_LAST_RELEASE_ONLY = 5,	// ラストレジェンディアゲージ解放でのみレジェンディアゲージ解放使用可能に

            SHUFFLE_DAMAGE = 6,	// ダメージを分散

            //---------------
            // クリティカル
            CRITICAL_ELEMENT = 101,			// 与ダメ属性有利クリティカル率
            CRITICAL_GALMEZA,				// 与ダメ戦隊カテゴリー属性有利クリティカル率

            //---------------
            // ダメージ上下
            DAMAGE_ELEMENT = 111,			// 与ダメ属性有利
            DAMAGE_GALMEZA,					// 与ダメ戦隊カテゴリー属性有利

            RESIST_BUFF = 121,				// バフ成功率
            RESIST_BUFF_GALMEZA = 122,		// バフ成功率戦隊カテゴリー属性

            //---------------
            // コンボ・奥義抵抗
            DAMAGE_REDUCTION_COMBO = 131,	// コンボ攻撃に対する被ダメージダウン
            DAMAGE_REDUCTION_SUPERSKILL = 132,	// 奥義に対する被ダメージダウン
        };


        //==============================
        // パッシブ効果をチェック
        //==============================
        static bool CheckConditions(string conditionIds)
        {
            // OR groups are split by '/', and the AND ids inside a group by ','. For "1,2/3", both
            // 1 and 2 must pass, otherwise 3 alone is tried.
            string[] ConditionsList = conditionIds.Split('/');		// AND条件またぎの発動条件リストを分解
            bool Result = false;
            foreach (string sConditions in ConditionsList)	// OR演算でまたいた回数分繰り返す
            {
                // int.Parse throws FormatException on an empty or non-numeric piece, so an empty
                // string or a trailing ',' or '/' throws instead of passing.
                int[] Conditions = System.Array.ConvertAll(sConditions.Split(','), s => int.Parse(s));			// A 条件を分解し整数値に変換
                bool Check = true;
                foreach (int ConditionId in Conditions)		// AND 演算で発動条件をチェック
                {
                    Check &= CheckCondition(ConditionId);
                }
                Result |= Check;

                // Stops at the first passing group; if no group passes, false is returned.
                if (Result)
                {
                    break;
                }
            }

            return Result;
        }

        //=====================================
        // 発動条件のチェック チェック項目が追加されたらここに記述する
        //=====================================
        static bool CheckCondition (int conditionId)
        {
            bool Result = false;
            MPassiveCondition PassiveConditionData = MasterDataPassiveCondition.GetPassiveConditionData(conditionId);

            // Only NONE has a case, so any other condId leaves Result false.
            Condition condition = (Condition)PassiveConditionData.condId;
            switch (condition)
            {
                case Condition.NONE:	// なし　常に発動
                    Result = true;
                    break;
            }

            return Result;
        }


        //=====================================
        // 引数で指定したバトルユニットの情報からパッシブのエフェクト情報を得る
        //=====================================
        public static List<MPassiveEffect> GetEffects(BattleUnit unit, Effect effect)
        {
            List<MPassiveEffect> Result = new List<MPassiveEffect>();

            MPassive PassiveData = MasterDataPassive.GetPassiveData(unit.battleCard.card.mCard.psvId);
            if (PassiveData != null)
            {
                // The loop counts condition entries, so the effect list needs at least as many
                // entries or indexing throws.
                string[] PsvConditionIds = PassiveData.psvCondIds.Split('|');
                string[] PsvEffectIds = PassiveData.psvEffectIds.Split('|');
                for (int PassiveIdx = 0; PassiveIdx < PsvConditionIds.Length; ++PassiveIdx)
                {
                    int PsvEffectId = int.Parse(PsvEffectIds[PassiveIdx]);
                    MPassiveEffect PassiveEffectData = MasterDataPassiveEffect.GetPassiveEffectData(PsvEffectId);
                    // Because this filter runs first, condition strings of non-matching entries
                    // are never parsed.
                    if ((int)effect == PassiveEffectData.effectId)
                    {
                        if (CheckConditions(PsvConditionIds[PassiveIdx]))
                        {
                            Result.Add(PassiveEffectData);
                        }
                    }
                }
            }

            // The list is empty when the card has no passive data or nothing matches.
            return Result;
        }

        //=====================================
        // バトルユニットが入っているリスト内のバトルユニットの情報からパッシブのエフェクト情報を得る
        //=====================================
        public static List<MPassiveEffect> GetEffects(BattleUnit.UnitType type, Effect effect)
        {
            List<MPassiveEffect> Result = new List<MPassiveEffect>();

            List<BattleUnit> UnitList = BattleManager.GetBattleUnits(type);
            int Count = UnitList.Count;
            for (int UnitIdx = 0; UnitIdx < Count; ++UnitIdx )
            {
                // Units with hp of zero or below are skipped; the other units' results are
                // appended in list order, and duplicates are kept.
                if (UnitList[UnitIdx].hp > 0)		// 死んでたら対象外
                {
                    Result.AddRange(GetEffects(UnitList[UnitIdx], effect));
                }
            }

            return Result;
        }
    }
}
