/*
 * Checks that GlobalStatus reads the save file under persistentDataPath, removes padlock objects
 * and enables buttons only for what it marks unlocked, and writes its whole state back when
 * something changes.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class GlobalStatusTests : Escenario
{
    static readonly string[] candados = { "CandadoSeleccionarNv", "CandadoModoMaestro", "CandadoTienda", "CandadoRanking" };
    static readonly string[] botones = { "SelectStage", "MM", "Shop", "Tops" };
    static string Guardado => Path.Combine(Application.persistentDataPath, "save.dat");

    /// <summary>
    /// A null save writes no file. Each button starts with a disabled BoxCollider, so an enabled
    /// one can only come from GlobalStatus.
    /// </summary>
    static void Menu(string guardado)
    {
        if (guardado != null) File.WriteAllText(Guardado, guardado);
        foreach (var nombre in candados) Escena.Objeto(nombre);
        foreach (var nombre in botones) Escena.Objeto(nombre).AddComponent<BoxCollider>().enabled = false;
        Escena.Objeto("GlobalStatus").AddComponent<GlobalStatus>();
        Jugar(0.1f);
    }

    [Fact]
    public void CargaElGuardadoYAbreSoloLoDesbloqueado()
    {
        Menu("{\"candadoSelNv\":false,\"oro\":7}");
        Assert.False(GlobalStatus.GetCandado1());
        Assert.True(GlobalStatus.GetCandado2());
        Assert.Equal(7, GlobalStatus.GetOro());
        Assert.Null(GameObject.Find("CandadoSeleccionarNv"));
        Assert.True(GameObject.Find("SelectStage").GetComponent<BoxCollider>().enabled);
        Assert.NotNull(GameObject.Find("CandadoModoMaestro"));
        Assert.False(GameObject.Find("MM").GetComponent<BoxCollider>().enabled);

        GlobalStatus.DesbloquearCandado2();
        GlobalStatus.AddOro(3);
        // All four padlocks and the gold are written, not only the two keys that were loaded, with
        // both changes applied: candadoMM is false and oro is 7 + 3 = 10.
        Assert.Equal("{\"candadoSelNv\":false,\"candadoMM\":false,\"candadoTienda\":true,\"candadoRanking\":true,\"oro\":10}", File.ReadAllText(Guardado));
    }

    /// <summary>
    /// Both a non-JSON save and a missing file leave everything locked and the gold at 0.
    /// </summary>
    [Theory]
    [InlineData("esto no es JSON")]
    [InlineData(null)]
    public void SinGuardadoValidoTodoSigueBloqueado(string guardado)
    {
        Menu(guardado);
        Assert.True(GlobalStatus.GetCandado1() && GlobalStatus.GetCandado2() && GlobalStatus.GetCandado3() && GlobalStatus.GetCandado5());
        Assert.Equal(0, GlobalStatus.GetOro());
        foreach (var nombre in candados) Assert.NotNull(GameObject.Find(nombre));
    }
}
