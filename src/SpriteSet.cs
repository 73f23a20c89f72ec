/// <summary>
/// Names the sprite sets: trees, small trees and clouds.
/// </summary>
public enum SpriteSet {
	Tree, SmallTree, Cloud
}
