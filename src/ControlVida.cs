/*
 * Tracks the player's health and remaining lives in static fields, so both outlive any single
 * instance and carry over when a scene is reloaded. Other code lowers health through
 * DamageRecibido, which only acts while soyMortal is true and then clears it. Update spots the
 * drop by comparing against ultimoValorVida, refreshes the health bar, shows the damage taken,
 * makes the character invulnerable and restores soyMortal one second later. At zero health, Update
 * either spends a life and reloads the level through CargarNivel, or on the last life posts the
 * score and shows the final game-over screen.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;

public class ControlVida : MonoBehaviour {

	public delegate void vidaACero();

	//Gestion de vida
	private static int vidaMax = 100;
	/// <summary>
	/// Because it is static, this value is still zero after a death unless CargarNivel refills it
	/// before loading.
	/// </summary>
	private static int vida = vidaMax;
	private TextMesh mensajeVidas;
	public static bool soyMortal = true;

	//GameOver
	public GameObject gameOver,gameOverNoBack;
	public Transform camaraPos;

	public GameObject personaje;

	GameObject mensaje;
	public GameObject mensajeDanioRecibido;
	/// <summary>
	/// Marks a death as already handled, so later frames at zero health do not repeat it; it is
	/// cleared once health is above zero again.
	/// </summary>
	private bool muereUnaVez;

	/// <summary>
	/// Health seen on the previous frame; a lower current value is how Update detects a fresh hit.
	/// </summary>
	private int ultimoValorVida = vidaMax;

	//Barra de vida
	public GameObject barraVida;

	public GameObject camara;

	private static int numVidas = 3;

	void Awake () {
		mensajeVidas = GetComponent<TextMesh> ();
		personaje = GameObject.Find ("Personaje");

		// With a single life, the first death goes straight to the final game-over branch.
		if(GlobalStatus.GetModoMaestro())
			numVidas=1;
	}

	void Start(){
		
		// The extra-life flag is cleared as it is used, so it is consumed only once; UP1 may still
		// refuse the life.
		if(GlobalStatus.GetVidaExtra()){				
			GlobalStatus.SetVidaExtra(false);
			UP1 ();
		}

	}


	void SerMortal(){
		soyMortal = true;
	}
	public static int GetVidaMax(){
		return vidaMax;
	}
	public static int GetVida(){
		return vida;
	}

	public static void SetVida(int hp){
		vida = hp;
		// Refilling to full health also lifts the hit lockout that DamageRecibido sets.
		if(hp == vidaMax){
				soyMortal = true;
		}	
	}
	
	// Update is called once per frame
	void Update () {
		if(vida > 0){
			muereUnaVez = false;

			//Display de cuanto daño ha recibido
			if(vida < ultimoValorVida){
				// The bar shows the health fraction, e.g. 40 of 100 gives 0.4.
				barraVida.GetComponent<Slider>().value = (float)vida/(float)vidaMax;
				mensaje = Instantiate (mensajeDanioRecibido, new Vector3 (personaje.transform.position.x, personaje.transform.position.y, -3.0f), Quaternion.identity);
				// Shows the amount lost since the last frame, e.g. a drop from 100 to 75 displays
				// 25.
				mensaje.GetComponent<MensajeDanioRecibido>().Display(ultimoValorVida-vida);
				personaje.GetComponent<ControladorPersonaje>().Invulnerable();
				// Until SerMortal runs one second later, DamageRecibido ignores further hits.
				Invoke("SerMortal", 1);
				// A hit steps the form down one level: from form 2, the RED method moves it to 1;
				// from form 1, the BLUE method moves it to 0.
				if(ControladorPersonaje.transformacionActual == 1)
						personaje.GetComponent<ControladorPersonaje>().CambiarColorCuerpoBLUE();	
				else if (ControladorPersonaje.transformacionActual == 2)
						personaje.GetComponent<ControladorPersonaje>().CambiarColorCuerpoRED();
			}
			ultimoValorVida = vida;
			mensajeVidas.text = numVidas+" UP";
		}else if(!muereUnaVez && numVidas > 1){

			numVidas--;
			barraVida.GetComponent<Slider>().value = (float)vida/(float)vidaMax;
			Debug.Log("Jugador ha muerto");
			muereUnaVez = true;
			mensajeVidas.text = numVidas+" UP";
			// The level reloads after 0.7 s, while the character stays hidden.
			Invoke("CargarNivel", 0.7f);
			gameOver.SetActive(true);
			personaje.SetActive(false);
		}else if(!muereUnaVez && numVidas == 1){
			
			barraVida.GetComponent<Slider>().value = (float)vida/(float)vidaMax;
			Debug.Log("Jugador ha muerto");
			muereUnaVez = true;
			
			// On the last life, the score is posted only for a signed-in local user; in the
			// single-life mode it is multiplied by 20.
			if(Social.localUser.authenticated){
				
				if(!GlobalStatus.GetModoMaestro()){
					ManageGoogleServices.AddScoreToLeaderboard("LEADERBOARD_ID",Puntuacion.totalPuntos);
					mensajeVidas.text = "MM false";
				}else{
					ManageGoogleServices.AddScoreToLeaderboard("LEADERBOARD_ID",Puntuacion.totalPuntos*20);
					mensajeVidas.text = "MM true";
				}
				
			}
			Instantiate (gameOverNoBack, new Vector3 (camaraPos.position.x, camaraPos.position.y, camaraPos.position.z), Quaternion.identity);
			gameOver.SetActive(true);
			personaje.SetActive(false);	
		}
	}

	public void UP1(){
		// Lives are capped at five, and no life is added in the single-life mode.
		if(numVidas<5 && !GlobalStatus.GetModoMaestro())
			numVidas++;
	}

	public static void SetVidas(int vidas){
		numVidas = vidas;
	}


	public void CargarNivel(){

		string nivel;
		int nivelActual = 1;

		nivelActual = camara.GetComponent<SeguirPersonaje> ().GetNivelActual ();

		// Maps the camera's level number to a scene name; any unknown number falls back to
		// "Lv1.1".
		switch (nivelActual) {
		case 1:
			nivel = "Lv1.1";
			break;
		case 2:
			nivel = "Lv1.2";
			break;
		case 3:
			nivel = "Lv2.1";
			break;
		default:
			nivel = "Lv1.1";
			break;		
		}

		// Health must be refilled before the reload, because the static value would otherwise
		// still be zero in the new scene; going through SetVida also resets soyMortal.
		ControlVida.SetVida(ControlVida.GetVidaMax());
		Application.LoadLevel(nivel);	
	}

	public static void DamageRecibido(int damage){

		// A hit counts only while soyMortal is true, e.g. health 10 and damage 25 gives -15, which
		// is clamped to 0.
		if(soyMortal){
			soyMortal = false;
			vida -= damage;
			if(vida < 0)
				vida = 0;	
		}

	}

	
}
