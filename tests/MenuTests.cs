using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests : Escenario
{
    static GameObject Menu()
    {
        var menu = Engine.Prefab("Menu");
        menu.AddComponent<RectTransform>();
        return menu;
    }

    /// <summary>
    /// Builds a player whose camera reports the given level, a Canvas with a PlayPause child, and a
    /// Pausar on the Canvas that instantiates the Menu prefab; 0.1 s runs before the test calls it.
    /// </summary>
    static Pausar Pausar(int nivel)
    {
        var jugador = Escena.Personaje(3, 4);
        jugador.miCamara.GetComponent<SeguirPersonaje>().SetNivelActual(nivel);
        var canvas = Escena.Objeto("Canvas");
        Escena.Objeto("PlayPause", 0, 400, canvas);
        var pausar = canvas.AddComponent<Pausar>();
        pausar.menuHijo = Menu();
        pausar.escenaMenu = "Menu";
        Jugar(0.1f);
        return pausar;
    }

    [Fact]
    public void ElBotonDePausaAbreYCierraElMenuYCongelaElTiempo()
    {
        var pausar = Pausar(1);
        // Converting to Vector2 drops z, so the menu's anchored position is compared only with the
        // camera's x and y.
        Vector2 camara = GameObject.Find("Main Camera").transform.position;
        pausar.CambiarEstadoPausa();
        Jugar(0.1f);
        var menu = GameObject.Find("Menu(Clone)");
        Assert.Equal(0, Time.timeScale);
        Assert.Equal("Canvas", menu.transform.parent.name);
        Assert.Equal(camara, menu.GetComponent<RectTransform>().anchoredPosition);
        pausar.CambiarEstadoPausa();
        Jugar(0.1f);
        Assert.Equal(1, Time.timeScale);
        Assert.False(menu);

        // With the pause already activated, the toggle leaves time frozen without opening a menu,
        // and EliminarPausa restores the time scale.
        pausar.ActivarPausa();
        pausar.CambiarEstadoPausa();
        Jugar(0.1f);
        Assert.Null(GameObject.Find("Menu(Clone)"));
        Assert.Equal(0, Time.timeScale);
        pausar.EliminarPausa();
        Jugar(0.1f);
        Assert.Equal(1, Time.timeScale);
    }

    /// <summary>
    /// Restarting from level 2 reloads Lv1.2, and from level 3 reloads Lv2.1, so the scene follows
    /// the level the camera reports.
    /// </summary>
    [Theory]
    [InlineData(2, "Lv1.2")]
    [InlineData(3, "Lv2.1")]
    public void ReiniciarYVolverAlMenuBorranPuntosYCheckpoint(int nivel, string escena)
    {
        var pausar = Pausar(nivel);
        GameObject.Find("Personaje").GetComponent<ControladorPersonaje>().CheckpointReached();
        Puntuacion.totalPuntos = 500;
        pausar.RestartNivel();
        Assert.Equal(escena, SceneManager.GetActiveScene().name);
        Assert.Equal(0, Puntuacion.totalPuntos);
        Assert.False(Checkpoint);

        Jugar(0.1f);
        pausar = Pausar(nivel);
        GameObject.Find("Personaje").GetComponent<ControladorPersonaje>().CheckpointReached();
        pausar.VolverAlMenu();
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
        Assert.False(Checkpoint);
    }

    /// <summary>
    /// With a delay, the pause lands between 0.9 s and 1.1 s after the press. Later presses pause
    /// and resume within one 0.02 s step, and a third press before a scene button still lets code 1
    /// load Lv1.1.
    /// </summary>
    [Fact]
    public void LaPausaConRetrasoEsperaUnSegundoYBloqueaElBoton()
    {
        var camara = Escena.Personaje().miCamara;
        var activar = Escena.Objeto("Pausa").AddComponent<ActivarPausa>();
        activar.miCamara = camara;
        activar.menuHijo = Menu();
        Jugar(0.1f);

        activar.CambiarEstadoPausa();
        activar.PulsarBotonPausa();
        Jugar(0.9f);
        Assert.False(ActivarPausa.juegoEnPausa);
        Assert.Equal(1, Time.timeScale);
        Jugar(0.2f);
        Assert.True(ActivarPausa.juegoEnPausa);
        Assert.Equal(0, Time.timeScale);
        Assert.NotNull(GameObject.Find("Menu(Clone)"));
        activar.CambiarEstadoPausa();
        Jugar(0.1f);
        Assert.Equal(1, Time.timeScale);
        Assert.Null(GameObject.Find("Menu(Clone)"));

        activar.PulsarBotonPausa();
        Jugar(0.02f);
        Assert.Equal(0, Time.timeScale);
        activar.PulsarBotonPausa();
        Jugar(0.02f);
        Assert.Equal(1, Time.timeScale);
        activar.PulsarBotonPausa();
        Pulsar(1);
        Assert.Equal("Lv1.1", SceneManager.GetActiveScene().name);
    }

    /// <summary>
    /// Sends OnMouseDown after one 0.02 s step, then runs 0.3 s, so results are read only after the
    /// button has had steps on both sides of the click.
    /// </summary>
    static void Pulsar(int codigo, string escena = "Lv1.1")
    {
        var boton = Escena.Objeto("Boton");
        var pulsar = boton.AddComponent<PulsarBoton>();
        pulsar.codOp = codigo;
        pulsar.siguienteEscena = escena;
        Jugar(0.02f);
        boton.SendMessage("OnMouseDown");
        Jugar(0.3f);
    }

    /// <summary>
    /// Code 6 gives three lives without master mode, and code 4 gives one life with it. Both reset
    /// the score to 0, life to 100 and the checkpoint.
    /// </summary>
    [Theory]
    [InlineData(6, 3, false)]
    [InlineData(4, 1, true)]
    public void LosBotonesDeModoCarganElNivelConSusVidas(int codigo, int numVidas, bool maestro)
    {
        var jugador = Escena.Personaje();
        jugador.CheckpointReached();
        Puntuacion.totalPuntos = 900;
        ControlVida.SetVida(10);
        Pulsar(codigo, "GameScene");
        Assert.Equal("GameScene", SceneManager.GetActiveScene().name);
        Assert.Equal(0, Puntuacion.totalPuntos);
        Assert.Equal(100, ControlVida.GetVida());
        Assert.Equal(maestro, GlobalStatus.GetModoMaestro());

        var vidas = Escena.Vidas(Escena.Personaje(0, 0));
        Jugar(0.1f);
        Assert.Equal(numVidas + " UP", vidas.GetComponent<TextMesh>().text);
        Assert.False(Checkpoint);
    }

    [Fact]
    public void LogrosYRankingPidenIniciarSesion()
    {
        Pulsar(2);
        Pulsar(3);
        Assert.False(Social.localUser.authenticated);
        Assert.Null(SceneManager.GetActiveScene().name);
        Pulsar(5);
        Assert.True(Social.localUser.authenticated);
    }
}
