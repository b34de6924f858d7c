/*
 * On contact with an object tagged Player, the pickup fires the event that codTransformacion
 * picks, but only when that event has listeners. It then destroys itself, so a code other than 2
 * or 3, or an event with no listeners, still uses it up.
 */
using UnityEngine;

/// <summary>
/// Form pickup: codTransformacion 2 raises transformacion2 (red), 3 raises transformacion3 (purple).
/// </summary>
public class Transformacion : MonoBehaviour {

	public delegate void EventoTransformacion();
	public static event EventoTransformacion transformacion2;
	public static event EventoTransformacion transformacion3;

	public int codTransformacion = 2;

	void OnTriggerEnter2D(Collider2D coll){
		if (coll.CompareTag ("Player")) {
			if (codTransformacion == 2 && transformacion2 != null)
				transformacion2 ();
			else if (codTransformacion == 3 && transformacion3 != null)
				transformacion3 ();
			Destroy (gameObject);
		}
	}
}
