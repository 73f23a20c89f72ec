namespace Utils {
	/// <summary> The four vertex indexes of one quad in a MeshBuilder. </summary>
	public class Quad {
		public readonly int topLeft, topRight, bottomRight, bottomLeft;

		public Quad(int topLeft, int topRight, int bottomRight, int bottomLeft) {
			this.topLeft = topLeft;
			this.topRight = topRight;
			this.bottomRight = bottomRight;
			this.bottomLeft = bottomLeft;
		}
	}
}
