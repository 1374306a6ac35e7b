using System;

namespace Galmeza
{
    /// <summary>
    /// The player's missions as home needs them: how many are cleared and wait for their reward.
    /// </summary>
    public static class AllMissionManager
    {
        [Serializable]
        public class MissionForm
        {
            public int clearCount;
        }

        /// <summary>Missions cleared whose reward has not been received yet.</summary>
        public static int ClearCount { get; private set; }

        public static void RequestShowMission(RequestQueuePack pack)
        {
            Api.AddReqeustQueueData<MissionForm>(pack, new PlayerManager.Request(ApiID.MissionShow), form =>
            {
                ClearCount = form.clearCount;
            });
        }
    }
}
