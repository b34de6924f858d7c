/*
 * Keeps global game state in static fields: the lock flags for menu options, the bonus-mode flags,
 * the gold and the score values per enemy. The first GlobalStatus to awake becomes estadoGlobal
 * and survives scene loads, and later copies destroy themselves. Each instance finds the menu
 * objects by name in Awake and loads locks and gold from a JSON file in the persistent data path.
 * Start then enables the options already unlocked. Every unlock or gold change rewrites the file
 * through GuardarAux.
 */
using UnityEngine;
using System.IO;

/// <summary>
/// Serializable so JsonUtility can write and read its public fields; this is the layout of the save
/// file.
/// </summary>
[System.Serializable]
class EstadoCandadosAGuardar
{
    public bool candadoSelNv;
    public bool candadoMM;
    public bool candadoTienda;
    public bool candadoRanking;
    public int oro;

    public EstadoCandadosAGuardar(bool candadoSelNv, bool candadoMM, bool  candadoTienda, bool candadoRanking, int oro) {
        this.candadoSelNv = candadoSelNv;
        this.candadoMM = candadoMM;
        this.candadoTienda = candadoTienda;
        this.candadoRanking = candadoRanking;
        this.oro = oro;
    }
}

public class GlobalStatus : MonoBehaviour
{
    //---------------------------------
    //------   INICIO DE PARTIDA  -----
    //---------------------------------
    public static int tiempoCuentaAtras = 250;
    //---------------------------------
    //-----   PUNTOS IN-GAME   --------
    //---------------------------------
    public static int puntuacionEn1 = 100;
    public static int puntuacionEn3 = 250;
    public static int puntuacionEn4 = 1000;
    public static int puntuacionCondenado = 1500;
    public static int puntuacionCrabGod = 100000;
    public static int puntuacionReyDorado = 175000;

    //static - solo una instancia se guarda en memoria
    private static bool candadoSelNv = true;
    /// <summary>
    /// Lock flags: true means still locked, and the Desbloquear methods set them to false. These
    /// defaults apply until Cargar reads a save.
    /// </summary>
    private static bool candadoMM = true;
    private static bool candadoRanking = true;
    private static bool candadoTienda = true;
    private static bool candadoLogros = true;
    private static bool modoMaestro = false;
    private static bool puntosDobles = false;
    private static bool vidaExtra = false;
    /// <summary>
    /// Stays true until the first GlobalStatus Start runs; being static, it then stays false for
    /// the rest of the session.
    /// </summary>
    private static bool nuevoInicio = true;
    /// <summary>
    /// Per-instance references that AsignaVariables finds by name, so only an instance that ran it
    /// in the current scene holds them.
    /// </summary>
    private GameObject candado1;
    private GameObject candado2;
    private GameObject candado3;
    private GameObject candado5;
    private GameObject selNivel;
    private GameObject mM;
    private GameObject tienda;
    private GameObject ranking;

    private string rutaArchivoGuardar;

    private GameObject tmpCandado;

    static int valorOro = 0;
    

    //Guardamos el estado global en esta variable
    public static GlobalStatus estadoGlobal = null;

    //Nada mas carga el juego
    void Awake()
    {
        // Runs before the singleton check, so every copy looks up the menu objects.
        AsignaVariables();
        Debug.Log("Valen???> "+candadoSelNv+candadoMM+candadoTienda+candadoLogros+candadoRanking);
        // Set before Cargar below, which reads from this path.
        rutaArchivoGuardar = Application.persistentDataPath + "/save.dat";

        Debug.Log(rutaArchivoGuardar);

        // The first instance becomes the shared one and persists across scenes. A later one
        // destroys its own GameObject, which Unity carries out at the end of the frame, so Cargar
        // below still runs for it.
        if (estadoGlobal == null)
        {
            Debug.Log("In");
            estadoGlobal = this;
            DontDestroyOnLoad(gameObject); //No se destruye entre escenas.
        }
        else
        {
            Debug.Log("out");
            Destroy(gameObject);
        }
        Cargar();
    }

    public void AsignaVariables() {
        candado1 = GameObject.Find("CandadoSeleccionarNv");
        candado2 = GameObject.Find("CandadoModoMaestro");
        candado3 = GameObject.Find("CandadoTienda");
        candado5 = GameObject.Find("CandadoRanking");
        
        selNivel = GameObject.Find("SelectStage");
        mM = GameObject.Find("MM");
        tienda = GameObject.Find("Shop");
        ranking = GameObject.Find("Tops");
    }
    // Use this for initialization
    void Start()
    {
        // For each open lock this needs its menu objects to exist in the scene, since SetColliders
        // uses them directly.
        SetColliders();

        nuevoInicio = false;//Nos hace falta para activar la cuenta atras y dar velocidad al jugador cuando comienza una partida
    }

    //--------------------------------
    //----------  UTILIDADES   -------
    //-------------------------------

    //------------  MODO MAESTRO    ------
    public static bool GetModoMaestro() {
        return modoMaestro;
    }

    public static bool NuevoInicio()
    {
        return nuevoInicio;
    }

    public static void SetModoMaestro(bool status) {
        modoMaestro = status;
    }

    //-------------  PUNTOS DOBLES   ---------
    public static bool GetPuntosDobles()
    {
        return puntosDobles;
    }

    public static void SetPuntosDobles(bool dobles)
    {
        puntosDobles = dobles;
    }


    //--------------  VIDA INICIAL   ------------
    public static bool GetVidaExtra()
    {
        return vidaExtra;
    }

    public static void SetVidaExtra(bool vida)
    {
        vidaExtra = vida;
    }

    //---------------------------------
    //------- DESBLOQUEAR CANDADOS  ---
    //---------------------------------

    private static void GuardarAux() {
        GameObject aux;

        // Saves through the scene object named GlobalStatus, not through estadoGlobal; if no
        // object has that name, the change stays in memory and is not written.
        if ((aux = GameObject.Find("GlobalStatus")) != null)
        {
            aux.GetComponent<GlobalStatus>().Guardar();
        }
       
    }

    /// <summary>
    /// Each unlock clears its flag and writes the save file at once.
    /// </summary>
    public static void DesbloquearCandado1()
    {
        candadoSelNv = false;
        GuardarAux();
    }

    public static void DesbloquearCandado2()
    {
        candadoMM = false;
        GuardarAux();
    }

    public static void DesbloquearCandado3()
    {
        candadoTienda = false;
        GuardarAux();
    }

    public static void DesbloquearCandado5()
    {
        candadoRanking = false;
        GuardarAux();
    }

    //-----------------------------
    //--------   GETTERS ----------
    //-----------------------------
    public static bool GetCandado1()
    {
        return candadoSelNv;
    }

    public static bool GetCandado2()
    {
        return candadoMM;
    }

    public static bool GetCandado3()
    {
        return candadoTienda;
    }

    public static bool GetCandado5()
    {
        return candadoRanking;
    }

    //------------------------
    //-----    ORO    --------
    //------------------------

    public static int GetOro()
    {
        return valorOro;
    }

    /// <summary>
    /// SetOro replaces the amount, AddOro adds and ExpendOro subtracts; each one saves right away.
    /// </summary>
    public static void SetOro(int oro)
    {
        valorOro = oro;
        GuardarAux();
    }

    public static void AddOro(int oro)
    {
        valorOro += oro;
        GuardarAux();
    }

    public static void ExpendOro(int oro) {
        valorOro -= oro;
        GuardarAux();
    }

    /// <summary>
    /// Only unlocked options change: their BoxCollider is enabled and their padlock hidden. Locked
    /// options stay as the scene set them.
    /// </summary>
    public  void SetColliders() {
        if (candadoSelNv)
        {
            Debug.Log("Path IF" + candadoSelNv);
        }
        else
        {
            Debug.Log("Path ELSE" + candadoSelNv);
            candado1.SetActive(false);
            selNivel.GetComponent<BoxCollider>().enabled = true;
        }

        if (candadoMM)
        {
        }
        else
        {
            mM.GetComponent<BoxCollider>().enabled = true;
            candado2.SetActive(false);
        }

        if (candadoTienda)
        {
        }
        else
        {
            tienda.GetComponent<BoxCollider>().enabled = true;
            candado3.SetActive(false);
        }

        if (candadoRanking)
        {
        }
        else
        {
            ranking.GetComponent<BoxCollider>().enabled = true;
            candado5.SetActive(false);
        }

    }

    public void Guardar() {
        Debug.Log("Guardando en "+rutaArchivoGuardar);

        //guardamos los candados y el oro
        EstadoCandadosAGuardar datos = new EstadoCandadosAGuardar(candadoSelNv, candadoMM, candadoTienda, candadoRanking, valorOro);
        // Replaces the whole file with the four saved locks and the gold; candadoLogros and the
        // bonus-mode flags are not written.
        File.WriteAllText(rutaArchivoGuardar, JsonUtility.ToJson(datos));
    }

    public void Cargar() {
        if (File.Exists(rutaArchivoGuardar))
        {
            Debug.Log("Archivo data existe asi que se cargara su informacion");

            // Seeded with the current values, so FromJsonOverwrite leaves any field missing from
            // the file at its present value.
            EstadoCandadosAGuardar datos = new EstadoCandadosAGuardar(candadoSelNv, candadoMM, candadoTienda, candadoRanking, valorOro);
            try
            {
                // Malformed JSON throws ArgumentException. The catch returns before any static
                // field is assigned, so the state in memory stays as it was.
                JsonUtility.FromJsonOverwrite(File.ReadAllText(rutaArchivoGuardar), datos);
            }
            catch (System.ArgumentException)
            {
                Debug.Log("Archivo data no valido");
                return;
            }
            Debug.Log("El archivo contiene: nv,mm,tienda,ranking,oro "+ datos.candadoSelNv + datos.candadoMM+ datos.candadoTienda+ datos.candadoRanking+ datos.oro);
            candadoSelNv = datos.candadoSelNv;
            candadoMM = datos.candadoMM;
            candadoTienda = datos.candadoTienda;
            candadoRanking = datos.candadoRanking;
            valorOro = datos.oro;
        }
        else {
            Debug.Log("Archivo data no existe");
        }
    }
}
