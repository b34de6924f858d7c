// Shared by the tests: each starts from an empty scene and the scripts' static state as at launch.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Escenario
{
    // The scripts' static fields as the game launches them, taken before any test runs.
    static readonly List<(FieldInfo, object)> inicial = typeof(ControlVida).Assembly.GetTypes()
        .Where(t => t.IsSubclassOf(typeof(MonoBehaviour)))
        .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
        .Where(f => !f.IsLiteral).Select(f => (f, f.GetValue(null))).ToList();

    protected Escenario()
    {
        Engine.Reset();
        foreach (var (campo, valor) in inicial) campo.SetValue(null, valor);
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "tests-" + Guid.NewGuid().ToString("N"));
    }

    /// <summary>The player standing on a long ground, past its free fall.</summary>
    protected static ControladorPersonaje EnSuelo()
    {
        var jugador = Escena.Personaje(0, 0.5f);
        Escena.Suelo(0, -0.5f, 400);
        Jugar(0.1f);
        return jugador;
    }

    protected static bool Checkpoint =>
        (bool)typeof(ControladorPersonaje).GetField("loadCheckpoint", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);

    protected static int Contar(string nombre) => Engine.objects.Count(o => o.name == nombre);

    protected static void Jugar(float segundos)
    {
        for (int i = 0; i < Math.Round(segundos * 50); i++) Engine.Step(0.02f);
    }
}
