using UnityEngine;

/// <summary>
/// Camera script: follows the player and holds the current level number. During the free fall it
/// follows the player's height; after it, the height where the player last stood on ground.
/// </summary>
public class SeguirPersonaje : MonoBehaviour {

	public static bool faseCaidaLibre = true;

	private int nivelActual;
	private bool tocandoSuelo;
	private Vector3 posicionSuelo;
	private GameObject personaje;

	void Awake () {
		personaje = GameObject.Find ("Personaje");
		posicionSuelo = personaje.transform.position;
	}

	public int GetNivelActual(){
		return nivelActual;
	}

	public void SetNivelActual(int nivel){
		nivelActual = nivel;
	}

	public void SetFaseCaidaLibre(){
		faseCaidaLibre = false;
	}

	public void TocandoSuelo(bool tocando){
		tocandoSuelo = tocando;
	}

	public void PosicionSuelo(Vector3 posicion){
		if (tocandoSuelo)
			posicionSuelo = posicion;
	}

	void LateUpdate () {
		float y = faseCaidaLibre ? personaje.transform.position.y : posicionSuelo.y;
		transform.position = new Vector3 (personaje.transform.position.x, y, transform.position.z);
	}
}
