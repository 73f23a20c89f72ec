using Utils;

/// <summary> Mostly to interact with other entities involving tiers. </summary>
public interface ITierValue <V> {

	/// <summary>
	/// Subtract should undo Add, so removing an item reverses its addition.
	/// </summary>
	V Add(V a, V b);

	V Subtract(V a, V b);
}

public interface ITierViewWrite <T> {

	void Added(int tier, T item);

	void Removed(int tier, T item);
}

public interface ITierViewRead <V> {

	V Get(int tier);
}
