using UnityEngine;
using UnityEngine.UI;

public class PulsarBoton : MonoBehaviour {
	
	public string siguienteEscena;
	public AudioClip sonidoClick;
	bool cargaEscena;
	public int codOp= 1;
	public GameObject globalStatus;
	private GameObject personaje;

	void Awake(){
		personaje= GameObject.Find("Personaje");
	}

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// codOp picks the action: 2 shows achievements, 3 shows the ranking and 5 signs in. Every
	/// other value loads siguienteEscena.
	/// </summary>
	void OnMouseDown(){
		switch (codOp) {

		case 2: 
			if(!Social.localUser.authenticated){
				Debug.Log("Log in to see achiviements");
			}
			else{
				ManageGoogleServices.ShowAchievementsUI();
				Debug.Log("ACHIVIEMENTS");
			}
			break;
		case 3:
			if(!Social.localUser.authenticated){
				Debug.Log("Log in to see the ranking");
			}
			else{
				ManageGoogleServices.ShowLeaderboardsUI();
				Debug.Log("Ranking");
			}
			break;

		case 5: 
			Debug.Log("Hey im here");
			if(!Social.localUser.authenticated){
				ManageGoogleServices.IniciarSesion();
			}

			break;

		default:
			// 4 is hard mode with one life and 6 is normal mode with three lives. Both reset the
			// score.
			if (codOp == 4) {
				Puntuacion.totalPuntos = 0;
				ControlVida.SetVidas(1);
				GlobalStatus.SetModoMaestro (true);
				
			} else if (codOp == 6) {
				Puntuacion.totalPuntos = 0;
				ControlVida.SetVidas(3);
				GlobalStatus.SetModoMaestro (false);
			}
			// cargaEscena is never cleared, so repeated clicks schedule CargarNivel only once.
			if (!cargaEscena) {
				// A click from the pause menu arrives with timeScale 0. Invoke runs on scaled time
				// and would never fire at that speed, and the pause scripts set it back to 0 each
				// frame while their flag holds.
				Pausar.juegoEnPausa = false;
				ActivarPausa.juegoEnPausa = false;
				Time.timeScale = 1;
				if (codOp == 1 || codOp == 4 || codOp == 6) {
					if (personaje != null) {
						personaje.GetComponent<ControladorPersonaje> ().DeleteCheckpoint ();
					}
				}
				// The longer delay lets the click sound play before the scene changes.
				if (sonidoClick != null) {
					AudioSource.PlayClipAtPoint (sonidoClick, Camera.main.transform.position);
					cargaEscena = true;
					Invoke ("CargarNivel", 0.7f);
				} else {
					cargaEscena = true;
					Invoke ("CargarNivel", 0.25f);
				}
			}
			break;
		}
		
	}

	public void CargarNivel(){
		// Health is refilled on every load. The score is reset only for "GameScene".
		ControlVida.SetVida (ControlVida.GetVidaMax ());
		if (siguienteEscena.Equals ("GameScene")) {
			Puntuacion.totalPuntos = 0;
		}
		Application.LoadLevel(siguienteEscena);
	}


}
