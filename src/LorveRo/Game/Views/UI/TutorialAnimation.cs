/*
 * Lets a coroutine wait for one run of a tutorial animation. Play fires the Animate trigger and
 * yields every frame until AnimationDone is called, which AnimationDoneStateBehaviour does when
 * the animator exits its state.
 */
using System.Collections;

using UnityEngine;

namespace LorveRo.Game.Views.UI
{
    [RequireComponent(typeof (Animator))]
    public class TutorialAnimation : MonoBehaviour, IPlayableAnimation
    {
        public string layer = "Base";

        private Animator anim;
        private bool done;

        void Awake()
        {
            anim = GetComponent<Animator>();
            anim.SetLayerWeight(anim.GetLayerIndex(layer), 1f);
        }

        public IEnumerator Play()
        {
            // Reset before triggering, so a done flag left over from an earlier run does not end
            // this wait at once.
            done = false;
            anim.SetTrigger("Animate");
            while (!done)
            {
                yield return 0;
            }
        }

        public void AnimationDone()
        {
            done = true;
        }
    }
}
