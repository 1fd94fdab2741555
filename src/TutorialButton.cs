/*
 * Controls a tutorial element: Start caches its Animator, then callers set its local position,
 * show or hide its GameObject, and play named animator states.
 */
using UnityEngine;

public class TutorialButton : MonoBehaviour {
	private Animator animator;

	public TutorialButton() {

	}

	// Use this for initialization
	void Start () {
		this.animator = GetComponent<Animator> ();
	}

	public void SetCoordenates(float x, float y) {
		Vector2 newCoordenates = new Vector2 (x, y);
		this.transform.localPosition = newCoordenates;
	}

	public void Show(bool visible) {
		this.transform.gameObject.SetActive (visible);
	}

	public void Play(string name) {
		this.animator.Play (name);
	}
}
