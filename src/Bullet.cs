/*
 * A projectile that moves horizontally at 2 units per second, leftward unless
 * SetDispararDerecha(true) is called, and destroys itself after eight real-time seconds. On
 * touching the player it plays its clip, deals 40 through ControlVida.DamageRecibido and destroys
 * itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Bullet : MonoBehaviour
{
    GameObject myFather;

    int bulletSpeed = 2;

    //Si esta a true disparamos a la derecha (look right)
    bool dispararDerecha = false;

    void Start()
    {
        StartCoroutine("Destruirme");
    }

    IEnumerator Destruirme()
    {
        yield return new WaitForSecondsRealtime(8);
        Destroy(this.gameObject);
    }

    public void SetDispararDerecha(bool dispararDerecha)
    {
        this.dispararDerecha = dispararDerecha;
    }

    private void FixedUpdate()
    {
        if(dispararDerecha == true)
        {
            transform.Translate(Time.deltaTime * bulletSpeed, 0, 0);
        }
        else
        {
            transform.Translate(Time.deltaTime * -1 * bulletSpeed, 0, 0); 
        }
    }


    private void OnTriggerEnter2D(Collider2D coll)
    {
        if(coll.CompareTag("Player"))
        {
            // PlayClipAtPoint plays on a temporary object of its own, so the sound outlasts the
            // Destroy below.
            AudioSource.PlayClipAtPoint(GetComponent<AudioSource>().clip, transform.position);
            ControlVida.DamageRecibido(40);
            Destroy(this.gameObject);
        }
    }
}
