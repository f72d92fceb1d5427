/// <summary>
/// Process-wide player name, level and four stat values held in static fields.
/// </summary>
public static class GameInfo {

	public static string PlayerName;
	public static int PlayerLevel;
	public static int Stamina;
	public static int Endurance;
	public static int Intellect;
	public static int Strength;
}
