using System.Collections;
using UnityEngine;

/// <summary>
/// Boss countdown on this object's text; at zero the player's health goes to 0.
/// </summary>
public class TiempoBoss : MonoBehaviour {

	public void CuentaAtras(){
		StartCoroutine (Contar ());
	}

	IEnumerator Contar(){
		for (int segundos = GlobalStatus.tiempoCuentaAtras; segundos > 0; segundos--) {
			GetComponent<TextMesh> ().text = segundos.ToString ();
			yield return new WaitForSeconds (1);
		}
		GetComponent<TextMesh> ().text = "0";
		ControlVida.SetVida (0);
	}

	public void DestruirCuentraAtras(){
		Destroy (gameObject);
	}
}
