namespace Meta.GameOver {

	/// <summary> How did the ad go? </summary>
	public enum AdResult { Failed, Skipped, Finished }
}
