/*
 * Xunit tests for the score bonus, the bullet's damage and lifetime, and the frame-time label of
 * `FPSDisplay`.
 */
using UnityEngine;
using Xunit;

public class PuntosTests : Escenario
{
    [Fact]
    public void ElBonusDa300PuntosSoloAlJugador()
    {
        var texto = Escena.Puntuacion();
        var jugador = EnSuelo();
        GameObject Bonus(float x)
        {
            var bonus = Escena.Objeto("Bonus", x, 0.5f);
            Escena.Caja(bonus, 1, 1, true);
            bonus.AddComponent<PickBonus>();
            return bonus;
        }
        // The far bonus touches only a rock and must stay. The near one on the player gives 300
        // points, updates the text and is destroyed.
        var lejos = Bonus(10);
        Escena.Caja(Escena.Objeto("Roca", 10, 0.5f));
        var cerca = Bonus(0);
        Jugar(0.1f);
        Assert.Equal(300, Puntuacion.totalPuntos);
        Assert.Equal("300", texto.text);
        Assert.False(cerca);
        Assert.True(lejos);
    }

    /// <summary>
    /// Builds a small trigger bullet at x with `AudioSource` and `Bullet`, moving right or left as
    /// `derecha` says.
    /// </summary>
    static Bullet Bala(float x, bool derecha)
    {
        var bala = Escena.Objeto("Bala", x, 0);
        Escena.Caja(bala, 0.2f, 0.2f, true);
        bala.AddComponent<AudioSource>();
        var bullet = bala.AddComponent<Bullet>();
        bullet.SetDispararDerecha(derecha);
        return bullet;
    }

    [Fact]
    public void LaBalaQuita40AlJugadorYDuraOchoSegundos()
    {
        // The player is at x -2 and a wall at x 2, and both bullets start at 0. At 0.5 s nothing
        // has been hit. By 0.8 s the left bullet has taken 40 (100 to 60) and is destroyed, while
        // the right one has gone past x 1.5 and still exists.
        var jugador = Escena.Objeto("Personaje", -2, 0);
        jugador.tag = "Player";
        Escena.Caja(jugador);
        Escena.Caja(Escena.Objeto("Muro", 2, 0));
        var izquierda = Bala(0, false);
        var derecha = Bala(0, true);
        Jugar(0.5f);
        Assert.Equal(100, ControlVida.GetVida());
        Jugar(0.3f);
        Assert.Equal(60, ControlVida.GetVida());
        Assert.False(izquierda);
        Assert.True(derecha.transform.position.x > 1.5f);

        // With game time frozen, the bullet still exists after 350 steps of 0.02 s (7 s) and is
        // gone after 50 more (8 s).
        Time.timeScale = 0;
        for (int i = 0; i < 7 * 50; i++) Engine.Step(0.02f);
        Assert.True(derecha);
        for (int i = 0; i < 50; i++) Engine.Step(0.02f);
        Assert.False(derecha);
    }

    [Fact]
    public void ElFPSDisplayMuestraElTiempoDeFotograma()
    {
        Escena.Objeto("FPS").AddComponent<FPSDisplay>();
        // 200 steps of 1/60 s: 1000/60 = 16.67 ms, shown as "16.7 ms (60 fps)".
        for (int i = 0; i < 200; i++) Engine.Step(1 / 60f);
        Assert.Equal("16.7 ms (60 fps)", Engine.Label);
    }
}
