/*
 * Background click target; OnClickBg has an empty body, and seCue defaults to button_fail.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Galmeza
{
    public class BgTouchSoundUi : MonoBehaviour
    {
        public SeCue seCue = SeCue.button_fail;

        public void OnClickBg()
        {
        }

    }
}
