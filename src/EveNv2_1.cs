/*
 * Runs the scripted events of one level. While enabled, it listens to static events from Activar,
 * BurbujaEnter, IAPirata, BloqueMovil and Transformacion, and answers each by clearing the prison
 * blocks, teleporting the character, moving the ship, switching the camera music or spawning a
 * tutorial. Four handlers unsubscribe themselves on their first call, so each acts once per
 * enable. Update reads the character's x position every frame and compares it against fixed
 * thresholds to spawn enemy waves, reach a checkpoint and finish the level; a bool guards each of
 * these so it fires once. The camera's AudioSource, cached in Awake, is reused by the music
 * switch.
 */
using UnityEngine;
using System.Collections;

public class EveNv2_1 : MonoBehaviour {

    /// <summary>
    /// Parameterless signature used by the static onTrap2 event.
    /// </summary>
    public delegate void LogicaNv2();
    public GameObject miCamara;//Guardamos la camara para poder poner la preción de las burbujas intangibles encima de la políca
    public GameObject personaje;//Lo usamos para comprobar cuando el jugador ha superado la prisión con sus burbujas intangibles
    public AudioClip audioCrearBloqueGris;//Sonido de los nuevos bloques grises separadores del pasillo
    public AudioClip audioStorm;//Sonido de la tormenta en el tramo final
    /// <summary>
    /// Overwritten on each coroutine step with the block just found, so it only ever holds the
    /// latest one.
    /// </summary>
    private GameObject bloqueGrisADestruir;//Bloque a destruir cuando llego a la prisión
    //------------------------   Tutoriales   ------------------------
    public GameObject tutorial3;
    public GameObject tutorial4;
    public GameObject tutorial5;

    public GameObject victoria;
    public GameObject en3;
    private AudioSource myCameraAudioSource;
    /// <summary>
    /// Static, so any handler attached to it is shared by every instance of this class.
    /// </summary>
    public static LogicaNv2 onTrap2;

    /// <summary>
    /// One flag per enemy wave in Update; once set, that wave is not spawned again by this
    /// instance.
    /// </summary>
    private bool en3_1 = false;
    private bool en3_2 = false;
    private bool en3_3 = false;
    /// <summary>
    /// Offset in world units for placing waves around the camera; with 5, enemies go at camera x+5
    /// to x+10 and y+10 or y+15.
    /// </summary>
    public int despEn3 = 5;
    private bool fin = false;
    private bool checkpoint = false;

    public GameObject condenadoVuelta1;
    public GameObject condenadoVuelta2;
    public GameObject barco;
    public GameObject mensajeBarcoGone;

    /// <summary>
    /// Each handler added here has a matching removal in OnDisable, so a disabled or destroyed
    /// object stops receiving the static events.
    /// </summary>
    private void OnEnable()
    {
        Activar.toggleNaranja += AbrirPrision;//Control si he usado todas las burbujas intangibles para crear las puertas de las celdas de la prisión
        BurbujaEnter.EnterBubble += TeleportarPorBurbuja;//Control si he usado las burbujas de teleport para pasar la prisión
        IAPirata.BarcoListo += BarcoListoParaNavegar;
        BloqueMovil.startThunder += CambiarAudio;//Cuando se ponen a intervalos regulares unos bloques moviles que imitan un piano
        Transformacion.transformacion3 += CrearTutorial5;
        Transformacion.transformacion2 += CrearTutorial4;
    }

    private void OnDisable()
    {
        Activar.toggleNaranja -= AbrirPrision;//Control si he usado todas las burbujas intangibles para crear las puertas de las celdas de la prisión
        Transformacion.transformacion3 -= CrearTutorial5;
        BurbujaEnter.EnterBubble -= TeleportarPorBurbuja;//Control si he usado las burbujas de teleport para pasar la prisión
        IAPirata.BarcoListo -= BarcoListoParaNavegar;
        BloqueMovil.startThunder -= CambiarAudio;//Cuando se ponen a intervalos regulares unos bloques moviles que imitan un piano
        Transformacion.transformacion2 -= CrearTutorial4;
    }


    // Use this for initialization
    void Awake()
    {
        miCamara.GetComponent<SeguirPersonaje>().SetNivelActual(3);
        // Cached once; CambiarAudio uses it, so miCamara must carry an AudioSource before the
        // first storm event.
        myCameraAudioSource = miCamara.GetComponent<AudioSource>();
    }

    private void CambiarAudio()
    {
        // Changing the clip of the camera's own source replaces the current music instead of
        // adding a second sound; Play starts it from the beginning at full volume.
        myCameraAudioSource.clip = audioStorm;
        myCameraAudioSource.volume = 1;
        myCameraAudioSource.Play();
    }
    private void AbrirPrision()
    {
        // A coroutine removes the blocks one per second instead of all in the same frame.
        StartCoroutine(ColumnaBloquesGrises());
        // Unsubscribing here keeps a later toggle event from starting the column again.
        Activar.toggleNaranja -= AbrirPrision;
    }

    private void CrearTutorial3()
    {
        Instantiate(tutorial3, new Vector3(miCamara.transform.position.x, miCamara.transform.position.y, -9), Quaternion.identity);
    }
    private void TeleportarPorBurbuja()
    {
        // Places the character directly at a fixed world position; where it came from is not
        // checked.
        personaje.transform.position = new Vector3(-12, 10, 0);
    }

    private void CrearTutorial4() {
        // Only unsubscribes, so it runs at most once per enable.
        Transformacion.transformacion2 -= CrearTutorial4;
    }

    private void CrearTutorial5()
    {
        Debug.Log("Fase critica");
        // Unsubscribing before spawning means only the first transformacion3 event creates the
        // tutorial.
        Transformacion.transformacion3 -= CrearTutorial5;
        // Centred on the camera's x and y at z -9, like the enemy waves.
        Instantiate(tutorial5, new Vector3(miCamara.transform.position.x, miCamara.transform.position.y, -9), Quaternion.identity);
    }

    private void BarcoListoParaNavegar()
    {
        Destroy(mensajeBarcoGone);
        barco.transform.position = new Vector3(74f, 7.79f, 0);
        condenadoVuelta1.SetActive(true);
        condenadoVuelta2.SetActive(false);
        // Stops listening so the message removal, the ship move and the swap of active condenado
        // objects happen once.
        IAPirata.BarcoListo -= BarcoListoParaNavegar;
    }

    IEnumerator ColumnaBloquesGrises()
    {
        // Handles the objects named BloqueGris0 to BloqueGris3 in that order; each step plays the
        // sound, removes the block and then waits one second, so the first block goes at once.
        for (int i = 0; i < 4; i++)
        {
            AudioSource.PlayClipAtPoint(audioCrearBloqueGris, miCamara.transform.position);
            bloqueGrisADestruir = GameObject.Find("BloqueGris" + i);
            Destroy(bloqueGrisADestruir);
            yield return new WaitForSeconds(1);
        }
    }

    /// <summary>
    /// Polled from Update every frame, so ControladorPersonaje.Portal is called on every frame in
    /// which the transformation is above 1 and the character is below y 5.2.
    /// </summary>
    public void Portal() {
        if (ControladorPersonaje.transformacionActual > 1)
        {
            if (personaje.transform.position.y<5.2)
            {
                personaje.GetComponent<ControladorPersonaje>().Portal();
                Debug.Log("Atravieso un portal");
            }
        }
    }

    // Update is called once per frame
    void Update () {
        Portal();
        // Level end once x passes 276; fin keeps the achievements, the unlock and the victory
        // object from repeating on later frames.
        if (personaje.transform.position.x>276 && !fin) {
            fin = true;
            if (Social.localUser.authenticated)
            {
                // Nothing is attempted without an authenticated user, and the second achievement
                // needs master mode as well.
                ManageGoogleServices.UnlockAchievement("ACHIEVEMENT_ID_PLACEHOLDER_1");
                if (GlobalStatus.GetModoMaestro())
                {
                    ManageGoogleServices.UnlockAchievement("ACHIEVEMENT_ID_PLACEHOLDER_2");
                }
            }
            // GetCandado2 is true while that lock is still closed, so this opens it and saves
            // through GlobalStatus only the first time.
            if (GlobalStatus.GetCandado2())
            {
                GlobalStatus.DesbloquearCandado2();
            }
            // Uses the camera's full position, z included, unlike the tutorials and the enemies.
            Instantiate(victoria, new Vector3(miCamara.transform.position.x, miCamara.transform.position.y, miCamara.transform.position.z), Quaternion.identity);
            // Update keeps running after this and still reads the inactive character's transform,
            // but fin stops the block above from repeating.
            personaje.SetActive(false);
        }

        // First wave at x>94. With despEn3 = 5 the four enemies land at camera offsets (+5,+10),
        // (+10,+10), (+7.5,+10) and (+5,+15).
        if (personaje.transform.position.x>94 && !en3_1) {
            Instantiate(en3, new Vector3(miCamara.transform.position.x + despEn3, miCamara.transform.position.y + despEn3 * 2, -9), Quaternion.identity);
            Instantiate(en3, new Vector3(miCamara.transform.position.x + despEn3*2, miCamara.transform.position.y + despEn3 * 2, -9), Quaternion.identity);
            Instantiate(en3, new Vector3(miCamara.transform.position.x + despEn3 * 1.5f, miCamara.transform.position.y + despEn3 * 2, -9), Quaternion.identity);
            Instantiate(en3, new Vector3(miCamara.transform.position.x + despEn3, miCamara.transform.position.y + despEn3 * 3, -9), Quaternion.identity);
            en3_1 = true;
        }
        // Second wave at x>120 spawns five, two of them at the same offset (+despEn3, +2·despEn3).
        if (personaje.transform.position.x > 120 && !en3_2)
        {
            Instantiate(en3, new Vector3(miCamara.transform.position.x + despEn3, miCamara.transform.position.y + despEn3 * 2, -9), Quaternion.identity);
            Instantiate(en3, new Vector3(miCamara.transform.position.x + despEn3, miCamara.transform.position.y + despEn3 * 2, -9), Quaternion.identity);
            Instantiate(en3, new Vector3(miCamara.transform.position.x + despEn3*2, miCamara.transform.position.y + despEn3 * 2, -9), Quaternion.identity);
            Instantiate(en3, new Vector3(miCamara.transform.position.x + despEn3 * 1.5f, miCamara.transform.position.y + despEn3 * 2, -9), Quaternion.identity);
            Instantiate(en3, new Vector3(miCamara.transform.position.x + despEn3, miCamara.transform.position.y + despEn3 * 3, -9), Quaternion.identity);
            en3_2 = true;
        }

        // Third wave at x>140 spawns seven, four of them stacked at (+despEn3, +2·despEn3).
        if (personaje.transform.position.x > 140 && !en3_3)
        {
            Instantiate(en3, new Vector3(miCamara.transform.position.x + despEn3, miCamara.transform.position.y + despEn3 * 2, -9), Quaternion.identity);
            Instantiate(en3, new Vector3(miCamara.transform.position.x + despEn3, miCamara.transform.position.y + despEn3 * 2, -9), Quaternion.identity);
            Instantiate(en3, new Vector3(miCamara.transform.position.x + despEn3, miCamara.transform.position.y + despEn3 * 2, -9), Quaternion.identity);
            Instantiate(en3, new Vector3(miCamara.transform.position.x + despEn3, miCamara.transform.position.y + despEn3 * 2, -9), Quaternion.identity);
            Instantiate(en3, new Vector3(miCamara.transform.position.x + despEn3 * 2, miCamara.transform.position.y + despEn3 * 2, -9), Quaternion.identity);
            Instantiate(en3, new Vector3(miCamara.transform.position.x + despEn3 * 1.5f, miCamara.transform.position.y + despEn3 * 2, -9), Quaternion.identity);
            Instantiate(en3, new Vector3(miCamara.transform.position.x + despEn3, miCamara.transform.position.y + despEn3 * 3, -9), Quaternion.identity);
            en3_3 = true;
        }


        // Checkpoint at x>117: tells the controller, shows this object's mesh as a message and
        // hides it a second later. Invoke finds DestruirMensaje by its name string, so renaming
        // the method stops the hide without a compile error.
        if (personaje.transform.position.x>117 && !checkpoint) {
            personaje.GetComponent<ControladorPersonaje>().CheckpointReached();
            GetComponent<MeshRenderer>().enabled = true;
            Invoke("DestruirMensaje",1);
            checkpoint = true;
        }
	}

    private void DestruirMensaje() {
        // Only hides the renderer; the object stays in the scene.
        GetComponent<MeshRenderer>().enabled = false;
    }
}
