/*
 * Spawns condenado enemies from this object's position once a camera first sees it. contador
 * counts live spawned enemies and condenadosQueHanMuerto counts deaths; both are static, so all
 * gates share them, and IACondenado reports each death through DemonDied. OpenGate adds at most
 * one enemy per call, keeping no more than tamOleada alive, and schedules ResetArranca a second
 * later. ResetArranca calls OpenGate again while deaths stay within totalCondenados; otherwise
 * ReabrirPuerta waits 20 seconds, resets the death count and resumes.
 */
using UnityEngine;

public class HellGate : MonoBehaviour
{
    public GameObject condenado;
    private GameObject nuevoCondenado;
    private static int contador = 0;
    private int tamOleada;
    private bool arranca;
    private int totalCondenados;
    private static int condenadosQueHanMuerto;
    private bool reabrirHell;


    // Use this for initialization
    void Start()
    {
        reabrirHell = false;
        contador = 0;
        tamOleada = 5;
        totalCondenados = 15;
        condenadosQueHanMuerto = 0;
    }

    // Update is called once per frame
    void Update()
    {
        if (gameObject.GetComponent<Renderer>().isVisible && !arranca)
        {
            arranca = true;
            OpenGate();
        }

    }

    public static void DemonDied()
    {
        contador--;
        condenadosQueHanMuerto++;

    }

    void OpenGate()
    {
        Debug.Log("Contador vale: " + contador);
        Debug.Log("Abriendo el infierno");

        if (contador < tamOleada)
        {
            contador++;

            nuevoCondenado = Instantiate(condenado, new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, 1),
                                            Quaternion.identity);
            nuevoCondenado.GetComponent<IACondenado>().empiezaIzq = true;
            // Directions alternate: an odd count starts left and an even count starts right, so
            // the 2nd and 4th live enemies walk right.
            if (contador % 2 == 0) {
                nuevoCondenado.GetComponent<IACondenado>().empiezaIzq = false;
            }
            

        }
        Invoke("ResetArranca", 1);
    }

    void ResetArranca()
    {
        if (condenadosQueHanMuerto <= totalCondenados)
        {
            
            OpenGate();
        }
        else
        {
            if (!reabrirHell)
            {
                reabrirHell = true;
                Invoke("ReabrirPuerta", 20);
            }



        }
    }

    void ReabrirPuerta() {
        Debug.Log("Reab bbbbbbbbbbbbbbbbbbbbbbbbbbbbbbbbbbbbbbbbbbbbbbbro");
        condenadosQueHanMuerto = 0;
        reabrirHell = false;
        ResetArranca();
    }
}
