/*
 * Copies six saved player values from PlayerPrefs into GameInfo's static fields; keys never saved
 * give an empty string or zero.
 */
using UnityEngine;

public class LoadInfo : MonoBehaviour
{
	
	public static void 	LoadInformation(){
		
		GameInfo.PlayerName  = PlayerPrefs.GetString ("Playername");
		GameInfo.PlayerLevel = PlayerPrefs.GetInt ("Playerlevel");
		GameInfo.Stamina     = PlayerPrefs.GetInt ("Staminia");
		GameInfo.Endurance   = PlayerPrefs.GetInt ("Endurance");
		GameInfo.Intellect   = PlayerPrefs.GetInt ("Intllect");
		GameInfo.Strength    = PlayerPrefs.GetInt ("Strength");
	
	}

}
