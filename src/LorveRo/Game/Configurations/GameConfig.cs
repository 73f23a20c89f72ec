namespace LorveRo.Game.Configurations {
	using Entitas;
	using System.Linq;

	/// <summary> All the things we can configure about the game. </summary>
	public interface GameConfig {

		/// <summary> Set up everything about the game. </summary>
		void Setup (Pool pool);

		/// <summary> Deal with changes mid game. </summary>
		void OnChangeConfig (Pool pool);

		/// <summary>
		/// DamagePerHit is subtracted from this value on each hit. For example, 10 and 3 leave 1
		/// after three hits.
		/// </summary>
		int StartingBeard ();

		/// <summary> Subtract this from the beard when the player hits an obstacle. </summary>
		int DamagePerHit ();

		float CoinChance ();
	}
}
