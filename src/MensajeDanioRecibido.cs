using UnityEngine;

/// <summary>
/// Damage popup: shows "-N" and is gone one second later.
/// </summary>
public class MensajeDanioRecibido : MonoBehaviour {

	public void Display(int danio){
		GetComponent<TextMesh> ().text = "-" + danio;
		Invoke ("DestruirMensaje", 1);
	}

	void DestruirMensaje(){
		Destroy (gameObject);
	}
}
