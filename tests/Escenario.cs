// Shared by the tests: each starts from an empty scene and the scripts' static state as at launch.
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Escenario
{
    protected Escenario()
    {
        Engine.Reset();
        foreach (var t in typeof(ControlVida).Assembly.GetTypes())
        {
            if (!t.IsSubclassOf(typeof(MonoBehaviour))) continue;
            foreach (var f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                if (!f.IsLiteral) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
            t.TypeInitializer?.Invoke(null, null);
        }
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "tests-" + Guid.NewGuid().ToString("N"));
    }

    protected static void Jugar(float segundos)
    {
        for (int i = 0; i < Math.Round(segundos * 50); i++) Engine.Step(0.02f);
    }
}
