using UnityEngine;
using UnityEngine.UI;
using Utils;

/// <summary> Gives every Button below this object a click sound. </summary>
public class AddButtonSound : MonoBehaviour
{
    public AudioClip clickSound;

    /// <summary> Call once the buttons are in place; inactive ones are included. </summary>
    public void AddToAllChildren()
    {
        foreach (var button in GetComponentsInChildren<Button>(true))
        {
            button.onClick.AddListener(() => clickSound.Play());
        }
    }
}
