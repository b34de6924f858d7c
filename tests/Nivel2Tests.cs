/*
 * Xunit tests drive the level-two event script and the moving block through simulated time, using
 * `Jugar` from the `Escenario` base class. The first test fills the public fields of `EveNv2_1`
 * and puts trigger boxes on the player, so they are touched on the first steps. It then follows
 * the level from start to end: prison blocks removed, boat placed, storm music, bubble, waves of
 * `En3` as the player is moved along x, and victory. The second test checks that `BloqueMovil`
 * carries a player standing on it to x 230 and fires `startThunder` once.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

public class Nivel2Tests : Escenario
{
    [Fact]
    public void ElNivel2_1AbreLaPrisionPreparaElBarcoYSeGana()
    {
        var jugador = EnSuelo();
        // The script sits on a text object, so its `MeshRenderer` being enabled shows later that a
        // message is on screen.
        var eventos = Escena.Texto("Checkpoint", Escena.Objeto("EventosNivel"));
        var nivel = eventos.AddComponent<EveNv2_1>();
        nivel.miCamara = jugador.miCamara;
        nivel.personaje = jugador.gameObject;
        nivel.audioStorm = new AudioClip();
        nivel.tutorial5 = Engine.Prefab("Tutorial5");
        nivel.en3 = Engine.Prefab("En3");
        nivel.victoria = Engine.Prefab("Victoria");
        nivel.barco = Escena.Objeto("Barco");
        nivel.mensajeBarcoGone = Escena.Objeto("MensajeBarco");
        nivel.condenadoVuelta1 = Escena.Objeto("Vuelta1");
        // It starts inactive, so the later check proves the script switched it on and turned
        // `Vuelta2` off.
        nivel.condenadoVuelta1.SetActive(false);
        nivel.condenadoVuelta2 = Escena.Objeto("Vuelta2");
        // Four grey blocks, 0 to 3: block 0 is expected gone after 0.1 s, block 3 only after about
        // 3 more seconds.
        for (int i = 0; i < 4; i++) Escena.Objeto("BloqueGris" + i);
        // Each trigger box is placed at the player's position, so it overlaps the player from the
        // first physics step.
        GameObject Toque(string nombre)
        {
            var o = Escena.Objeto(nombre, jugador.transform.position.x, jugador.transform.position.y);
            Escena.Caja(o, 1, 1, true);
            o.AddComponent<AudioSource>();
            return o;
        }

        for (int i = 0; i < 2; i++) Toque("Activar").AddComponent<Activar>();
        Toque("Pirata").AddComponent<IAPirata>();
        Toque("Transformacion").AddComponent<Transformacion>().codTransformacion = 3;
        Jugar(0.1f);
        Assert.Equal(0, Contar("BloqueGris0") + Contar("Activar"));
        Assert.Equal(new Vector3(74, 7.79f, 0), nivel.barco.transform.position);
        Assert.True(nivel.condenadoVuelta1.activeSelf && !nivel.condenadoVuelta2.activeSelf);
        // A destroyed Unity object compares false, so this asserts the boat message was destroyed.
        Assert.False(nivel.mensajeBarcoGone);
        Assert.Equal(1, Contar("Tutorial5(Clone)"));
        // Calls the static delegate the level left in place, which is expected to switch the
        // camera's audio to the storm clip and play it.
        BloqueMovil.startThunder();
        Assert.Same(nivel.audioStorm, jugador.miCamara.GetComponent<AudioSource>().clip);
        Assert.True(jugador.miCamara.GetComponent<AudioSource>().isPlaying);
        Jugar(3.1f);
        Assert.Null(GameObject.Find("BloqueGris3"));

        Toque("Burbuja").AddComponent<BurbujaEnter>();
        Jugar(0.55f);
        Assert.Equal(-12, jugador.transform.position.x);
        // Purple form (2) is expected to carry the player above y 5.2 within 2 s. The form is
        // static, so it is set back to 0 so it does not reach the wave checks.
        ControladorPersonaje.transformacionActual = 2;
        Jugar(2);
        Assert.True(jugador.transform.position.y > 5.2f);
        ControladorPersonaje.transformacionActual = 0;

        // The counts add up: 4 enemies at x 95, 5 more at x 121 (9), then 7 more at x 141 (16).
        int[] oleadas = { 4, 9, 16 };
        float[] xs = { 95, 121, 141 };
        for (int i = 0; i < 3; i++)
        {
            jugador.transform.position = new Vector3(xs[i], 0.5f, 0);
            Jugar(0.1f);
            Assert.Equal(oleadas[i], Contar("En3(Clone)"));
        }
        Assert.True(eventos.GetComponent<MeshRenderer>().enabled);
        // Reaching x 277 is expected to hide the player, spawn one `Victoria`, leave `Candado2`
        // unset and send no leaderboard report.
        jugador.transform.position = new Vector3(277, 0.5f, 0);
        Jugar(0.1f);
        Assert.False(jugador.gameObject.activeSelf);
        Assert.Equal(1, Contar("Victoria(Clone)"));
        Assert.False(GlobalStatus.GetCandado2());
        Assert.Empty(Engine.Reported);

        Engine.Reset();
        // After `Engine.Reset` the private static `transformacion2` field, read through
        // reflection, must be null, so no form object carries over between tests.
        Assert.Null(typeof(Transformacion).GetField("transformacion2", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null));
    }

    [Fact]
    public void ElBloqueMovilLlevaAlJugadorHasta230()
    {
        var jugador = Escena.Personaje(228, 1.5f);
        var bloque = Escena.Objeto("BloqueMovil", 228, 0.5f);
        bloque.AddComponent<Rigidbody2D>().gravityScale = 0;
        Escena.Caja(bloque);
        bloque.AddComponent<AudioSource>();
        bloque.AddComponent<BloqueMovil>().mensajePirata3 = Engine.Prefab("MensajePirata");
        int tormentas = 0;
        // The static delegate is replaced by a counter, so the test can see how many times the
        // storm fires.
        BloqueMovil.startThunder = () => tormentas++;

        Jugar(0.5f);
        Assert.Same(bloque.transform, jugador.transform.parent);
        Assert.Equal(0, bloque.GetComponent<Rigidbody2D>().velocity.x);
        // At 1.5 s the block moves at 2 units/s. By 2.5 s it has stopped between 230 and 230.1,
        // fired the storm once, and carried the player past 229.5.
        Jugar(1);
        Assert.Equal(2, bloque.GetComponent<Rigidbody2D>().velocity.x);
        Jugar(1);
        Assert.Equal(1, tormentas);
        Assert.True(jugador.transform.position.x > 229.5f);
        Assert.Equal(0, bloque.GetComponent<Rigidbody2D>().velocity.x);
        Assert.InRange(bloque.transform.position.x, 230, 230.1f);
        Assert.NotEqual(0, Contar("MensajePirata(Clone)"));
    }
}
