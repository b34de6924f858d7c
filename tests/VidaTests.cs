/*
 * Xunit tests for health, damage cooldown, lives, game over, scene reload per level, the
 * leaderboard score at the last death, and the checkpoint for each level. Health and lives are
 * static on `ControlVida` and `GlobalStatus`, so each test sets them up before `Jugar` runs.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class VidaTests : Escenario
{
    [Fact]
    public void ElDanioBajaLaVidaYAvisaUnaVezPorSegundo()
    {
        var jugador = EnSuelo();
        var vidas = Escena.Vidas(jugador);
        Jugar(0.1f);
        // Two hits of 40 in the same instant count once: health 60, one "-40" message, slider 0.6
        // (60/100), layers 9 and 10 ignored. The message is gone after 1 s and collisions return
        // by 1.6 s. Then 100 damage gives 0, not -40.
        ControlVida.DamageRecibido(40);
        ControlVida.DamageRecibido(40);
        Jugar(0.1f);
        Assert.Equal(60, ControlVida.GetVida());
        Assert.Equal("-40", GameObject.Find("MensajeDanioRecibido(Clone)").GetComponent<TextMesh>().text);
        Assert.Equal(0.6f, vidas.barraVida.GetComponent<Slider>().value, 3);
        Assert.True(Physics2D.GetIgnoreLayerCollision(9, 10));
        Assert.Equal("3 UP", vidas.GetComponent<TextMesh>().text);
        Jugar(1);
        Assert.Null(GameObject.Find("MensajeDanioRecibido(Clone)"));
        Assert.True(Physics2D.GetIgnoreLayerCollision(9, 10));
        Jugar(0.5f);
        Assert.False(Physics2D.GetIgnoreLayerCollision(9, 10));
        ControlVida.DamageRecibido(100);
        Assert.Equal(0, ControlVida.GetVida());
    }

    [Fact]
    public void LasVidasExtraTienenTopeYNoValenEnModoMaestro()
    {
        var vidas = Escena.Vidas(Escena.Personaje());
        GlobalStatus.SetVidaExtra(true);
        Jugar(0.1f);
        Assert.False(GlobalStatus.GetVidaExtra());
        // Three extra lives push the count past the cap, so the text stays at "5 UP".
        for (int i = 0; i < 3; i++) vidas.UP1();
        Jugar(0.1f);
        Assert.Equal("5 UP", vidas.GetComponent<TextMesh>().text);

        // In master mode `UP1` adds no life, so 1 stays "1 UP".
        GlobalStatus.SetModoMaestro(true);
        ControlVida.SetVidas(1);
        vidas.UP1();
        Jugar(0.1f);
        Assert.Equal("1 UP", vidas.GetComponent<TextMesh>().text);
    }

    [Fact]
    public void AlMorirSePierdeUnaVidaYSeRecargaElNivel()
    {
        var jugador = EnSuelo();
        var vidas = Escena.Vidas(jugador);
        // At level 3, death costs a life (3 to 2), shows game over and hides the player. Within
        // 0.7 s "Lv2.1" is loaded with health back at 100, and the old `vidas` object is
        // destroyed.
        jugador.miCamara.GetComponent<SeguirPersonaje>().SetNivelActual(3);
        Jugar(0.1f);
        ControlVida.SetVida(0);
        Jugar(0.1f);
        Assert.Equal("2 UP", vidas.GetComponent<TextMesh>().text);
        Assert.True(vidas.gameOver.activeSelf);
        Assert.False(jugador.gameObject.activeSelf);
        Jugar(0.7f);
        Assert.Equal("Lv2.1", SceneManager.GetActiveScene().name);
        Assert.Equal(100, ControlVida.GetVida());
        Assert.False(vidas);
    }

    [Theory]
    [InlineData(1, "Lv1.1")]
    [InlineData(2, "Lv1.2")]
    [InlineData(0, "Lv1.1")]
    public void CadaNivelRecargaSuEscena(int nivel, string escena)
    {
        var vidas = Escena.Vidas(Escena.Personaje());
        vidas.camara.GetComponent<SeguirPersonaje>().SetNivelActual(nivel);
        vidas.CargarNivel();
        Assert.Equal(escena, SceneManager.GetActiveScene().name);
    }

    /// <summary>
    /// At the last death the score is reported only when signed in. Master mode reports 3000
    /// instead of the 150 points. Either way the no-return game over is shown and no scene is
    /// loaded.
    /// </summary>
    [Theory]
    [InlineData(false, false, null)]
    [InlineData(true, false, "LEADERBOARD_ID:150")]
    [InlineData(true, true, "LEADERBOARD_ID:3000")]
    public void EnLaUltimaVidaLaPuntuacionVaAlRanking(bool conectado, bool maestro, string enviado)
    {
        var jugador = EnSuelo();
        var vidas = Escena.Vidas(jugador);
        if (conectado) ManageGoogleServices.IniciarSesion();
        GlobalStatus.SetModoMaestro(maestro);
        ControlVida.SetVidas(1);
        Puntuacion.totalPuntos = 150;
        Jugar(0.1f);
        ControlVida.SetVida(0);
        Jugar(1);
        Assert.Equal(enviado, Engine.Reported.Count > 0 ? Engine.Reported[0] : null);
        Assert.NotNull(GameObject.Find("GameOverNoBack(Clone)"));
        Assert.False(jugador.gameObject.activeSelf);
        Assert.Null(SceneManager.GetActiveScene().name);
    }

    /// <summary>
    /// Each level puts the player back at its own checkpoint; y is compared within 0.1.
    /// </summary>
    [Theory]
    [InlineData(1, -5, -75)]
    [InlineData(2, 46, -81.5f)]
    [InlineData(3, 112, 9)]
    public void TrasRecargarSeEmpiezaEnElCheckpointDelNivel(int nivel, float x, float y)
    {
        var jugador = Escena.Personaje(0, 0);
        jugador.miCamara.GetComponent<SeguirPersonaje>().SetNivelActual(nivel);
        jugador.CheckpointReached();
        Jugar(0.02f);
        Assert.Equal(x, jugador.transform.position.x);
        Assert.Equal(y, jugador.transform.position.y, 0.1f);
    }

    [Fact]
    public void ElNivel1MarcaSuCheckpointBajoMenos80()
    {
        // The player starts at y -78 and falls below -80 within about a second. Then the message
        // is shown, `Checkpoint` is set, and the message hides itself again after 1.1 s.
        var jugador = Escena.Personaje(0, -78);
        var nivel = Escena.Nivel1_1(jugador, -200);
        Jugar(0.5f);
        Assert.False(nivel.GetComponent<MeshRenderer>().enabled);
        Jugar(0.5f);
        Assert.True(nivel.GetComponent<MeshRenderer>().enabled);
        Assert.True(Checkpoint);
        Jugar(1.1f);
        Assert.False(nivel.GetComponent<MeshRenderer>().enabled);
    }
}
