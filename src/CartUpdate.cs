/// <summary> What a cart item can change in the game state. </summary>
public struct CartUpdate {
	/// <summary>
	/// Either field can be empty, so an update may add, remove, or swap an item.
	/// </summary>
	public CatalogItem? remove;
	public CatalogItem? add;
	public ToggleButton button;
	public int prevValue;
	public int nextValue;
}
