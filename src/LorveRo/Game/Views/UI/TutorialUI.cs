/*
 * Holds references to the tutorial widgets and shows or hides the instruction text and the
 * progress bar by toggling their GameObjects. Both start hidden from Awake.
 */
using UnityEngine;
using UnityEngine.UI;

namespace LorveRo.Game.Views.UI
{
    public class TutorialUI : MonoBehaviour
    {
        public Text instructions;
        public Slider progressBar;

        public TutorialAnimation gripIndicator;
        public TutorialAnimation jumpShortIndicator;
        public TutorialAnimation jumpLongIndicator;
        public TutorialAnimation rollIndicator;
        public TutorialAnimation chopIndicator;
        public GameObject chopGuide;

        public void Awake()
        {
            HideInstructions();
            HideProgressBar();
        }

        public void ShowInstructions(string message)
        {
            instructions.text = message;
            instructions.gameObject.SetActive(true);
        }

        public void HideInstructions()
        {
            instructions.gameObject.SetActive(false);
        }

        /// <summary>
        /// The value is written before the bar is activated, so it never appears with a stale
        /// value; with no argument it is set to 0.
        /// </summary>
        public void ShowProgressBar(float progress = 0f)
        {
            progressBar.value = progress;
            progressBar.gameObject.SetActive(true);
        }

        public void HideProgressBar()
        {
            progressBar.gameObject.SetActive(false);
        }
    }
}
