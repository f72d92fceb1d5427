using UnityEngine;

public class LoadInfo : MonoBehaviour
{
	
	public static void 	LoadInformation(){
		
		GameInfo.PlayerName  = PlayerPrefs.GetString ("Playername");
		GameInfo.PlayerLevel = PlayerPrefs.GetInt ("Playerlevel");
		GameInfo.Staminia    = PlayerPrefs.GetInt ("Staminia");
		GameInfo.Endurance   = PlayerPrefs.GetInt ("Endurance");
		GameInfo.Intllect    = PlayerPrefs.GetInt ("Intllect");
		GameInfo.Strength    = PlayerPrefs.GetInt ("Strength");
	
	}

}
