using System;

namespace Galmeza
{
    /// <summary>
    /// The skill level-up dialog of the card list; its close button is passed on as an event.
    /// </summary>
    public class SkillLevelUpDialog : BaseDialogUi
    {
        public event Action OnClickCloseEvent;

        public void OnClickClose()
        {
            if (OnClickCloseEvent != null)
            {
                OnClickCloseEvent();
            }
        }
    }
}
