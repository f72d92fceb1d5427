public static class GameInfo {

	public static string PlayerName;
	public static int PlayerLevel;
	public static int Staminia;
	public static int Endurance;
	public static int Intllect;
	public static int Strength;
}
