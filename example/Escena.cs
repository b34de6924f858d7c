// The host's part: builds a level's objects in code, with the names and links that the scripts
// look up, as the level's scene would hold them. The tests build their scenes with it too.
using UnityEngine;
using UnityEngine.UI;

public static class Escena
{
    /// <summary>
    /// Ground layer: Suelo puts ground on it, and the player's mascaraSuelo is 1 &lt;&lt; 8 = 256,
    /// a mask with only this layer's bit set.
    /// </summary>
    public const int capaSuelo = 8;

    /// <summary>
    /// With worldPositionStays false, x and y are an offset from the parent, so ComprobadorSuelo at
    /// (0, -0.5) stays half a unit under the player; with no parent the object is a scene root at
    /// x, y.
    /// </summary>
    public static GameObject Objeto(string name, float x = 0, float y = 0, GameObject parent = null)
    {
        var o = new GameObject(name);
        o.transform.SetParent(parent?.transform, false);
        o.transform.localPosition = new Vector3(x, y, 0);
        return o;
    }

    /// <summary>A text: a TextMesh and its MeshRenderer, on o or else on a new prefab.</summary>
    public static GameObject Texto(string name, GameObject o = null)
    {
        // Without o, the text goes on a new asset that sits outside the scene and only reaches it
        // as Instantiate copies; with o, it is added to that scene object.
        o ??= Engine.Prefab(name);
        o.AddComponent<TextMesh>();
        o.AddComponent<MeshRenderer>();
        return o;
    }

    /// <summary>
    /// Adds a box ancho by alto, 1 by 1 unless given; with trigger true it is a trigger area, as
    /// FinCaida and the spike creator use.
    /// </summary>
    public static Collider2D Caja(GameObject o, float ancho = 1, float alto = 1, bool trigger = false)
    {
        var caja = o.AddComponent<Collider2D>();
        caja.size = new Vector2(ancho, alto);
        caja.isTrigger = trigger;
        return caja;
    }

    /// <summary>"Personaje" with its body, ground checker, joystick and the camera that follows it.</summary>
    public static ControladorPersonaje Personaje(float x = 0, float y = 0)
    {
        // SeguirPersonaje.Awake finds the player by the name "Personaje", and the pirate and form
        // pickup react to the tag "Player", so neither may change.
        var personaje = Objeto("Personaje", x, y);
        personaje.tag = "Player";
        personaje.layer = 10;
        personaje.AddComponent<Rigidbody2D>();
        Caja(personaje);
        personaje.AddComponent<Animator>();
        personaje.AddComponent<AudioSource>();
        Objeto("Cuerpo", 0, 0, personaje).AddComponent<SpriteRenderer>();
        var jugador = personaje.AddComponent<ControladorPersonaje>();
        // At -0.5 the checker sits on the bottom edge of the 1 by 1 box that Caja gave the player.
        jugador.comprobadorSuelo = Objeto("ComprobadorSuelo", 0, -0.5f, personaje).transform;
        jugador.mascaraSuelo = 1 << capaSuelo;
        jugador.redBody = new Sprite();
        jugador.purpleBody = new Sprite();
        jugador.blueBody = new Sprite();
        jugador.en1 = Engine.Prefab("en1");
        Caja(jugador.en1);
        jugador.huevo = Engine.Prefab("Huevo");
        jugador.huevo.layer = 11;
        jugador.huevo.tag = "Egg";
        jugador.huevo.AddComponent<Rigidbody2D>();
        Caja(jugador.huevo, 0.5f, 0.5f);
        jugador.huevo.AddComponent<HuevoNuevo>();

        var camara = Objeto("Main Camera", x, y);
        camara.tag = "MainCamera";
        // Objeto set z to 0, so the camera is put back at z -10; SeguirPersonaje's LateUpdate
        // keeps that z while moving x and y.
        camara.transform.localPosition = new Vector3(x, y, -10);
        camara.AddComponent<Camera>();
        camara.AddComponent<AudioSource>();
        camara.AddComponent<SeguirPersonaje>();
        jugador.miCamara = camara;
        // The joystick stays at the origin because Joystick measures the drag from its own
        // position: a pointer at (100, 0) gives the direction (1, 0).
        jugador.joystick = Objeto("Joystick");
        jugador.joystick.AddComponent<Joystick>();
        return jugador;
    }

    public static GameObject Suelo(float x, float y, float ancho)
    {
        var suelo = Objeto("Suelo", x, y);
        suelo.layer = capaSuelo;
        Caja(suelo, ancho);
        return suelo;
    }

    /// <summary>The lives text with its ControlVida, health bar and game-over objects.</summary>
    public static ControlVida Vidas(ControladorPersonaje jugador)
    {
        var barraVida = Objeto("BarraVida");
        barraVida.AddComponent<Slider>().value = 1;
        var gameOver = Objeto("GameOver");
        gameOver.SetActive(false);
        var controlVida = Texto("Vidas", Objeto("Vidas")).AddComponent<ControlVida>();
        controlVida.gameOver = gameOver;
        controlVida.gameOverNoBack = Engine.Prefab("GameOverNoBack");
        controlVida.camaraPos = jugador.miCamara.transform;
        controlVida.barraVida = barraVida;
        controlVida.camara = jugador.miCamara;
        // Made by Texto with no object, the damage message is an asset carrying
        // MensajeDanioRecibido, which destroys its object one second after Display.
        controlVida.mensajeDanioRecibido = Texto("MensajeDanioRecibido");
        controlVida.mensajeDanioRecibido.AddComponent<MensajeDanioRecibido>();
        return controlVida;
    }

    public static TextMesh Puntuacion()
    {
        var puntos = Texto("Puntuacion", Objeto("Puntuacion"));
        puntos.AddComponent<Puntuacion>();
        return puntos.GetComponent<TextMesh>();
    }

    /// <summary>Level 1.1: its events and checkpoint text, the Finish of the fall and the spike creator.</summary>
    public static EveNv1_1 Nivel1_1(ControladorPersonaje jugador, float finCaida)
    {
        var eventos = Texto("Checkpoint", Objeto("EventosNivel"));
        // The level's events object carries the Checkpoint text, with its renderer off so the text
        // starts hidden.
        eventos.GetComponent<MeshRenderer>().enabled = false;
        var nivel = eventos.AddComponent<EveNv1_1>();
        nivel.miCamara = jugador.miCamara;
        nivel.personaje = jugador.gameObject;
        nivel.tutorial1 = Engine.Prefab("Tutorial1");
        nivel.tutorial2 = Engine.Prefab("Tutorial2");
        nivel.tutorial4 = Engine.Prefab("Tutorial4");
        nivel.tutorial5 = Engine.Prefab("Tutorial5");
        nivel.victoria = Engine.Prefab("Victoria");

        // A trigger 140 wide and tagged Finish at x 30, the same x and width as the ground that
        // Program lays, at height finCaida (-95 in Program, above that ground at -100.5).
        var fin = Objeto("FinCaida", 30, finCaida);
        fin.tag = "Finish";
        Caja(fin, 140, 1, true);
        // As a child of the camera at local (0, 0), the spike creator moves wherever the camera
        // goes.
        var creador = Objeto("CreadorPinchos", 0, 0, jugador.miCamara);
        Caja(creador, 1, 1, true);
        var pinchos = creador.AddComponent<CreadorPinchosYDetectarFinCaida>();
        pinchos.miCamara = jugador.miCamara;
        pinchos.pincho = Engine.Prefab("Pincho");
        pinchos.bonus = Engine.Prefab("Bonus");
        pinchos.bonus.AddComponent<Rigidbody2D>();
        Caja(pinchos.bonus, 1, 1, true);
        pinchos.bonus.AddComponent<PickBonus>();
        return nivel;
    }
}
