/*
 * Drives a boss that stays idle until the finTrap2 event fires, then walks left, hurts the player
 * on contact and loses health when a rock hits it. Each rock hit freezes it for 1.5 seconds, after
 * which the next rock is spawned at a fixed spot, so the fight advances rock by rock. A
 * self-rescheduling check every 2 seconds gives the boss an upward impulse when it has barely
 * moved. A hit at its last health step, with the player alive, ends the fight.
 */
using UnityEngine;
using UnityEngine.UI;

public class IACrabGod : MonoBehaviour {
    public GameObject textoCuentaAtras;
    public GameObject barraVida;
    public GameObject nuevaBarraVida;
    public Transform camara;
    public GameObject victoria;
    public GameObject personaje;
    public GameObject rock;

    /// <summary>
    /// Negative so the boss walks toward decreasing x; AumentarVelocidad raises it to -5 twelve
    /// seconds after waking.
    /// </summary>
    float velocidadMovimiento = -1.5f;
    float vidaCrab = 1f;
    /// <summary>
    /// False until DespertarBoss runs, so Update leaves the body alone before the event.
    /// </summary>
    bool crabAlive;
    private Animator myAnimator;
    private Rigidbody2D myRigidBody;
    /// <summary>
    /// personajeTocado and rocaTocada are one-second cooldowns so one contact counts once.
    /// </summary>
    bool personajeTocado;
    bool rocaTocada;
    /// <summary>
    /// Which rock RecuperarFuerzas spawns next, starting at 1.
    /// </summary>
    private int rockNumero = 1;
    bool debilitado;
    /// <summary>
    /// Last x written by Update while walking, sampled by ControlDeErrores.
    /// </summary>
    float posicionAnterior;
    GameObject canvas;
    /// <summary>
    /// err1 of 0 means no first sample has been taken yet.
    /// </summary>
    float err1;
    float err2;
    float scrollBarVida;

    void OnEnable() {
        // Paired with the removal in OnDisable so a disabled boss is not woken.
        TrapEvent2.finTrap2 += DespertarBoss;
    }

    void OnDisable() {
        TrapEvent2.finTrap2 -= DespertarBoss;
    }

    void Awake() {
        myAnimator = GetComponent<Animator>();
        canvas = GameObject.Find("Canvas");
        myRigidBody = GetComponent<Rigidbody2D>();
    }

    void Start() {
        debilitado = false;
    }

    void Update() {
        //Movimiento constante
        if (crabAlive && debilitado == false) {
            // Only x is set, so gravity still acts on y.
            GetComponent<Rigidbody2D>().velocity = new Vector2(velocidadMovimiento, GetComponent<Rigidbody2D>().velocity.y);
            posicionAnterior = gameObject.transform.position.x;
        } else if (crabAlive && debilitado == true) {
            // Zeroing both axes holds the boss still while it is weakened.
            GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        }
    }

    void ControlDeErrores() {
        Debug.Log("Controlando");
        if (err1 == 0)
            err1 = posicionAnterior;
        else {
            err2 = posicionAnterior;

            // Walking left should lower x by more than 1 between samples; err1 = 40 and err2 =
            // 39.5 gives 39 < 39.5, so it jumps, while err2 = 37 does not.
            if (err1 - 1 < err2) {
                Debug.Log("Error detectado");
                if (transform.position.x < 50) {
                    myRigidBody.AddForce(new Vector2(0, 30000), ForceMode2D.Impulse);
                } else {
                    myRigidBody.AddForce(new Vector2(0, 10000), ForceMode2D.Impulse);
                }
            }

            // Starts a fresh pair, so a jump check happens on every second call, about every 4
            // seconds.
            err1 = 0;
        }

        Invoke("ControlDeErrores", 2f);
    }

    void DespertarBoss() {
        crabAlive = true;
        textoCuentaAtras.GetComponent<TiempoBoss>().CuentaAtras();
        myAnimator.SetBool("CrabDespierta", crabAlive);
        Invoke("AumentarVelocidad", 12f);
        // The new slider starts full to match vidaCrab of 1.
        nuevaBarraVida = Instantiate(barraVida);
        nuevaBarraVida.transform.SetParent(canvas.transform, false);
        nuevaBarraVida.transform.position = new Vector3(85, 128f, 0f);
        nuevaBarraVida.GetComponent<UnityEngine.UI.Slider>().value = 1f;
        Invoke("ControlDeErrores", 2f);
    }

    void GolpearAlBoss() {
        Debug.Log("La vida del boss es: " + vidaCrab);
        // Health runs from 1 to 0 in steps of 0.2, matching the slider range. Each hit above the
        // threshold costs 0.2. A hit at or below it defeats the boss, but only while the player
        // still has life. The 0.01 margin allows for the float's rounding (four steps leave 0.20000003).
        if (vidaCrab > 0.2 + 0.01) {
            Debug.Log("Bajando vida del crab");
            vidaCrab -= 0.2f;
            Debug.Log("Boss golpeado por la roca");
            nuevaBarraVida.GetComponent<UnityEngine.UI.Slider>().value = vidaCrab;
            debilitado = true;
            Invoke("RecuperarFuerzas", 1.5f);
        } else if (ControlVida.GetVida() > 0) {
            textoCuentaAtras.GetComponent<TiempoBoss>().DestruirCuentraAtras();
            Puntuacion.totalPuntos += GlobalStatus.puntuacionCrabGod;
            crabAlive = false;
            personaje.SetActive(false);
            Destroy(nuevaBarraVida);

            if (GlobalStatus.GetCandado1() == true) {
                GlobalStatus.DesbloquearCandado1();
            }

            personaje.GetComponent<ControladorPersonaje>().DeleteCheckpoint();
            Instantiate(victoria, new Vector3(camara.position.x, camara.position.y, camara.position.z), Quaternion.identity);
            if (Social.localUser.authenticated) {
                ManageGoogleServices.UnlockAchievement("YOUR_ACHIEVEMENT_ID");
            }
            Destroy(gameObject);
        }
    }

    void RecuperarFuerzas() {
        // The first three hits spawn rocks at x 45.5, 60 and 80; any later hit spawns at 59.
        switch (rockNumero) {

            case 1:
                Instantiate(rock, new Vector3(45.5f, -91, 1f), Quaternion.identity);
                rockNumero++;
                break;

            case 2:
                Instantiate(rock, new Vector3(60f, -91, 1f), Quaternion.identity);
                rockNumero++;
                break;

            case 3:
                Instantiate(rock, new Vector3(80, -91, 1f), Quaternion.identity);
                rockNumero++;
                break;

            default:
                Instantiate(rock, new Vector3(59f, -91, 1f), Quaternion.identity);
                rockNumero++;
                break;
            }
        // Lets Update resume walking.
        debilitado = false;
    }

    void AumentarVelocidad() {
        velocidadMovimiento = -5f;
    }

    void FinPersonajeInvulnerable() {
        personajeTocado = false;
    }

    void FinCrabInvulnerable() {
        rocaTocada = false;
    }

    void OnCollisionEnter2D(Collision2D coll) {
        // Player contact costs 35 life, then is ignored for one second.
        if (coll.gameObject.CompareTag("Player") && !personajeTocado) {
            personajeTocado = true;
            ControlVida.DamageRecibido(35);
            Invoke("FinPersonajeInvulnerable", 1f);
        } else if (coll.gameObject.CompareTag("Rock") && !rocaTocada) {
            rocaTocada = true;
            // The rock is used up by the hit; other rocks touching within the cooldown are
            // ignored.
            Destroy(coll.gameObject);
            Invoke("FinCrabInvulnerable", 1f);
            GolpearAlBoss();

        } else if (coll.gameObject.CompareTag("Egg")) {
            // Eggs are removed on contact without affecting health.
            Destroy(coll.gameObject);
        }
    }
}
