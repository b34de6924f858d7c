/*
 * Runs the scripted events of level 1. It registers level 1 with the camera, resets the form and
 * health, and shows tutorial prefabs after the first transition and when free fall ends. It also
 * reacts to the first transformation to each of forms 2 and 3. Update saves a checkpoint once the
 * player drops below y -80. Past x 56 it finishes the level: it unlocks an achievement for a
 * signed-in user, releases locks 3 and 5, shows the victory prefab and hides the character.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class EveNv1_1 : MonoBehaviour {
	
	public GameObject tutorial1,tutorial2,tutorial3,tutorial4,tutorial5;
	public GameObject miCamara;

	public GameObject personaje;
	

	TextMesh mensajeCheckpoint;
	
	private bool trap1ON,trap2ON,fin;

	private float velocidadCaidaLibre;
	public delegate void LogicaNv1 ();

	public GameObject victoria;

	void OnEnable () {
		ControladorPersonaje.finFaseCaidaLibre += FinFaseCaidaLibre;
		Transformacion.transformacion3 += CrearTutorial5;
		Transformacion.transformacion2 += CrearTutorial4;
	}

	void OnDisable () {
		ControladorPersonaje.finFaseCaidaLibre -= FinFaseCaidaLibre;
		Transformacion.transformacion3 -= CrearTutorial5;
		Transformacion.transformacion2 -= CrearTutorial4;
	}

	void Awake () {
		// Resets the static form, so level 1 always begins in the base form, even after a reload.
		ControladorPersonaje.transformacionActual = 0;
		// The free-fall speed is used as a vertical offset for the tutorial prefabs; since it is
		// negative, the first prefab appears below the camera and the second above it.
		velocidadCaidaLibre = GameObject.Find ("Personaje").GetComponent<ControladorPersonaje> ().velocidadCaidaLibre;
		miCamara.GetComponent<SeguirPersonaje> ().SetNivelActual (1);
	}

	void Start () {
		ControlVida.SetVida(ControlVida.GetVidaMax());
		SeguirPersonaje.faseCaidaLibre = true;
		Invoke ("CrearTutorial1", 0.1f);
	}

	void CrearTutorial1(){
		Instantiate (tutorial1, new Vector3 (miCamara.transform.position.x, miCamara.transform.position.y + velocidadCaidaLibre, -9), Quaternion.identity);	
		
	}

	void FinFaseCaidaLibre(){
		Instantiate (tutorial2, new Vector3 (miCamara.transform.position.x, miCamara.transform.position.y - velocidadCaidaLibre, -9), Quaternion.identity);	
	}

	void CrearTutorial4(){
		// Unsubscribes before spawning, so the tutorial appears only on the first transformation.
		Transformacion.transformacion2 -= CrearTutorial4;
		Instantiate (tutorial4, new Vector3 (miCamara.transform.position.x, miCamara.transform.position.y, -9), Quaternion.identity);	
	}

	void CrearTutorial5(){
		Transformacion.transformacion3 -= CrearTutorial5;
		Instantiate (tutorial5, new Vector3 (miCamara.transform.position.x, miCamara.transform.position.y, -9), Quaternion.identity);	
	}

	bool checkpoint;

	void Update () {
		//Checkpoint a bajar a la mitad del nivel
		if (personaje.transform.position.y < -80 && !checkpoint) {	
			
			// This object's own mesh serves as the checkpoint message and is shown for one second.
			GetComponent<MeshRenderer>().enabled = true;
			Invoke ("DestruirMensaje", 1f);
			
			personaje.GetComponent<ControladorPersonaje>().CheckpointReached();
			checkpoint = true;
		} //if
		if (personaje.transform.position.x > 56 && !fin){
			if(Social.localUser.authenticated)
			{
				ManageGoogleServices.UnlockAchievement("ACHIEVEMENT_ID");
			}

			// Each lock is released only when its getter returns true.
			if(GlobalStatus.GetCandado3()){
				GlobalStatus.DesbloquearCandado3();
			}
			
			if(GlobalStatus.GetCandado5()){
				GlobalStatus.DesbloquearCandado5();
			}

			// Stops the ending from running again on later frames.
			fin = true;

			Instantiate (victoria, new Vector3 (personaje.transform.position.x, miCamara.transform.position.y, miCamara.transform.position.z), Quaternion.identity);
			personaje.SetActive(false);
		}
	}

	void DestruirMensaje(){
		GetComponent<MeshRenderer>().enabled = false;
	}
	
}
