/*
 * Xunit tests for the player controller: joystick running and facing, free fall, jump and double
 * jump, the camera follow, the red and purple forms, and laying eggs. Form and free-fall flags are
 * static (`ControladorPersonaje.transformacionActual`, `SeguirPersonaje.faseCaidaLibre`), so tests
 * set them directly and depend on the base class resetting them.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class PersonajeTests : Escenario
{
    [Fact]
    public void ElJoystickHaceCorrerYGirarAlPersonaje()
    {
        var jugador = EnSuelo();
        var joystick = jugador.joystick.GetComponent<Joystick>();

        // A drag 50 px to the left gives x velocity -7 and flips `localScale.x` to -1. A drag to
        // the right gives +7 and scale 1, and releasing the pointer gives 0 and clears
        // `Corriendo`.
        joystick.OnDrag(new PointerEventData { position = new Vector2(-50, 0) });
        Jugar(0.1f);
        Assert.Equal(-7, jugador.GetComponent<Rigidbody2D>().velocity.x);
        Assert.Equal(-1, jugador.transform.localScale.x);
        Assert.True(jugador.GetComponent<Animator>().GetBool("Corriendo"));
        joystick.OnDrag(new PointerEventData { position = new Vector2(50, 0) });
        Jugar(0.1f);
        Assert.Equal(7, jugador.GetComponent<Rigidbody2D>().velocity.x);
        Assert.Equal(1, jugador.transform.localScale.x);

        joystick.OnPointerUp(new PointerEventData());
        Jugar(0.1f);
        Assert.Equal(0, jugador.GetComponent<Rigidbody2D>().velocity.x);
        Assert.False(jugador.GetComponent<Animator>().GetBool("Corriendo"));
    }

    [Fact]
    public void LaCaidaLibreTerminaAlTocarSueloUnaVez()
    {
        var jugador = Escena.Personaje(0, 5);
        Escena.Suelo(0, -0.5f, 10);
        int avisos = 0;
        // The player subscribes to the static end-of-free-fall event. It must fire only once, even
        // after a later jump and landing.
        ControladorPersonaje.finFaseCaidaLibre += () => avisos++;

        Jugar(1);
        // During free fall the downward speed is held at 3 and the camera's y follows the player.
        Assert.Equal(-3, jugador.GetComponent<Rigidbody2D>().velocity.y);
        Assert.True(SeguirPersonaje.faseCaidaLibre);
        Assert.Equal(jugador.transform.position.y, jugador.miCamara.transform.position.y);
        Jugar(1);
        Assert.False(jugador.faseCaidaLibre);
        Assert.False(SeguirPersonaje.faseCaidaLibre);
        Assert.Equal(0.5f, jugador.transform.position.y, 2);
        jugador.Saltando();
        Jugar(2);
        Assert.Equal(1, avisos);
    }

    [Fact]
    public void SaltoYDobleSaltoSoloDesdeElSuelo()
    {
        var jugador = EnSuelo();
        var cuerpo = jugador.GetComponent<Rigidbody2D>();
        // The first jump gives more than 25 upward. A second press in the air adds more than 25
        // more, and a third press adds nothing, so there is no triple jump.
        jugador.Saltando();
        Jugar(0.1f);
        Assert.True(cuerpo.velocity.y > 25);
        float primero = cuerpo.velocity.y;
        jugador.Saltando();
        Jugar(0.02f);
        Assert.True(cuerpo.velocity.y > primero + 25);
        float segundo = cuerpo.velocity.y;
        jugador.Saltando();
        Jugar(0.02f);
        Assert.True(cuerpo.velocity.y < segundo);

        // A player dropped from y 50 is still in free fall, so pressing jump leaves its y velocity
        // at -3.
        var cayendo = Escena.Personaje(20, 50);
        Jugar(0.1f);
        cayendo.Saltando();
        Jugar(0.1f);
        Assert.Equal(-3, cayendo.GetComponent<Rigidbody2D>().velocity.y);
    }

    [Fact]
    public void LaCamaraSigueEnXYSeQuedaALaAlturaDelSuelo()
    {
        var jugador = EnSuelo();
        jugador.joystick.GetComponent<Joystick>().OnDrag(new PointerEventData { position = new Vector2(50, 0) });
        jugador.Saltando();
        // After half a second of jumping and running, the camera x matches the player but the
        // camera y stays at the ground height 0.5 and z stays at -10.
        Jugar(0.5f);
        var camara = jugador.miCamara.transform.position;
        Assert.True(jugador.transform.position.y > 5);
        Assert.Equal(jugador.transform.position.x, camara.x);
        Assert.Equal(0.5f, camara.y, 2);
        Assert.Equal(-10, camara.z);
    }

    [Fact]
    public void TransformacionesRojaYMoradaSoloDesdeRoja()
    {
        var jugador = EnSuelo();
        var cuerpo = jugador.GetComponentInChildren<SpriteRenderer>();
        // `Recoger` drops a pickup with the given code onto the player and runs 0.1 s so it is
        // collected.
        Transformacion Recoger(int codigo)
        {
            var pickup = Escena.Objeto("Transformacion", jugador.transform.position.x, 0.5f);
            Escena.Caja(pickup, 1, 1, true);
            var t = pickup.AddComponent<Transformacion>();
            t.codTransformacion = codigo;
            Jugar(0.1f);
            return t;
        }

        // From blue (0), code 3 is used up (the component compares false), yet the form stays 0.
        // Purple can only be reached from red.
        Assert.False(Recoger(3));
        Assert.Equal(0, ControladorPersonaje.transformacionActual);
        Recoger(2);
        Assert.Equal(1, ControladorPersonaje.transformacionActual);
        Assert.Same(jugador.redBody, cuerpo.sprite);
        Recoger(3);
        Assert.Equal(2, ControladorPersonaje.transformacionActual);
        Assert.Same(jugador.purpleBody, cuerpo.sprite);

        // Each 10-damage hit drops one form, purple to red to blue. The 1.1 s wait is longer than
        // the damage cooldown, so the second hit counts.
        Escena.Vidas(jugador);
        Jugar(0.1f);
        ControlVida.DamageRecibido(10);
        Jugar(1.1f);
        Assert.Equal(1, ControladorPersonaje.transformacionActual);
        ControlVida.DamageRecibido(10);
        Jugar(0.1f);
        Assert.Equal(0, ControladorPersonaje.transformacionActual);
        Assert.Same(jugador.blueBody, cuerpo.sprite);
    }

    [Fact]
    public void ElHuevoSoloEnFormaRojaOMoradaYEnElSuelo()
    {
        var jugador = EnSuelo();
        // In blue form no egg appears. In red form the egg falls faster than 1 unit/s and layers
        // 10 and 11 ignore each other for less than a second. The egg is gone after about 10 s.
        jugador.CrearHuevo();
        Jugar(0.1f);
        Assert.Null(GameObject.Find("Huevo(Clone)"));

        ControladorPersonaje.transformacionActual = 1;
        jugador.CrearHuevo();
        Jugar(0.02f);
        var huevo = GameObject.Find("Huevo(Clone)");
        Assert.True(huevo.GetComponent<Rigidbody2D>().velocity.y < -1);
        Assert.True(Physics2D.GetIgnoreLayerCollision(10, 11));
        Jugar(1);
        Assert.False(Physics2D.GetIgnoreLayerCollision(10, 11));
        Jugar(9);
        Assert.False(huevo);

        // With free fall set, no egg is laid even in red form.
        jugador.faseCaidaLibre = true;
        jugador.CrearHuevo();
        Jugar(0.1f);
        Assert.Null(GameObject.Find("Huevo(Clone)"));
    }
}
