/*
 * A platform that carries the player. On first player contact it parents the player to itself. One
 * second later it moves right at 2 units per second, and two real-time seconds after contact it
 * raises the static startThunder delegate. Each frame, if it is past x 230 or the object named
 * Personaje is inactive, it stops and starts Habla, which shows mensajePirata3 at its position for
 * two seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BloqueMovil : MonoBehaviour
{

    private int velocidadMovimiento = 2;

    /// <summary>
    /// Set on first player contact so later collisions do not restart the ride.
    /// </summary>
    private bool estadoPasarela = false;

    public delegate void Tormenta();
    public static Tormenta startThunder;

    public AudioClip th1;

    AudioSource myAudioSource;

    public GameObject mensajePirata3;

    private GameObject personaje;

    void Awake() {
        personaje = GameObject.Find("Personaje");
        myAudioSource = GetComponent<AudioSource>();
    }
    void Start()
    {
        
    }

    void Update()
    {
        if ((transform.position.x > 230) || (personaje.active == false))
        {
            Debug.Log("gOTTA STOP");
            GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0); //stop
            StartCoroutine("Habla");
        }
    }

    private void OnCollisionEnter2D(Collision2D coll)
    {
        if (coll.gameObject.CompareTag("Player") && (estadoPasarela == false))
        {
            estadoPasarela = true;
            StartCoroutine("PlayMusic");
            // Parenting the player makes it move along with the block.
            coll.transform.parent = this.transform;
            Invoke("ViajeSoloDeIda", 1f);
        }
    }

    private void ViajeSoloDeIda()
    {
        GetComponent<Rigidbody2D>().velocity = new Vector2(velocidadMovimiento, 0);
    }

    IEnumerator PlayMusic()
    {
        // Real-time wait, so the delay still passes when timeScale is 0.
        yield return new WaitForSecondsRealtime(2f);
        if (startThunder != null)
        {
            startThunder();
        }
    }

    IEnumerator Habla()
    {
        GameObject tmp1 = Instantiate(mensajePirata3, new Vector3(transform.position.x, transform.position.y, -4.4f), Quaternion.identity);
        yield return new WaitForSeconds(2f);
        Destroy(tmp1);
    }
}
