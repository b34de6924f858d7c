// The start: builds level 1.1 (Escena) and plays it in the Unity stand-in: the player falls to
// the ground, runs right with the joystick and wins past x 56.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;

static class Program
{
    static void Main()
    {
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "nivel1_1-" + Guid.NewGuid().ToString("N"));

        var jugador = Escena.Personaje();
        Escena.Suelo(30, -100.5f, 140);
        var vidas = Escena.Vidas(jugador).GetComponent<TextMesh>();
        Escena.Objeto("GlobalStatus").AddComponent<GlobalStatus>();
        Escena.Nivel1_1(jugador, -95);
        var puntos = Escena.Puntuacion();

        for (int i = 0; i < 60 * 60 && jugador.faseCaidaLibre; i++) Engine.Step(1 / 60f);
        Console.WriteLine("En el suelo en " + jugador.transform.position);
        jugador.joystick.GetComponent<Joystick>().OnDrag(new PointerEventData { position = new Vector2(100, 0) });
        for (int i = 0; i < 60 * 30 && jugador.gameObject.activeSelf; i++) Engine.Step(1 / 60f);
        Engine.Step(1 / 60f);

        Console.WriteLine("Victoria en " + jugador.transform.position);
        Console.WriteLine("Puntos: " + puntos.text);
        Console.WriteLine("Vidas: " + vidas.text);
        Console.WriteLine("save.dat: " + File.ReadAllText(Path.Combine(Application.persistentDataPath, "save.dat")));
    }
}
