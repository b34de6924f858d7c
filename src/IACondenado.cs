/*
 * Moves a condenado enemy left or right at a constant speed. It turns around when it seems stuck,
 * or every five seconds when far from the player. When it first becomes visible it growls, starts
 * the stuck check and flips if it should start moving right. Touching the player deals damage
 * until it starts dying. An egg hit starts a death coroutine that waits half a second, reports to
 * HellGate, adds score and destroys the object.
 */
using System.Collections;
using UnityEngine;

public class IACondenado : MonoBehaviour
{

    private Animator animator;
    public bool empiezaIzq = true;
    public bool enemigoDormido = false;
    private bool mirandoIzquierda = true;
    /// <summary>
    /// -1 means moving left; FlipSprite negates it together with the x scale, so the walking
    /// direction and the sprite agree.
    /// </summary>
    private float multiplicadorVelocidad = -1;
    private float velocidadMovimiento = 3;
    private Renderer myRenderer;
    public Vector3 valorScale;
    private bool animacionBerserk = true;
    //Animaciones
    private bool animarMuerte = false;

    //control si está atascado
    private float posicionAnterior;
    private float pos1;
    private float pos2;

    private bool arranca = false;

    private bool puedeAtacar = true;

    private Transform posJugador;

    void Awake()
    {
        animator = GetComponent<Animator>();
        myRenderer = GetComponentInChildren<Renderer>();
        posJugador = GameObject.Find("Personaje").transform;
    }

    // Use this for initialization
    void Start()
    {
        Physics2D.IgnoreLayerCollision(12, 9);
        StartCoroutine("CambiarSentidoMovimiento");
    }

    // Update is called once per frame
    void FixedUpdate()
    {
        if (!enemigoDormido)
        {
            animator.SetBool("seTocaAlPersonaje", animacionBerserk);
            // Only x is driven; the current y velocity is kept.
            GetComponent<Rigidbody2D>().velocity = new Vector2(velocidadMovimiento * multiplicadorVelocidad,
                                                        GetComponent<Rigidbody2D>().velocity.y);
            posicionAnterior = transform.position.x;
        }
    }

    IEnumerator Growl(int numero)
    {
        if (numero > 0)
        {
            GetComponent<AudioSource>().Play();
            yield return new WaitForSeconds(1);
            StartCoroutine(Growl(--numero));
        }
        else
        {
            puedeAtacar = true;
        }


    }

    void FlipSprite()
    {
        multiplicadorVelocidad *= -1;
        valorScale = transform.localScale;
        valorScale.x *= -1;
        transform.localScale = valorScale;
        Debug.Log("Fliping ");
    }

    IEnumerator CambiarSentidoMovimiento() {
        if (posJugador!=null)
        {
            // Compares distances from x 0, not the gap between the two: a player at -10 and an
            // enemy at 10 give 0, so no flip.
            if (Mathf.Abs(Mathf.Abs(posJugador.position.x) - Mathf.Abs(transform.position.x)) > 2)
            {
                FlipSprite();
            }
        }
        // Starts a fresh copy of itself, so the check repeats every five seconds for the object's
        // life.
        yield return new WaitForSeconds(5);
        StartCoroutine("CambiarSentidoMovimiento");
    }

    void Update()
    {
        if (myRenderer.GetComponent<Renderer>().isVisible && !arranca)
        {
            arranca = true;
            if (!empiezaIzq)
            {
                FlipSprite();
            }
            enemigoDormido = false;
            Invoke("ControlAtascado", 2);
            StartCoroutine(Growl(1));
        }
    }

    void ControlAtascado()
    {
        // A two-step check every 0.25 s: one call stores x, the next compares it and turns around
        // if x moved less than 0.01. A stored x of exactly 0 counts as empty, so that sample is
        // taken again.
        if (pos1 == 0)
        {
            pos1 = posicionAnterior;
        }
        else
        {
            pos2 = posicionAnterior;
            if (Mathf.Abs(Mathf.Abs(pos1) - Mathf.Abs(pos2)) < 0.01)
            {
                FlipSprite();
            }
            pos1 = 0;
        }
        Invoke("ControlAtascado", 0.25f);
    }

    void OnCollisionEnter2D(Collision2D coll)
    {
        // Damage is applied once per new contact, 35 each time.
        if (coll.gameObject.CompareTag("Player") && puedeAtacar)
        {
             ControlVida.DamageRecibido(35);
        }
        else if (coll.gameObject.CompareTag("Egg") && !animarMuerte)
        {
            Debug.Log("CONDENADO");
            animarMuerte = true;
            StartCoroutine("CabezaVolando");
        }

    }

    public IEnumerator CabezaVolando()
    {
        // animarMuerte is already set, so a second egg cannot start this again; puedeAtacar false
        // stops damage during the animation.
        puedeAtacar = false;
        animator.SetBool("muerte", true);
        yield return new WaitForSeconds(.5f);
        HellGate.DemonDied();
        // Killing a condenado adds puntuacionCondenado to the total score.
        Puntuacion.totalPuntos += GlobalStatus.puntuacionCondenado;
        Destroy(this.gameObject);

    }
}
