/*
 * Scenes with fixed numeric values, and the songs that can play.
 */
namespace Meta {
	public enum Scene { Base = 0, MainMenu = 1, Character = 2, Game = 3, GameOver = 4 }
	public enum Song { BadAndUgly, DownHomeRag, RockingCountryMan, StompTheCountry }
}
