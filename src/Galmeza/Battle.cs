/*
 * MonoBehaviour that holds a serialized SceneRoot reference; its Start method has an empty body,
 * so it runs nothing when it starts.
 */
using UnityEngine;
using UI;
using Battle.Requests;
using UnityEngine.Events;
using DeviceKit.MediaKit;
using DeviceKit;
using Character;
using Battle.Entities.Replay;

namespace Galmeza
{
    public class Battle : CustomMonoBehaviour
    {
        [SerializeField]
        private SceneRoot sceneRoot;



        // Use this for initialization
        void Start()
        {
        }
    }
}
