/*
 * Shakes the camera around the position it had at Awake. Each frame it adds an offset from a
 * function of the remaining fraction of time, then restores that position when time runs out.
 * Starting a new shake stops any running one first.
 */
using System;
using System.Collections;

using UnityEngine;

[RequireComponent(typeof (Camera))]
public class CameraShake : MonoBehaviour
{
    private new Camera camera;
    private Vector3 truePosition;

    void Awake()
    {
        camera = GetComponent<Camera>();
        truePosition = camera.transform.position;
    }

    public void Shake(float duration, float magnitude)
    {
        DoShake(duration, _ => magnitude * UnityEngine.Random.insideUnitCircle);
    }

    public void Lurch(float duration, Vector2 vector)
    {
        // t runs from 1 down toward 0, so the lurch starts at -vector and eases back with slight
        // jitter; vector (-0.5, 0) starts the camera 0.5 units right.
        DoShake(duration, t => Vector2.Lerp(Vector2.zero, -vector, t) + 0.1f * UnityEngine.Random.insideUnitCircle);
    }

    private void DoShake(float duration, Func<float, Vector3> position)
    {
        // Only one routine may drive the position, or two would overwrite each other every frame.
        StopAllCoroutines();
        StartCoroutine(ShakeRoutine(duration, position));
    }

    private IEnumerator ShakeRoutine(float duration, Func<float, Vector3> position)
    {
        float remaining = duration;

        while (remaining > 0f)
        {
            camera.transform.position = truePosition + position(remaining / duration);
            remaining -= Time.deltaTime;

            yield return null;
        }

        camera.transform.position = truePosition;
    }
}
