/*
 * Plays the level 1 scripts end to end: the 1.1 tutorials, spike creator and win, the 1.2 trap
 * that clears blocks and wakes the CrabGod, and the boss fight with its rocks, countdown, life bar
 * and victory. The player moves by a joystick drag, and the boss starts when EveNv1_2.onTrap2 is
 * raised by hand. Results come from object counts, score, padlocks and the Social reports
 * collected in Engine.Reported.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class Nivel1Tests : Escenario
{
    [Fact]
    public void ElNivel1_1SeGanaPasadoX56()
    {
        // A first 1.1 setup, with an EveNv1_2 sharing its references, is built and then removed by
        // LoadScene; the real setup follows at x 50.
        var antes = Escena.Nivel1_1(Escena.Personaje(), -3);
        var antes1_2 = antes.gameObject.AddComponent<EveNv1_2>();
        antes1_2.miCamara = antes.miCamara;
        antes1_2.personaje = antes.personaje;
        antes1_2.tutorial5 = antes.tutorial5;
        SceneManager.LoadScene("Lv1.1");
        Jugar(0.02f);

        var jugador = Escena.Personaje(50, 0);
        Escena.Suelo(50, -5.5f, 40);
        Escena.Nivel1_1(jugador, -3);
        ManageGoogleServices.IniciarSesion();
        Jugar(0.2f);
        Assert.Equal(1, Contar("Tutorial1(Clone)"));
        Assert.NotNull(GameObject.Find("CreadorPinchos"));
        Jugar(2);
        Assert.Equal(1, Contar("Tutorial2(Clone)"));
        Assert.Null(GameObject.Find("CreadorPinchos"));
        // One or two items in all: spikes, bonuses still present, and bonuses already scored, with
        // each 300 points counted as one.
        Assert.InRange(Contar("Pincho(Clone)") + Contar("Bonus(Clone)") + Puntuacion.totalPuntos / 300, 1, 2);

        for (int codigo = 2; codigo < 4; codigo++)
        {
            var pickup = Escena.Objeto("Transformacion", 53, -4.5f);
            Escena.Caja(pickup, 1, 1, true);
            pickup.AddComponent<Transformacion>().codTransformacion = codigo;
        }
        // A drag to x 100 moves the player, and the two pickups sit at x 53, ahead of its start at
        // x 50.
        jugador.joystick.GetComponent<Joystick>().OnDrag(new PointerEventData { position = new Vector2(100, 0) });
        Jugar(2);
        Assert.Equal(1, Contar("Tutorial4(Clone)"));
        Assert.Equal(1, Contar("Tutorial5(Clone)"));
        Assert.False(jugador.gameObject.activeSelf);
        Assert.Equal(1, Contar("Victoria(Clone)"));
        Assert.False(GlobalStatus.GetCandado3() || GlobalStatus.GetCandado5());
        Assert.Equal(new[] { "ACHIEVEMENT_ID:100" }, Engine.Reported);
    }

    [Fact]
    public void ElCreadorSueltaComoMucho6BonusYParaAlMorir()
    {
        var jugador = EnSuelo();
        Escena.Nivel1_1(jugador, -200);
        var red = Escena.Objeto("Red", 0, 6);
        red.tag = "Player";
        Escena.Caja(red, 30, 1);
        // Over 40 s, the wide Player-tagged box catches what the creator drops, and 1800 points is
        // six bonuses at 300 each; setting life to 0 then removes the creator.
        Jugar(40);
        Assert.Equal(1800, Puntuacion.totalPuntos);
        Assert.NotNull(GameObject.Find("CreadorPinchos"));
        ControlVida.SetVida(0);
        Jugar(0.1f);
        Assert.Null(GameObject.Find("CreadorPinchos"));
    }

    [Fact]
    public void LaTrampaDel1_2QuitaLosBloquesYDespiertaAlBoss()
    {
        var jugador = Escena.Personaje(164, -80);
        var eventos = Escena.Texto("Checkpoint", Escena.Objeto("EventosNivel"));
        eventos.GetComponent<MeshRenderer>().enabled = false;
        var nivel = eventos.AddComponent<EveNv1_2>();
        nivel.miCamara = jugador.miCamara;
        nivel.personaje = jugador.gameObject;
        nivel.tutorial3 = Engine.Prefab("Tutorial3");
        for (int i = 0; i < 3; i++) Escena.Objeto("BloqueGris" + i);
        Escena.Objeto("Trampa").AddComponent<TrapEvent2>();
        int despiertos = 0;
        // finTrap2 is static, so this handler stays subscribed until Escenario restores the static
        // fields before the next test.
        TrapEvent2.finTrap2 += () => despiertos++;
        jugador.joystick.GetComponent<Joystick>().OnDrag(new PointerEventData { position = new Vector2(100, 0) });

        // After 0.5 s, the trap has fired once, shown Tutorial3 and the Checkpoint text, and
        // removed the first block. After 2 s more, all blocks are gone, it has not fired again,
        // and the camera reports level 2.
        Jugar(0.5f);
        Assert.Equal(1, despiertos);
        Assert.Equal(1, Contar("Tutorial3(Clone)"));
        Assert.Null(GameObject.Find("BloqueGris0"));
        Assert.NotNull(GameObject.Find("BloqueGris2"));
        Assert.True(eventos.GetComponent<MeshRenderer>().enabled);
        Jugar(2);
        Assert.Null(GameObject.Find("BloqueGris2"));
        Assert.Equal(1, despiertos);
        Assert.Equal(2, jugador.miCamara.GetComponent<SeguirPersonaje>().GetNivelActual());
    }

    /// <summary>
    /// Builds the fight around a CrabGod at x, runs 0.1 s, then raises onTrap2 directly instead of
    /// walking into the trap.
    /// </summary>
    static IACrabGod Boss(ControladorPersonaje jugador, float x)
    {
        Escena.Objeto("Canvas");
        Escena.Texto("CuentaAtras", Escena.Objeto("CuentaAtras")).AddComponent<TiempoBoss>();
        var barra = Engine.Prefab("BarraBoss");
        barra.AddComponent<Slider>();
        var crab = Escena.Objeto("CrabGod", x, 0.5f);
        crab.AddComponent<Animator>();
        crab.AddComponent<Rigidbody2D>();
        Escena.Caja(crab);
        var boss = crab.AddComponent<IACrabGod>();
        boss.textoCuentaAtras = GameObject.Find("CuentaAtras");
        boss.barraVida = barra;
        boss.camara = jugador.miCamara.transform;
        boss.victoria = Engine.Prefab("Victoria");
        boss.personaje = jugador.gameObject;
        boss.rock = Engine.Prefab("Roca");
        Escena.Objeto("Trampa").AddComponent<TrapEvent2>();
        Jugar(0.1f);
        EveNv1_2.onTrap2();
        return boss;
    }

    /// <summary>
    /// Each hit needs a new rock, because a contact message is sent only once per pair while the
    /// two keep touching.
    /// </summary>
    static void Golpe(IACrabGod boss)
    {
        var roca = Escena.Objeto("Golpe", boss.transform.position.x, boss.transform.position.y + 1);
        roca.tag = "Rock";
        Escena.Caja(roca);
        Jugar(1.1f);
    }

    [Fact]
    public void ElBossPierdeVidaConLasRocasYSeVence()
    {
        var jugador = EnSuelo();
        ManageGoogleServices.IniciarSesion();
        jugador.CheckpointReached();
        var boss = Boss(jugador, 20);
        Jugar(1.05f);
        Assert.Equal("249", GameObject.Find("CuentaAtras").GetComponent<TextMesh>().text);
        Assert.Equal(-1.5f, boss.GetComponent<Rigidbody2D>().velocity.x);
        var barra = GameObject.Find("BarraBoss(Clone)").GetComponent<Slider>();
        Assert.Equal("Canvas", barra.transform.parent.name);
        Assert.Equal(new Vector3(85, 128, 0), barra.transform.position);
        Assert.Equal(1, barra.value);

        Golpe(boss);
        // Each landed rock takes 0.2 off the bar: 0.8 after one hit, 0.2 after four, and a fifth
        // destroys the boss.
        Assert.Equal(0.8f, barra.value, 3);
        Assert.Equal(0, boss.GetComponent<Rigidbody2D>().velocity.x);
        Jugar(1.5f);
        Assert.Equal(new Vector3(45.5f, -91, 1), GameObject.Find("Roca(Clone)").transform.position);
        for (int i = 0; i < 3; i++) Golpe(boss);
        // With the player's life at 0, this rock changes nothing: the boss survives and the bar
        // stays at 0.2.
        ControlVida.SetVida(0);
        Golpe(boss);
        Assert.True(boss);
        Assert.Equal(0.2f, barra.value, 3);
        ControlVida.SetVida(100);
        Golpe(boss);
        Assert.False(boss);
        Assert.False(barra);
        Assert.False(Checkpoint);
        Assert.Null(GameObject.Find("CuentaAtras"));
        Assert.Equal(100000, Puntuacion.totalPuntos);
        Assert.False(GlobalStatus.GetCandado1());
        Assert.Equal(1, Contar("Victoria(Clone)"));
        Assert.False(jugador.gameObject.activeSelf);
        Assert.Equal(new[] { "YOUR_ACHIEVEMENT_ID:100" }, Engine.Reported);
    }

    /// <summary>
    /// Setup alone brings life to 65 and removes the egg. After 4.2 s, the boss is above y 10; a
    /// second later the 5 s countdown has left life at 0, and the boss then moves at -5 rather than
    /// -1.5.
    /// </summary>
    [Fact]
    public void ElBossHiereComeHuevosSeEmpujaAceleraYSuCuentaAtrasMata()
    {
        var jugador = Escena.Personaje(61, 0.5f);
        Escena.Suelo(0, -0.5f, 400);
        Escena.Caja(Escena.Objeto("Muro", 59, 0.5f));
        var huevo = Escena.Objeto("Huevo", 60, 1.5f);
        huevo.tag = "Egg";
        Escena.Caja(huevo);
        // A static field that Escenario restores before each test, so this short countdown applies
        // only to this test.
        GlobalStatus.tiempoCuentaAtras = 5;
        var boss = Boss(jugador, 60);
        Assert.Equal(65, ControlVida.GetVida());
        Assert.False(huevo);
        Jugar(4.2f);
        Assert.True(boss.transform.position.y > 10);
        Jugar(1);
        Assert.Equal(0, ControlVida.GetVida());
        Jugar(7);
        Assert.Equal(-5, boss.GetComponent<Rigidbody2D>().velocity.x);
    }
}
