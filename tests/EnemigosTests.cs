using System.Linq;
using UnityEngine;
using Xunit;

public class EnemigosTests : Escenario
{
    /// <summary>
    /// Builds a prefab that HellGate and Instantiate copy: a body on layer 12 with its own box, a
    /// Cuerpo child holding its only renderer, and a Cabeza grandchild 0.6 up with a thin 1 by 0.2
    /// trigger box and En1Cabeza set to code 2.
    /// </summary>
    static GameObject Condenado()
    {
        var condenado = Engine.Prefab("Condenado");
        condenado.layer = 12;
        condenado.AddComponent<Animator>();
        condenado.AddComponent<Rigidbody2D>();
        Escena.Caja(condenado);
        condenado.AddComponent<AudioSource>();
        var cuerpo = Escena.Objeto("Cuerpo", 0, 0, condenado);
        cuerpo.AddComponent<SpriteRenderer>();
        var cabeza = Escena.Objeto("Cabeza", 0, 0.6f, cuerpo);
        Escena.Caja(cabeza, 1, 0.2f, true);
        cabeza.AddComponent<En1Cabeza>().codEnemigo = 2;
        condenado.AddComponent<IACondenado>();
        return condenado;
    }

    /// <summary>
    /// The gate makes one Condenado within 0.1 s, a second within another second, and five after 5
    /// s more, with start sides left, right, left, right, left. An egg placed on the second kills
    /// it for 1500 points, and the gate refills to five.
    /// </summary>
    [Fact]
    public void LaPuertaDelInfiernoMantieneCincoCondenadosYDescansaTras16Muertes()
    {
        Escena.Personaje(-300, 0);
        Escena.Suelo(0, -0.5f, 400);
        var puerta = Escena.Objeto("HellGate", 0, 0.5f);
        puerta.AddComponent<SpriteRenderer>();
        puerta.AddComponent<HellGate>().condenado = Condenado();
        Jugar(0.1f);
        Assert.Equal(1, Contar("Condenado(Clone)"));
        Jugar(1);
        Assert.Equal(2, Contar("Condenado(Clone)"));
        Jugar(5);
        var vivos = Engine.objects.Where(o => o.name == "Condenado(Clone)").ToList();
        Assert.Equal(new[] { true, false, true, false, true }, vivos.Select(o => o.GetComponent<IACondenado>().empiezaIzq));

        var huevo = Escena.Objeto("Huevo", vivos[1].transform.position.x, vivos[1].transform.position.y + 1);
        huevo.tag = "Egg";
        Escena.Caja(huevo);
        Jugar(0.1f);
        Object.Destroy(huevo);
        Jugar(0.5f);
        Assert.False(vivos[1]);
        Assert.Equal(1500, Puntuacion.totalPuntos);
        Jugar(1);
        Assert.Equal(5, Contar("Condenado(Clone)"));

        // After fifteen more deaths, no Condenado appears for 18 s, but some do in the next 2 s;
        // after sixteen more, new ones appear within 20 s.
        for (int i = 0; i < 15; i++) HellGate.DemonDied();
        Jugar(1.1f);
        int antes = Contar("Condenado(Clone)");
        Jugar(18);
        Assert.Equal(antes, Contar("Condenado(Clone)"));
        Jugar(2);
        Assert.True(Contar("Condenado(Clone)") > antes);

        for (int i = 0; i < 16; i++) HellGate.DemonDied();
        Jugar(1.1f);
        antes = Contar("Condenado(Clone)");
        Jugar(20);
        Assert.True(Contar("Condenado(Clone)") > antes);
    }

    /// <summary>
    /// While asleep and unseen it stays still. Once its renderer is visible, it runs at 3 with its
    /// sound playing, turns to -3 after meeting the wall at x 2, and reaches the player at x -5,
    /// leaving life at 65.
    /// </summary>
    [Fact]
    public void ElCondenadoDespiertaAlVerloGiraAtascadoHiereYMuerePorLaCabeza()
    {
        var jugador = Escena.Personaje(-5, 0.5f);
        Escena.Suelo(0, -0.5f, 400);
        Escena.Caja(Escena.Objeto("Muro", 2, 0.5f));
        var prefab = Condenado();
        prefab.GetComponent<IACondenado>().enemigoDormido = true;
        prefab.GetComponentInChildren<Renderer>().isVisible = false;
        var condenado = Object.Instantiate(prefab, new Vector3(0, 0.5f, 0), Quaternion.identity);
        var cuerpo = condenado.GetComponent<Rigidbody2D>();
        Jugar(0.5f);
        Assert.Equal(0, cuerpo.velocity.x);
        condenado.GetComponentInChildren<Renderer>().isVisible = true;
        Jugar(0.1f);
        Assert.Equal(3, cuerpo.velocity.x);
        Assert.True(condenado.GetComponent<AudioSource>().isPlaying);
        Jugar(2.3f);
        Assert.Equal(-3, cuerpo.velocity.x);
        Jugar(1.8f);
        Assert.Equal(65, ControlVida.GetVida());

        // The player is moved away between stomps so that each stomp begins a new contact, since
        // the physics step sends contact messages only when a pair starts touching.
        for (int i = 0; i < 2; i++)
        {
            jugador.transform.position = condenado.transform.position + new Vector3(0, 1.2f, 0);
            Jugar(0.1f);
            jugador.transform.position += new Vector3(10, 0, 0);
            Jugar(0.1f);
        }
        Jugar(0.5f);
        Assert.False(condenado);
        Assert.Equal(1500, Puntuacion.totalPuntos);
    }

    /// <summary>
    /// The player stands inside En1's head trigger from the start, which sets muerte; stepping out
    /// and back begins a second contact, and the final 200 points cover both enemies.
    /// </summary>
    [Fact]
    public void ElEnemigo1MuerePorSuCabezaUnaVezOPorSuPuntoDebil()
    {
        var jugador = EnSuelo();
        var en1 = Escena.Objeto("En1", 3, 0.5f);
        en1.AddComponent<Animator>();
        en1.AddComponent<IAEn1>();
        var cabeza = Escena.Objeto("Cabeza", -3, 0, Escena.Objeto("Cuerpo", 0, 0, en1));
        Escena.Caja(cabeza, 1, 1, true);
        cabeza.AddComponent<En1Cabeza>();
        var otro = Escena.Objeto("En1", 10, 0.5f);
        otro.AddComponent<Animator>();
        var pico = Escena.Objeto("PuntoDebil", 0, 0, otro);
        Escena.Caja(pico);
        pico.AddComponent<PicoVsEn1>();
        var roca = Escena.Objeto("Roca", 10, 1.5f);
        roca.tag = "Rock";
        Escena.Caja(roca);

        Jugar(0.1f);
        Assert.True(en1.GetComponent<Animator>().GetBool("muerte"));
        jugador.transform.position += new Vector3(-5, 0, 0);
        Jugar(0.1f);
        jugador.transform.position += new Vector3(5, 0, 0);
        Jugar(0.6f);
        Assert.False(en1);
        Assert.False(otro);
        Assert.Equal(200, Puntuacion.totalPuntos);
    }
}
