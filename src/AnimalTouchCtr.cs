using UnityEngine;
using UnityEngine.UI;

public class AnimalTouchCtr : MonoBehaviour {
	Collider bearCollider;
	RaycastHit raycastHit;

	public Animator ani;
	public AudioSource aud;

	string [] word;

	void Start () {
		word = new string[5]{ "Fox" , "Dog", "Cat", "Bat", "Dad" };
	}

	// Update is called once per frame
	void Update () {
		if (Input.GetMouseButtonDown (0)) {
			Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			// Only the nearest hit counts, so a face piece behind another collider won't react.
			if (Physics.Raycast (ray, out raycastHit)) {
				for (int i = 0; i < word.Length; i++) {
					// Names must match exactly, e.g. "BEAR_Face_Dog"; the words differ, so one tap
					// fires at most once.
					if (raycastHit.collider.name == "BEAR_Face_" + word [i]) {
						ani.SetTrigger ("Body");
						aud.Play ();
						Invoke ("Body", 2);
					}
				}
			}
		}
	}

	// Runs once the body animation has had its two seconds, so a trigger the animator has not
	// taken yet doesn't fire it again.
	void Body () {
		ani.ResetTrigger ("Body");
	}
}
