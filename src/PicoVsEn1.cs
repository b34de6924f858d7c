/*
 * Turns the enemy into a scorable kill when a Player or Rock hits this child collider: it plays
 * the parent's "muerte" animation, waits, adds points and destroys the parent.
 */
using UnityEngine;
using System.Collections;

public class PicoVsEn1 : MonoBehaviour {

	private Animator animator;
	private bool estoyVivo = true;

	void Awake(){
		animator = gameObject.transform.parent.GetComponent<Animator> ();
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}

	IEnumerator CabezaVolando(){
		animator.SetBool ("muerte", true);
		yield return new WaitForSeconds (0.5f);
		Puntuacion.totalPuntos = Puntuacion.totalPuntos + GlobalStatus.puntuacionEn1;
		Destroy (this.gameObject.transform.parent.gameObject);
	}

	void OnCollisionEnter2D (Collision2D coll){
	
		Debug.Log ("Colision con el puntoDebil pro parte de "+ coll.gameObject.tag);
		if ((coll.gameObject.CompareTag("Player") || coll.gameObject.CompareTag("Rock")) && estoyVivo) {
			// Cleared before the coroutine starts, so hits during the wait cannot score twice.
			estoyVivo = false;
			StartCoroutine ("CabezaVolando");
		}
	}
}
