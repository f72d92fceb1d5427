// Stand-in for the Cardboard headset SDK: the start sets Triggered for the frame of a tap.
using UnityEngine;

public class Cardboard : MonoBehaviour {
	public static Cardboard SDK;
	public bool Triggered;
	public bool VRModeEnabled;
	public bool TapIsTrigger;

	void Awake() {
		SDK = this;
	}
}
