/*
 * Drives a gaze menu: each frame a 4-unit ray is cast from this object along the head's forward
 * direction. The tag of the hit collider chooses both the action run when the Cardboard trigger
 * fires and the button that plays its scale animation. zoom_button lets that animation fire once
 * per gaze. PlayerPrefs key level_num links newGame to ContinueGame.
 */
using UnityEngine;

public class StartGame : MonoBehaviour {
	
	private Animator button_anim_01;
	private Animator button_anim_02;
	
	public GameObject button_01;
	public GameObject button_02;
	public GameObject CardbrdHead;

	public bool zoom_button;
	
	/// <summary>
	/// Hashed once, so SetTrigger avoids hashing the string each frame.
	/// </summary>
	private int but_anim = Animator.StringToHash ("scale_button");
	public bool PlayerPrefsBool;

	public void newGame(){
	
		Application.LoadLevel(1);
		PlayerPrefs.SetInt("level_num",1);

	}

	public void ContinueGame(){
		// A stored value of 1 or below counts as no saved progress, including the 0 returned when
		// the key is missing.
		if (PlayerPrefs.GetInt ("level_num") > 1) {
						Application.LoadLevel (PlayerPrefs.GetInt ("level_num"));
		
				} else {
						print ("no saved levels");
		
			
				}
		}

	// Use this for initialization
	void Start () {
	
		
		button_anim_01 = button_01.GetComponent<Animator> ();
		button_anim_02 = button_02.GetComponent<Animator> ();
	}
	
	// Update is called once per frame
	void Update () {
		RaycastHit hit;
		Ray shootray = new Ray(transform.position,CardbrdHead.transform.forward);
		Debug.DrawRay(transform.position,CardbrdHead.transform.forward * 4);
		
		if(Physics.Raycast(shootray,out hit,4))
		{
			if(hit.collider.tag == "newgame")
			{
				if(Cardboard.SDK.Triggered)
				{

					newGame();
				}
			}

			if(hit.collider.tag == "continue")
			{
				if(Cardboard.SDK.Triggered)
				{
					ContinueGame();
				}
			}

			if(hit.collider.tag == "Playagain")
			{
				if(Cardboard.SDK.Triggered)
				{
					ContinueGame();
				}
			}

			if(hit.collider.tag == "Buy")
			{
				if(Cardboard.SDK.Triggered)
				{
					Iap_config.BuyLvl();
				}
			}

			if(hit.collider.tag == "newgame" && !zoom_button)
			{
				button_anim_01.SetTrigger(but_anim);
				zoom_button = true;
			}
			if(hit.collider.tag == "continue" && !zoom_button)
			{
				button_anim_02.SetTrigger(but_anim);
				zoom_button = true;
			}

			if(hit.collider.tag == "Buy" && !zoom_button)
			{
				button_anim_02.SetTrigger(but_anim);
				zoom_button = true;
			}

			if(hit.collider.tag == "Playagain" && !zoom_button)
			{
				button_anim_01.SetTrigger(but_anim);
				zoom_button = true;
			}


			}
		else
		{
			// Only a miss clears the flag, so moving gaze straight from one tagged button to
			// another leaves the second button unanimated.
			zoom_button = false;
		}
	}
}
