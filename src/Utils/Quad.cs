namespace Utils {
	/// <summary> The right-hand vertex indexes of one quad in a MeshBuilder, where the next quad starts. </summary>
	public class Quad {
		public readonly int topRight, bottomRight;

		public Quad(int topRight, int bottomRight) {
			this.topRight = topRight;
			this.bottomRight = bottomRight;
		}
	}
}
