/*
 * Gives global access to scene view references. Awake stores this instance and fetches CameraShake
 * from the main camera, so other scripts should read Instance and cameraShake only after that
 * Awake has run.
 */
using UnityEngine;

namespace LorveRo.Game.Views
{
    public class Views : MonoBehaviour
    {
        public GameObject skyAxis;
        public GameObject groundAxis;

        public ParticlePool particlePool;
        [HideInInspector]
        public CameraShake cameraShake;

        public UIRefs ui;

        public static Views Instance { get; private set; }

        void Awake()
        {
            Instance = this;
            cameraShake = Camera.main.GetComponent<CameraShake>();
        }
    }
}
