using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class PersonajeTests : Escenario
{
    [Fact]
    public void ElJoystickHaceCorrerYGirarAlPersonaje()
    {
        var jugador = Escena.Personaje(0, 0.5f);
        Escena.Suelo(0, -0.5f, 100);
        jugador.faseCaidaLibre = false;
        var joystick = jugador.joystick.GetComponent<Joystick>();
        Jugar(0.1f);

        joystick.OnDrag(new PointerEventData { position = new Vector2(-50, 0) });
        Jugar(0.1f);
        Assert.Equal(-7, jugador.GetComponent<Rigidbody2D>().velocity.x);
        Assert.Equal(-1, jugador.transform.localScale.x);
        Assert.True(jugador.GetComponent<Animator>().GetBool("Corriendo"));

        joystick.OnPointerUp(new PointerEventData());
        Jugar(0.1f);
        Assert.Equal(0, jugador.GetComponent<Rigidbody2D>().velocity.x);
        Assert.False(jugador.GetComponent<Animator>().GetBool("Corriendo"));
    }
}
