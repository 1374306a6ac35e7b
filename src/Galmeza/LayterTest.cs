/*
 * Offers a back handler that changes scene from LayerTest to TermsOfService.
 */
using UnityEngine;
using DG.Tweening;

namespace Galmeza
{
    public class LayterTest : MonoBehaviour
    {
        public void OnClickBack()
        {
            SceneChangeManager.SceneChange(SceneID.LayerTest, SceneID.TermsOfService);
        }
    }
}
