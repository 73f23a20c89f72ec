/// <summary>
/// Serializable tuning values for movement, jumps and action durations. Gravity is derived from
/// jump height and apex time; the defaults give -(2×9)/(0.5×0.5) = -72.
/// </summary>
[System.Serializable]
public class GameProperties {
	public static readonly float ppu = 100f;

	public float positionLow; // bottom of runner
	public float positionMid = 5.6f; // invokes
	public float positionHigh = 10f; // jumps top

	public float runSpeed = 20;

	public float timeToJumpApex = .5f;
	public float maxJumpHeight = 9;
	public float minJumpHeight = 2f;
	public float remJumpHeight = 1;
	
	public float rollDuration = 0.35f;
	public float chopDuration = 0.7f;
	public float throwDuration = 0.8f;

	public float startingRespite = 2f;

	public float foot = 3f;

	public float Gravity {
		get { return -(2 * maxJumpHeight) / (timeToJumpApex * timeToJumpApex); }
	}
}
