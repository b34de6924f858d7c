/*
 * Runs the scripted events of level 2 and registers level 2 with the camera. Once the player
 * passes x 165, it shows a tutorial, removes the blocks BloqueGris0 to BloqueGris2 one per second
 * with a sound, and calls the onTrap2 delegate. Below y -81 and past x 50, it saves a checkpoint
 * once and shows a one-second message. The first transformation to form 3 shows a tutorial; the
 * first to form 2 only unsubscribes.
 */
using UnityEngine;
using System.Collections;

public class EveNv1_2 : MonoBehaviour {


	public GameObject textoCuentaAtras;
	public GameObject miCamara;
	public GameObject personaje;

	public AudioClip audioCrearBloqueGris;
	
	GameObject bloqueGrisADestruir;
	
	public delegate void LogicaNv2 ();
	/// <summary>
	/// A public static delegate that other scripts can assign; it is called once when the trap
	/// fires, and only if it is set.
	/// </summary>
	public static LogicaNv2 onTrap2;

	public GameObject tutorial3,tutorial4,tutorial5;
	
	private bool trap2ON;

	GameObject hellGate;

	bool checkpoint;
	
	void OnEnable () {

		Transformacion.transformacion2 += CrearTutorial4;
		Transformacion.transformacion3 += CrearTutorial5;
	}

	void OnDisable () {
		Transformacion.transformacion2 -= CrearTutorial4;
		Transformacion.transformacion3 -= CrearTutorial5;
	}
	
	void Awake () {
		miCamara.GetComponent<SeguirPersonaje> ().SetNivelActual (2);
		hellGate = GameObject.Find("hellGate");
	}
	
	void Start () {
		
	}

	void CrearTutorial3(){
		Instantiate (tutorial3, new Vector3 (miCamara.transform.position.x, miCamara.transform.position.y, -9), Quaternion.identity);	
	}

	void CrearTutorial4(){
		Transformacion.transformacion2 -= CrearTutorial4;
		
	}
	
	void CrearTutorial5(){
		Transformacion.transformacion3 -= CrearTutorial5;
		Instantiate (tutorial5, new Vector3 (miCamara.transform.position.x, miCamara.transform.position.y, -9), Quaternion.identity);	
	}

	IEnumerator ColumnaBloquesGrises() {
		for (int i = 0; i < 3; i++) {
			AudioSource.PlayClipAtPoint(audioCrearBloqueGris,miCamara.transform.position);
			// Block names are built from the loop index, giving BloqueGris0, BloqueGris1 and
			// BloqueGris2.
			bloqueGrisADestruir = GameObject.Find("BloqueGris"+i);		
			Destroy (bloqueGrisADestruir);
			// Waits one second between removals, so the column disappears over three seconds.
			yield return new WaitForSeconds(1);
		}
	}

	void Update () {
		
		// trap2ON makes the trap fire only once per scene.
		if (personaje.transform.position.x > 165 && !trap2ON) {
			trap2ON = true;

			CrearTutorial3();
			StartCoroutine(ColumnaBloquesGrises());
			
			if(onTrap2!=null)onTrap2 ();
			
		}//if

		//Checkpoint		
		if (personaje.transform.position.y < -81) {
			
			if(personaje.transform.position.x > 50 && !checkpoint){
				personaje.GetComponent<ControladorPersonaje>().CheckpointReached();
				
				GetComponent<MeshRenderer>().enabled = true;
				Invoke ("DestruirMensaje", 1f);
				checkpoint = true;
			}

		} //if

	} //update

	void DestruirMensaje(){
		GetComponent<MeshRenderer>().enabled = false;
	}
	
}
