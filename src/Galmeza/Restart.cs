using System;

namespace Galmeza
{
    /// <summary>
    /// Where a restart of the app resumes; saved in Data under RESTART_STATE.
    /// </summary>
    [Serializable]
    public class Restart
    {
        public enum State
        {
            NONE
        }

        public State state;

        public Restart(State state)
        {
            this.state = state;
        }
    }
}
