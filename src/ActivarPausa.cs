/*
 * Pauses the game by setting Time.timeScale from the static juegoEnPausa flag each frame.
 * CambiarEstadoPausa pauses after a one-second coroutine and spawns menuHijo at the camera, or
 * unpauses at once and destroys that menu. PulsarBotonPausa flips the flag directly and shows no
 * menu. pausaEnAccion becomes 1 when CambiarEstadoPausa starts a pause, 2 when PulsarBotonPausa
 * pauses and 0 on unpausing, and PulsarBotonPausa does nothing while it is 1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ActivarPausa : MonoBehaviour
{
    //const para diferenciar si la pausa esta siendo pulsada o por el cambio de nivel
    public static int pausaEnAccion;

    public static bool juegoEnPausa = false;

    public GameObject miCamara;

    private GameObject instanciaMenu;

    public GameObject menuHijo;

    /// <summary>
    /// Stops a second delayed coroutine from starting until the pending one has run.
    /// </summary>
    bool ejecutar1Llamada = true;

    void Start()
    {
        // Static fields survive scene loads, so each new instance starts unpaused.
        juegoEnPausa = false;
    }

    void Update()
    {
        if (juegoEnPausa)
        {
            Time.timeScale = 0;
        }
        else
        {
            Time.timeScale = 1;
        }
    }

    public void CambiarEstadoPausa()
    {
        Debug.Log("Se cambia el estado pausa de " + juegoEnPausa + " a " + !juegoEnPausa);
        if (!juegoEnPausa && pausaEnAccion != 2)
        {
            pausaEnAccion = 1;

            if (ejecutar1Llamada == true)
            {
                Debug.Log("Cambiando");
                ejecutar1Llamada = false;
                StartCoroutine(CambiarEstadoPausaDelay());
            }
        }
        else
        {
            DestruirMenu();
            juegoEnPausa = !juegoEnPausa;
            pausaEnAccion = 0;
        }
    }

    void CrearMenu()
    {
        // On level 3 the menu is placed 10 units left of the camera instead of at its position.
        if (miCamara.GetComponent<SeguirPersonaje>().GetNivelActual() != 3)
        {
            Debug.Log("Ejecucion no ESPECIAL");
            instanciaMenu = Instantiate(menuHijo, new Vector3(miCamara.transform.position.x, miCamara.transform.position.y, miCamara.transform.position.z), Quaternion.identity);
        }
        else
        {
            Debug.Log("Ejecucion ESPECIAL");
            instanciaMenu = Instantiate(menuHijo, new Vector3((miCamara.transform.position.x - 10), miCamara.transform.position.y, miCamara.transform.position.z), Quaternion.identity);
        }
    }

    void DestruirMenu()
    {
        Destroy(instanciaMenu);
    }

    public void PulsarBotonPausa()
    {
        // Ignored while a pause started by CambiarEstadoPausa is active.
        if (pausaEnAccion != 1)
        {
            if (juegoEnPausa)
            {
                pausaEnAccion = 0;
            }
            else
            {
                pausaEnAccion = 2;
            }
            juegoEnPausa = !juegoEnPausa;
        }
    }

    IEnumerator CambiarEstadoPausaDelay()
    {
        yield return new WaitForSeconds(1);
        ejecutar1Llamada = true;
        // Example: called while unpaused, the flag turns true here and the menu appears one second
        // after the call.
        juegoEnPausa = !juegoEnPausa;

        if (juegoEnPausa)
        {
            CrearMenu();
        }
        else
        {
            DestruirMenu();
        }
    }
}
