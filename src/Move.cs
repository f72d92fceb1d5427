/*
 * Runs one level of a Cardboard VR collecting game. Start scatters the required element objects
 * and decoy copies across random slots, one per slot. After the first tap ends the intro, each tap
 * toggles walking along the gaze; tapping a pickup within 4 units moves its index into the first
 * free image slot, and tapping an emptied slot puts it back. Touching DoorCheck compares the
 * collected sprite names with the level formula, opening the door and loading the next scene on a
 * match.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using UnityEngine.UI;


public class Move : MonoBehaviour {
	
	
	
	public bool Check;
	public bool  Level_Test_bool;
	public GameObject CardbrdHead;
	public GameObject Door;
	public float speed;
	public float  First_element;
	private  Animator door_anim;
	private Animator level_test_anim;
	public List<GameObject> place=new List<GameObject>(); 
	public int random_tarr;
	public int random_obj_num;
	public int anv_qan;
	public int Texteri_qanak;
	public int First_name;
	public int mnacord;
	private int openDoor = Animator.StringToHash("open");
	private int lev_anim = Animator.StringToHash("anim");
	private int lev_cont = Animator.StringToHash("cont");
	public GameObject[] qimiakan_tarrer;
	public GameObject[] false_qimiakan_tarrer;
	public GameObject Plane_Door;
	public Text txt;				
	public Sprite[] small_sprites;
	public Sprite emptySprite;
	public Image Pricel;
	public Image Excellent;
	public Image Take;
	public Image Throw;
	public Image Level_test;
	public Image[]image_convas;
	public int[]int_convas;
	public string[] formula_array_final;	
	public GameObject Taptostart;
	AudioSource _audio;
	AudioSource _audio_excellent;
	/// <summary>
	/// Static, so it holds across scenes; Awake replaces it with the saved level_num, or saves the
	/// default of 1 when no key exists.
	/// </summary>
	public static int Level_number =1;
	
	
	
	void Awake() {
	
		Level_Test_bool = true;
		_audio = GetComponent<AudioSource>();
		_audio_excellent = CardbrdHead.GetComponent<AudioSource>();

		if (!PlayerPrefs.HasKey ("level_num")) {
			PlayerPrefs.SetInt ("level_num", Level_number);
		} else {
			 Level_number = PlayerPrefs.GetInt ("level_num");
		}


		
		Plane_Door.SetActive (false);
		anv_qan = 0;
		txt = txt.GetComponent<Text> ();
		door_anim = Door.GetComponent<Animator> ();
		level_test_anim = Level_test.GetComponent<Animator> ();
		
	}
	void Start () {
		
		SaveInfo.SaveAllInformation();

		level_test_anim.SetTrigger (lev_anim);
		// Sorted so OnTriggerEnter can compare it slot by slot with the sorted collected names.
		Array.Sort (formula_array_final);

			small_sprites = Resources.LoadAll<Sprite>("small_icons/tarer");	
		qimiakan_tarrer = GameObject.FindGameObjectsWithTag ("element");
		false_qimiakan_tarrer = GameObject.FindGameObjectsWithTag ("falsetarr");
		
		// Each element takes a random remaining slot that is then removed, so place needs at least
		// as many slots as there are elements.
		for (int i = 0; i < qimiakan_tarrer.Length; i++) {
			Makerandom_num ();
			qimiakan_tarrer [i].transform.position = place [random_tarr].transform.position;
			qimiakan_tarrer [i].transform.parent = place [random_tarr].transform;
			place.RemoveAt(random_tarr);
		}
		
	    mnacord = place.Count;
		print (mnacord+"mnacord"); 
			// Every slot left gets a decoy, a copy of a falsetarr object picked by the random
			// index modulo their count.
			for (int i=0; i<mnacord; i++) {
				
				random_tarer ();
				GameObject q=Instantiate (false_qimiakan_tarrer[random_obj_num % false_qimiakan_tarrer.Length], place [random_obj_num].transform.position, Quaternion.identity);
			    q.transform.parent = place [random_obj_num].transform;
			place.RemoveAt(random_obj_num);
		}
	}
	
	void Makerandom_num(){
		random_tarr = UnityEngine.Random.Range (0, place.Count);
	}
	void random_tarer(){
		random_obj_num = UnityEngine.Random.Range (0, place.Count);
		
	}
	
	

	
	
	void Update(){
		print (Level_number+"moooooooooov");
		// The first tap only ends the intro; Level_Test_bool clears 0.3 s later in Pricel_True, so
		// that tap does not also start walking.
		if (Cardboard.SDK.Triggered && Level_Test_bool)  {
			
			Taptostart.SetActive(false);
			level_test_anim.SetTrigger (lev_cont);
			StartCoroutine (Pricel_True());
		}


		print (PlayerPrefs.GetInt ("level_num")+"plaaaay");

		print (anv_qan + "anv_qan");
		
		if (Cardboard.SDK.Triggered && !Level_Test_bool) {
			Check = !Check;
			
		}
		if (Check && !Level_Test_bool) {
			GetComponent<CharacterController> ().Move (CardbrdHead.transform.forward * Time.deltaTime * speed);
		}
		
		RaycastHit hit;
		Ray CameraRay = new Ray (transform.position, CardbrdHead.transform.forward);
		Debug.DrawRay (transform.position, CardbrdHead.transform.forward * 4);
		
		if (Physics.Raycast (CameraRay, out hit, 4)) {
			if (hit.collider.tag == "element" || hit.collider.tag == "falsetarr") {
				
				print ("kpav");
				Take.gameObject.SetActive (true);
			} else {
				
				
				Take.gameObject.SetActive (false);
				
				
			}
			
			if (hit.collider.tag == "element" || hit.collider.tag == "falsetarr") {
				
				// Pickups stop once anv_qan reaches Texteri_qanak; the slot is tagged hello so it
				// can later be looked at and tapped to return the item.
				if (Cardboard.SDK.Triggered && anv_qan < Texteri_qanak) {
					_audio.Play ();
					Take.gameObject.SetActive (false);
					hit.collider.gameObject.SetActive (false);
					hit.collider.transform.parent.tag = "hello";
					// The pickup's Text lineSpacing stores its index into small_sprites, e.g. 5
					// selects small_sprites[5].
					First_element = hit.collider.gameObject.GetComponent<Text>().lineSpacing;
					First_name = (int)First_element;
					anv_qan=anv_qan+1;
					AddImage();
				}
				
				
				
				
				
			}
			
			
			if (hit.collider.tag == "hello" && Cardboard.SDK.Triggered) {
				
				
				
				_audio.Play ();
				hit.collider.transform.tag = "Untagged";
				anv_qan=anv_qan-1;
				
				
				// The slot's second child is shown again, and its stored index locates the
				// matching image to clear.
				hit.collider.transform.GetChild(1).gameObject.SetActive (true);
				float big_name = hit.collider.transform.GetChild (1).gameObject.GetComponent<Text> ().lineSpacing;

				for (int i=0; i<image_convas.Length;i++){
					if(image_convas[i].sprite==small_sprites[(int)big_name])
					{
						
						image_convas[i].sprite=emptySprite;
						break;
					}
					
					
				}
				
				
			}
			
			
			if (hit.collider.tag == "hello") {
				Throw.gameObject.SetActive (true);
				
				
			} else {
				Throw.gameObject.SetActive (false);
				
			}
			
		}
		
	}
	
	
	public void AddImage(){
		
		// Fills the first slot holding emptySprite and copies the index to its Text; with no empty
		// slot nothing is added.
		for (int i = 0; i < image_convas.Length; i++) {
			if (image_convas[i].sprite==emptySprite) {
				
				image_convas[i].sprite=small_sprites[First_name];
				image_convas [i].GetComponentInChildren<Text> ().lineSpacing = First_name;
				
				print("texadri:"+i+ " vandakum");
				
				
				break;
				
				
				
				
				
				
			}
			
			
			
			
		}
		
		
		
		
	}
	
	
	public void OpenDoor_f(){
		
		_audio_excellent.Play ();
		Plane_Door.SetActive (false);
		door_anim.SetTrigger (openDoor);
		 Pricel.gameObject.SetActive (false);
		Excellent.gameObject.SetActive (true);
		
		StartCoroutine (LoadNextLevel());
		
		for (int i=0; i<image_convas.Length;i++) {
			
			image_convas[i].gameObject.SetActive(false);
			
			
		}
		
		
	}
	
	
	
	IEnumerator LoadNextLevel() {
	
		yield return new WaitForSeconds(1.2f);


	
			// The next scene's build index is both saved as level_num and loaded after the 1.2 s
			// pause.
			Level_number = Application.loadedLevel + 1;

		PlayerPrefs.SetInt ("level_num",Level_number);

		Application.LoadLevel (Application.loadedLevel + 1);
		
	
		
	}
	
	IEnumerator DoorFalse() {
		
		
		yield return new WaitForSeconds(3);
		
		
		Plane_Door.SetActive (false);
		
		
		
		
	}
	IEnumerator Pricel_True() {
		
		yield return new WaitForSeconds(0.3f);
		
		
		Level_Test_bool=false;
		Pricel.gameObject.SetActive (true);
		
	}
	
	
	
	
	void OnTriggerEnter(Collider other){
		
	
		
		
		
		if (other.gameObject.name == "DoorCheck") {
			
			
			string[] group_sort_formula= new string[image_convas.Length];
			
			for (int i = 0; i < image_convas.Length; i++) {
				
				group_sort_formula [i] = image_convas [i].sprite.name;
				
			}
			
			// Sorting makes pickup order irrelevant: names B, A, A become A, A, B and match a
			// sorted formula of A, A, B. Empty slots contribute emptySprite's name, and
			// formula_array_final needs at least as many entries as there are slots.
			Array.Sort (group_sort_formula);
			
			int j = 0;
			
			for (; j < image_convas.Length; j++) {
				
				if ( group_sort_formula [j] != formula_array_final [j]) {
					
					break;
				}
				
			}
			// j reaches the slot count only when no name differed; otherwise Plane_Door shows for
			// 3 s via DoorFalse.
			if (j >= image_convas.Length) {
				OpenDoor_f ();
				
			} else {
				
				
				Plane_Door.SetActive (true);
				
				StartCoroutine (DoorFalse ());
			}
		}
	}
	
	
}
