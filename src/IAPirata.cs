using UnityEngine;

/// <summary>
/// The pirate: a Player reaching its trigger readies the ship.
/// </summary>
public class IAPirata : MonoBehaviour {

	public delegate void Barco();
	public static event Barco BarcoListo;

	void OnTriggerEnter2D(Collider2D coll){
		if (coll.CompareTag ("Player") && BarcoListo != null)
			BarcoListo ();
	}
}
