/*
 * Pauses gameplay through a static flag that Update turns into Time.timeScale every frame, and
 * shows a pause menu prefab under the canvas. CambiarEstadoPausa toggles both the menu and the
 * flag, but only while tutorialON is false. ActivarPausa and EliminarPausa change the flag without
 * a menu, and they set tutorialON so the toggle is blocked during that pause. VolverAlMenu and
 * RestartNivel zero the score, call DeleteCheckpoint on the character and load a scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Pausar : MonoBehaviour {
	/// <summary>
	/// Static so other scripts can read or clear it; while it stays true, Update keeps time frozen.
	/// </summary>
	public static bool juegoEnPausa;
	private GameObject instanciaMenu;
	public GameObject menuHijo;
	private GameObject miCamara;
	private GameObject miCanvas;
	private Transform playPause;
	public string escenaMenu;
	private int nivelActual;
	private bool tutorialON;
	private GameObject personaje;

	// Use this for initialization
	void Awake () {
		miCamara = GameObject.Find("Main Camera");
		miCanvas = GameObject.Find("Canvas");
		// The canvas's first child is the reference point that CrearMenu offsets the menu from.
		playPause = miCanvas.transform.GetChild (0).transform;

	}

	void Start () {
		tutorialON = false;
		juegoEnPausa = false;
		if (!miCamara) {
			Debug.Log("No se encontro la camara");;

		} else {
			Debug.Log("Tengo la camara");;

		}
		if (nivelActual == 0) {
			Debug.Log("No se encontra el componente: " + nivelActual);;
			
		} else {
			Debug.Log("Tengo el componente: " + nivelActual);;

		}
	}
	
	// Update is called once per frame
	void Update () {
		if (juegoEnPausa) {
			// This is written every frame, so any other timeScale change is overwritten while the
			// flag holds.
			Time.timeScale = 0;
		} else {
			Time.timeScale = 1;
		}
	}
	public void ActivarPausa(){
		if (juegoEnPausa == false) {
			tutorialON = true;
			juegoEnPausa = true;
		}
	}
	public void EliminarPausa(){
		if (juegoEnPausa == true) {
			tutorialON = false;
			juegoEnPausa = false;
		}
	}
	public void CambiarEstadoPausa(){
		// With tutorialON true neither branch runs; for example, after ActivarPausa the toggle
		// does nothing until EliminarPausa.
		if (juegoEnPausa == true && tutorialON == false) {
			DestruirMenu();
			juegoEnPausa = false;
		} else if (juegoEnPausa == false && tutorialON == false) {
			CrearMenu();
			juegoEnPausa = true;
		}
	}
	
	private void CrearMenu(){

		instanciaMenu = Instantiate(menuHijo, new Vector3(miCamara.transform.position.x, miCamara.transform.position.y, miCamara.transform.position.z+2), Quaternion.identity);
		instanciaMenu.transform.parent = miCanvas.transform;
		// Once reparented, the menu is placed 500 units below playPause in canvas-local space,
		// replacing the world position used at spawn.
		instanciaMenu.transform.localPosition= playPause.localPosition + new Vector3(0,-500,0) ;

		if (miCamara.GetComponent<SeguirPersonaje> ().GetNivelActual () == 1) {

			// Only on level 1, the anchored position is overwritten with the camera's x and y.
			instanciaMenu.GetComponent<RectTransform>().anchoredPosition = miCamara.transform.position;

			Debug.Log ("El menu se crea en IF1 : " + miCamara.transform.position);
		 } else if (miCamara.GetComponent<SeguirPersonaje> ().GetNivelActual () == 2) {

			Debug.Log ("El menu se crea en IF2 : " + miCamara.transform.position);
		} else {
			Debug.Log ("El menu se crea en ELSE : " + miCamara.transform.position);
		}

	}

	private void DestruirMenu (){
		Destroy (instanciaMenu);
	}
	public void VariableTutorial (){
		tutorialON = true;
	}
	public void VolverAlMenu(){
		personaje= GameObject.Find("Personaje");
		Puntuacion.totalPuntos = 0;

		personaje.GetComponent<ControladorPersonaje>().DeleteCheckpoint();
		Application.LoadLevel(escenaMenu);
	}

	public void RestartNivel(){
		GameObject miCamara = GameObject.Find ("Main Camera");
		nivelActual=miCamara.GetComponent<SeguirPersonaje> ().GetNivelActual ();
		Debug.Log("REstart"+nivelActual);
		Puntuacion.totalPuntos = 0;
		personaje = GameObject.Find("Personaje");
		// Any level other than 1–3 loads nothing, though the score was already reset above.
		switch (nivelActual) {
		case 1:
			personaje.GetComponent<ControladorPersonaje>().DeleteCheckpoint();
			SceneManager.LoadScene ("Lv1.1");
			break;
		case 2:
			personaje.GetComponent<ControladorPersonaje>().DeleteCheckpoint();
			SceneManager.LoadScene ("Lv1.2");
			break;
		case 3:
			personaje.GetComponent<ControladorPersonaje>().DeleteCheckpoint();
			SceneManager.LoadScene ("Lv2.1");
			break;
		}
	}
}
