namespace LorveRo.Game.Configurations {
	/// <summary> The normal run: BaseConfig's rules and the stanzas of the stanza file by level. </summary>
	public class StandardConfig : BaseConfig {
	}
}
