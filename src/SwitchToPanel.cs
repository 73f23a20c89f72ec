/*
 * A button handler that hides its own panel and shows the target panel on click.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class SwitchToPanel : MonoBehaviour {
    public GameObject targetPanel;
    public GameObject myPanel;

    private void Awake() {
        GetComponent<Button>().onClick.AddListener(() => {
            myPanel.SetActive(false);
            targetPanel.SetActive(true);
        });
    }
}
