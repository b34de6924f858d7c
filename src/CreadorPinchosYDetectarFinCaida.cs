/*
 * Spawns a falling spike or bonus above itself every second during the free-fall phase of level 1,
 * and destroys itself on any other level, when health drops below 1, or on entering a trigger
 * tagged "Finish".
 */
using UnityEngine;

public class CreadorPinchosYDetectarFinCaida : MonoBehaviour {
	
	public GameObject pincho;
	public GameObject bonus;
	
	public GameObject miCamara;
	public bool faseCaidaLibre= true;
	private bool creadorNoTocaSuelo;
	private int contadorBonus;
	private int maximoBonus = 6;

	
	
	void Awake () {
	
	}
	
	void Start () {
		if (miCamara.GetComponent<SeguirPersonaje> ().GetNivelActual () != 1) {
			Destroy(gameObject);
		} else {
			NuevoObjeto();	
		}
	}
	
	private void NuevoObjeto(){
		
		//Si caer objeto de 50% de probabilidad en reaparición, sino, pincho
		if(Random.Range(1f,100f)>50 && contadorBonus < maximoBonus){
			Instantiate (bonus, new Vector3 (Random.Range(transform.position.x-10,transform.position.x+10), transform.position.y+10, 0), Quaternion.identity);
			contadorBonus++;
		}else{
			Instantiate (pincho, new Vector3 (Random.Range(transform.position.x-10,transform.position.x+10), transform.position.y+10, 0), Quaternion.identity);
		}
		
		

		// Reschedules itself every second while faseCaidaLibre is true; once that is false, the
		// spawning loop stops.
		creadorNoTocaSuelo = faseCaidaLibre;
		if(creadorNoTocaSuelo)
			Invoke ("NuevoObjeto", 1);
	}
	
	void Update () {
		if (ControlVida.GetVida() < 1)
			Destroy(gameObject);
	}
	
	void OnTriggerEnter2D(Collider2D other) {
		if (other.tag == "Finish") {
			Debug.Log("Fin de la fase de caida libre, creador pinchos destruido");
			Destroy(gameObject);
		}
	}
}
