/*
 * Works out the visible world area from a fixed width of 35.555557 units and the screen's aspect
 * ratio. CameraSize then sets the orthographic camera to that height. Bounds holds the four edges
 * as world coordinates.
 */
using UnityEngine;

namespace Meta {
  [System.Serializable]
  public class CameraProperties {
    public readonly Vector2 center, size;
    public readonly Bounds worldBounds;
    public readonly Bounds groundBounds;
    public readonly float margin;

    public CameraProperties(Vector2 center) {
      this.center = center;
      // Height divided by width: at 1920x1080 it is 0.5625, so the height is 20 units; at
      // 1080x1920 it is about 63.2.
      var aspectRatio = (float) Screen.height / Screen.width;
      size = new Vector2(35.555557F, 35.555557F * aspectRatio);
      worldBounds = new Bounds(center.x + size.x / 2, center.x - size.x / 2,
                               center.y + size.y / 2, center.y - size.y / 2);
      // The horizontal edges are divided by cos(10°), about 0.985, so with center x 0 the right
      // edge moves from 17.78 to about 18.05; the vertical edges stay the same.
      groundBounds =
        new Bounds(worldBounds.right / Mathf.Cos(Mathf.PI / 18), worldBounds.left / Mathf.Cos(Mathf.PI / 18), worldBounds.upper, worldBounds.lower);
      margin = 5F;
    }
  }

  public struct Bounds {
    public readonly float right, left, upper, lower;

    public Bounds(float right, float left, float upper, float lower) {
      this.right = right;
      this.left = left;
      this.upper = upper;
      this.lower = lower;
    }
  }

  public class CameraSize : MonoBehaviour {
    void Start() {
      // Orthographic size is half the visible height, and AppCon.Instance must already exist.
      Camera.main.orthographicSize = AppCon.Instance.CamProps.size.y / 2;
    }
  }
}
