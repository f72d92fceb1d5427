/*
 * Copies the player's level, name and four stat values from GameInfo into PlayerPrefs, under keys
 * that any loader must match exactly as spelled here.
 */
using UnityEngine;
using UnityEngine.UI;
using LitJson;


public class SaveInfo : MonoBehaviour {

	public static void SaveAllInformation(){

		 PlayerPrefs.SetInt ("Playerlevel", GameInfo.PlayerLevel);

		 PlayerPrefs.SetString ("Playername", GameInfo.PlayerName);

		 PlayerPrefs.SetInt ("Staminia", GameInfo.Stamina);

		PlayerPrefs.SetInt ("Endurance", GameInfo.Endurance);

		PlayerPrefs.SetInt ("Intllect", GameInfo.Intellect);

	 PlayerPrefs.SetInt ("Strength", GameInfo.Strength);

		print ("Save Info");
	}
}
