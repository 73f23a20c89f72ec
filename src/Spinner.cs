using UnityEngine;

/// <summary> Turns its object while active, to show that something is under way. </summary>
public class Spinner : MonoBehaviour
{
    /// <summary> Degrees a second; negative turns clockwise. </summary>
    public float speed = -360f;

    float angle;

    void Update()
    {
        angle = (angle + speed * Time.deltaTime) % 360f;
        transform.localRotation = Quaternion.Euler(0f, 0f, angle);
    }
}
