/*
 * Plays looping background music from one surviving instance: the first to wake claims the static
 * slot, loads the clip and outlives scene loads, and the static controls act on it.
 */
using UnityEngine;

public class BackgroundSound : MonoBehaviour {

	private AudioSource _audioSource;
	private AudioClip _music;
	static BackgroundSound _theOnly=null;

	void Awake(){
		if (BackgroundSound._theOnly == null) {
			this._audioSource = this.GetComponent<AudioSource> ();
			this._music = Resources.Load<AudioClip> ("Audio/Chem_Music");
			BackgroundSound._theOnly = this;
			DontDestroyOnLoad (this);
		
		} else {
		
			// Later copies remove only this component, leaving the kept music playing.
			Destroy (this);
		}
	
	}
	void Start () {
		this._audioSource.loop = true;
		this._audioSource.clip = _music;
		this._audioSource.Play ();
	}

	
	public static void playPause(){
		if (_theOnly != null && _theOnly._audioSource.isPlaying) {
			_theOnly._audioSource.Pause ();
		}

	}
	public static void playStop(){
		if (_theOnly != null) {
			_theOnly._audioSource.Stop ();
		}
	}
	public static void playPlay(){
		if (_theOnly != null) {
			_theOnly._audioSource.Play ();
		}

	}

}
