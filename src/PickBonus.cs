using UnityEngine;

public class PickBonus : MonoBehaviour {
	public GameObject mensajePuntosBonus;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	//PARA DETERMINAR SI EL PERSONAJE RECOGIÓ EN PICKUP
	void OnTriggerEnter2D(Collider2D coll){
		Debug.Log ("Choco con "+ coll.tag);
		// Only the Player collects the bonus, which is worth 300 points.
		if (coll.CompareTag("Player")) {
			Puntuacion.totalPuntos=Puntuacion.totalPuntos+300;
			Destroy(this.gameObject);
		}
	}
}
