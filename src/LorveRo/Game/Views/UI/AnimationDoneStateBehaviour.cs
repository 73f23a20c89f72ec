/*
 * When the animator leaves the state this behaviour is attached to, it tells any
 * IPlayableAnimation on the same GameObject that its animation is done.
 */
using UnityEngine;

namespace LorveRo.Game.Views.UI
{
    public class AnimationDoneStateBehaviour : StateMachineBehaviour
    {
        public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            var playable = animator.gameObject.GetComponent<IPlayableAnimation>();
            if (playable != null)
            {
                playable.AnimationDone();
            }
        }
    }
}
