using System;
using System.Collections.Generic;
using System.Linq;

namespace Galmeza
{
    /// <summary>
    /// Tutorial steps: flags holds the steps shown since the app started; the story progress ("Tutorial" +
    /// TutorialProgress) is kept in the server's key/values.
    /// </summary>
    public static class TutorialManager
    {
        public enum TutorialType
        {
            TutorialDeckEdit2,
            TutorialDeckEdit3,
            TutorialDeckEdit4,
            TutorialDeckEdit5,
            TutorialDeckEdit6,
            TutorialDeckEdit7,
            TutorialGasha,
            TutorialGashaStart,
            TutorialBattleLegendia,
            TutorialNormalLegendia
        }

        /// <summary>Story steps in the order the player reaches them.</summary>
        public enum TutorialProgress
        {
            Stage1_1,
            Gasha
        }

        public static HashSet<TutorialType> flags = new HashSet<TutorialType>();

        /// <summary>The step the tutorial overlay shows; null when none.</summary>
        public static TutorialType? Current;

        public static void SetTutorial(TutorialType type)
        {
            flags.Add(type);
            Current = type;
            TutorialUi.Show(type);
        }

        /// <summary>
        /// True when every story step is done and no deck-edit tutorial is under way.
        /// </summary>
        public static bool EndTutorial()
        {
            foreach (TutorialProgress progress in Enum.GetValues(typeof(TutorialProgress)))
            {
                if (!ServerData.Get<bool>("Tutorial" + progress, false))
                {
                    return false;
                }
            }
            return !flags.Contains(TutorialType.TutorialDeckEdit2) || flags.Contains(TutorialType.TutorialDeckEdit7);
        }

        public static void ResetFlags()
        {
            flags.Clear();
            Current = null;
        }

        /// <summary>Numbers of the tutorial_N textures a story step shows: 1 to 20 for the gacha step, none for the others.</summary>
        public static List<int> GetTextureIndexs(TutorialProgress progress)
        {
            return progress == TutorialProgress.Gasha ? Enumerable.Range(1, 20).ToList() : new List<int>();
        }

        public static string GetTextureAssetPath(int index)
        {
            return AssetBundleUtility.GetAssetBundlePath(AssetBundleType.tutorial, "tutorial_" + index);
        }

        /// <summary>The tutorial draw ends the gacha step of the story: its save goes in the draw's pack.</summary>
        public static void TutorialStartGashaEnd(RequestQueuePack pack)
        {
            var key = "Tutorial" + TutorialProgress.Gasha;
            if (!ServerData.Get<bool>(key, false))
            {
                ServerData.RequestAddData(pack, key, true);
            }
        }
    }
}
