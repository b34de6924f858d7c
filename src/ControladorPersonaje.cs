/*
 * Moves the player character from joystick input. Update flips the sprite and sets the horizontal
 * velocity, and during free fall it also forces a fixed downward speed. FixedUpdate drives the
 * animator and checks for ground with an overlap circle; the first ground contact ends free fall,
 * tells the camera and raises finFaseCaidaLibre. Jumping, egg laying, portals and checkpoints are
 * driven from outside through public methods. The static transformacionActual holds the form (0, 1
 * or 2); it changes through the colour methods, which Transformacion events and the damage
 * handling in ControlVida call.
 */
using UnityEngine;

public class ControladorPersonaje : MonoBehaviour {
	
	//velocidad movimiento y fuerza del salto
	private float fuerzaSalto = 1500;
	
	public bool tocandoSuelo;
	public Transform comprobadorSuelo;
	public float radioComprobador = 0.05f;
	public LayerMask mascaraSuelo;
	public Vector3 valorScale;
	private bool mirandoDerecha = true;
	private float multiplicadorVelocidad;
	/// <summary>
	/// Static, so it carries over into reloaded scenes, where Start reapplies the matching sprite.
	/// </summary>
	public static int transformacionActual = 0;
	private float velocidadMovimiento = 7;
	private float velocidadMovimientoFinal;
	public GameObject miCamara;
	/// <summary>
	/// Stays true until the first ground contact; meanwhile Update overrides vertical speed, and
	/// both the ground jump and egg laying are refused.
	/// </summary>
	public bool faseCaidaLibre = true;
	private bool llamarCambioCamara;
	private float acelerometroX;
	private Animator animator;
	/// <summary>
	/// Makes sure the end of free fall is reported only once per instance.
	/// </summary>
	private bool sueloTocado1Vez;
	public float velocidadCaidaLibre = -3;
	private float fuerzaSegundoSalto;
	public GameObject en1;
	public GameObject huevo;
	private bool invulnerable;
	private SpriteRenderer cuerpo;
	public Sprite redBody,purpleBody,blueBody;
	/// <summary>
	/// Set by the ground jump and cleared by the air jump, which allows exactly one extra jump per
	/// ground jump.
	/// </summary>
	private bool primerSalto;
	public GameObject joystick;
	public GameObject botonSaltar;
	private bool saltar;
	private Vector2 posicionActualJoystick;
	
	public delegate void EventoPosicionJugador();
	public static event EventoPosicionJugador finFaseCaidaLibre;
	
	void Awake () {
		animator = GetComponent<Animator> ();
		cuerpo = gameObject.GetComponentInChildren<SpriteRenderer> ();
		
	}
	
	/// <summary>
	/// Transformation events reach this character only while it is enabled.
	/// </summary>
	void OnEnable(){
		Transformacion.transformacion2 += CambiarColorCuerpoRED;
		Transformacion.transformacion3 += CambiarColorCuerpoPURPLE;
	}
	
	void OnDisable(){
		Transformacion.transformacion2 -= CambiarColorCuerpoRED;
		Transformacion.transformacion3 -= CambiarColorCuerpoPURPLE;
	}
	
	/// <summary>
	/// Static, so it survives the scene reload after a death; Start then moves the character to the
	/// checkpoint for the current level.
	/// </summary>
	static bool loadCheckpoint;
	
	void Start () {
		
		
		Debug.Log("Checkpoint vale en el start : " + loadCheckpoint);
		
		if(loadCheckpoint){
			// Checkpoint position for each level, e.g. level 2 starts at (46, -81.5); an unknown
			// level keeps the position set in the scene.
			switch(miCamara.GetComponent<SeguirPersonaje>().GetNivelActual()){
				
			case 1:
				transform.position = new Vector3(-5,-75,0);
				break;
			case 2:	
				transform.position = new Vector3(46,-81.5f,0);
				break;
			case 3:	
				transform.position = new Vector3(112,9,0);
				break;
			default:
				break;
			}
		}
		
		Time.timeScale = 1;

		if(transformacionActual == 1)
			cuerpo.sprite = redBody;
		
		if(transformacionActual == 2)
			cuerpo.sprite = purpleBody;
		
	}
	
	
	//Controla la invulnerabilidad
	private void setInvulnerable(bool estado){
		invulnerable = estado;
		Invoke ("setInvulnerable (false)", 1);
	}
	
	public bool getInvulnerable(){
		Debug.Log ("get invulnerable devuelve: " + invulnerable);
		return invulnerable;
	}
	
	
	void FixedUpdate () {
		
		posicionActualJoystick = joystick.GetComponent<Joystick>().GetEstadoJoystick();
		
		//Controlar animacion de correr
		if(posicionActualJoystick != Vector2.zero){
			animator.SetBool("Corriendo",true);
		}else{
			animator.SetBool("Corriendo",false);
		}
		
		
		//Detector de si toco suelo
		tocandoSuelo = Physics2D.OverlapCircle (comprobadorSuelo.position, radioComprobador, mascaraSuelo);
		
		// The camera is told only when the ground state changes, together with the position at
		// that moment.
		if(tocandoSueloAntes != tocandoSuelo){
			miCamara.GetComponent<SeguirPersonaje>().TocandoSuelo(tocandoSuelo);
			miCamara.GetComponent<SeguirPersonaje>().PosicionSuelo(transform.position);
		}
		
		tocandoSueloAntes = tocandoSuelo;
		
		//Aqui serian las animaciones
		animator.SetBool ("Volando", faseCaidaLibre);
		
		
		//Comprobar si toca suelo volviendo a caida libre
		if (tocandoSuelo) {
			faseCaidaLibre = false;

			//Cuando toca suelo por 1era vez en el juego
			if(!sueloTocado1Vez){
				sueloTocado1Vez = true;
				miCamara.GetComponent<SeguirPersonaje>().SetFaseCaidaLibre();
				if(finFaseCaidaLibre != null)
					finFaseCaidaLibre();
			}
		}
		
		
	}
	
	private bool tocandoSueloAntes; 
	private Vector3 posicionPersonajeACongelar;
	
	public void CheckpointReached(){
		loadCheckpoint = true;
		Debug.Log ("Cpoint reached : " + loadCheckpoint);
	}
	
	public void DeleteCheckpoint(){
		loadCheckpoint = false;
		Debug.Log ("CHECKPOINT DELETED : " + loadCheckpoint);
	}
	
	public void CambiarColorCuerpoBLUE(){
		if(transformacionActual == 1){		
			Debug.Log("Cambiar el color a BLUE ya!");
			GetComponent<AudioSource>().Play();
			cuerpo.sprite = blueBody;
			transformacionActual = 0;
		}
	}
	
	public void CambiarColorCuerpoRED(){
		// RED applies from any form other than 1, so it also steps form 2 down to 1; BLUE only
		// goes from 1 to 0; PURPLE only goes from 1 to 2.
		if(transformacionActual != 1){		
			Debug.Log("Cambiar el color a RED ya!");
			GetComponent<AudioSource>().Play();
			cuerpo.sprite = redBody;
			transformacionActual = 1;
		}
		
	}
	public void CambiarColorCuerpoPURPLE(){
		if(transformacionActual == 1){			
			Debug.Log("Cambiar el color a PURPLE ya!");
			GetComponent<AudioSource>().Play();
			cuerpo.sprite = purpleBody;
			transformacionActual = 2;
		}
	}
	
	
	private void FlipSprite(){

		mirandoDerecha = !mirandoDerecha;

		
		// The sprite is mirrored by negating the x scale, which also mirrors any child objects.
		valorScale = transform.localScale;
		valorScale.x*=-1;
		transform.localScale = valorScale;
		
	}
	
	public void CrearHuevo(){
		
		// Eggs can be laid only after free fall and only in form 1 or 2; each spawns 0.2 units
		// below the character at z 1.
		if(!faseCaidaLibre){
			if(transformacionActual>0){
				Debug.Log("Puse un huevo");
				Instantiate (huevo, new Vector3 (transform.position.x, transform.position.y-0.2f, 1), Quaternion.identity);
			}
		}
		
	}
	
	public void Portal(){
		
		// Keeps x and z and moves the character to height 16.
		gameObject.transform.position = new Vector3 (transform.position.x, 16, transform.position.z);
		
		Debug.Log ("Atravieso un portal");
		
	}
	
	public void Saltando() {
		//El primer salto desde el suelo si no está en caida libre
		if(tocandoSuelo && !faseCaidaLibre){
			
			// The horizontal part of the force is the current x velocity, not a facing direction.
			GetComponent<Rigidbody2D>().AddForce (new Vector2 (GetComponent<Rigidbody2D>().velocity.x, fuerzaSalto));
			tocandoSuelo = false;
			primerSalto = true;
			return;
		}
		//En caso de estar saltando y dar al boton, hace el segundo salto
		else if(primerSalto && !tocandoSuelo){
			if (mirandoDerecha)
				fuerzaSegundoSalto = fuerzaSalto;
			else fuerzaSegundoSalto = -fuerzaSalto;
			//Segundo salto (en el aire)
			GetComponent<Rigidbody2D>().AddForce (new Vector2 (GetComponent<Rigidbody2D>().velocity.x, fuerzaSalto));
			primerSalto = false;
		}	
	}
	
	public void Invulnerable(){
		Debug.Log ("En invulnerable, colision entre " + en1.GetComponent<Collider2D> () + " y " + gameObject.GetComponentInChildren<Collider2D> ());
		// Turns off collisions between layers 9 and 10 for 1.5 s, after which
		// DejarDeSerInvulnerable turns them back on.
		Physics2D.IgnoreLayerCollision (9, 10, true);
		Invoke ("DejarDeSerInvulnerable", 1.5f);
	}
	
	private void DejarDeSerInvulnerable(){
		Physics2D.IgnoreLayerCollision (9, 10, false);
	}
	
	void Update () {
		
		posicionActualJoystick = joystick.GetComponent<Joystick>().GetEstadoJoystick();
		
		//Joystick a la derecha
		if(posicionActualJoystick.x > 0 && !mirandoDerecha){
			FlipSprite();
		}else if(posicionActualJoystick.x < 0 && mirandoDerecha){
			//Joystick a la izquierda
			FlipSprite();
		}
		
		//El personaje se para si el joystick vuelve a la posicion inicial
		if(posicionActualJoystick.x > 0)
			velocidadMovimientoFinal=velocidadMovimiento;
		else if(posicionActualJoystick.x < 0)
			velocidadMovimientoFinal=velocidadMovimiento*-1;
		else if(posicionActualJoystick.x == 0)
			velocidadMovimientoFinal=0;
		
		// Horizontal speed is plus or minus 7, or zero. Outside free fall, physics keeps the
		// vertical speed; in free fall it is pinned to velocidadCaidaLibre, -3 by default.
		if (!faseCaidaLibre) {
			
			GetComponent<Rigidbody2D>().velocity = new
				Vector2 (velocidadMovimientoFinal, GetComponent<Rigidbody2D>().velocity.y);
			//Salto
				animator.SetBool("Saltando",!tocandoSuelo);
			
		} else{
			//Caida libre
			GetComponent<Rigidbody2D>().velocity = new Vector2(velocidadMovimientoFinal, velocidadCaidaLibre);
		}
	}
}
