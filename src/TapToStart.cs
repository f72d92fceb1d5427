/*
 * Waits four seconds after start, then loads scene index 0.
 */
using System.Collections;
using UnityEngine;

public class TapToStart : MonoBehaviour {
	void Start() {
		StartCoroutine(OpenStart());
	}

	IEnumerator OpenStart() {
		yield return new WaitForSeconds(4.0f);
		Application.LoadLevel(0);
	}
}
