/*
 * Base class for every test. Each test instance empties the Host world and captures console output
 * when constructed, and Dispose puts the console back. The helpers build objects, colliders and
 * enemies and compare positions.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in is one static world, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts on an empty scene and reads what the scripts print.
/// </summary>
public abstract class Escena : IDisposable
{
    /// <summary>
    /// Collects everything the scripts write during this test; Salida returns it as one string.
    /// </summary>
    private readonly StringWriter salida = new StringWriter();
    /// <summary>
    /// Holds the console writer that was in place before the test, so Dispose can restore it.
    /// </summary>
    private readonly TextWriter consola = Console.Out;

    protected Escena()
    {
        Host.Clear();
        Console.SetOut(salida);
    }

    public void Dispose() => Console.SetOut(consola);

    protected string Salida => salida.ToString();

    protected static GameObject Crear(string nombre, string tag = "Untagged", float x = 0f, float y = 0f)
    {
        var g = new GameObject(nombre) { tag = tag };
        g.transform.position = new Vector3(x, y, 0f);
        return g;
    }

    /// <summary>
    /// The default radius is 0.5, so two default colliders have a combined reach of 1 unit, and the
    /// spacing in the tests builds on that.
    /// </summary>
    protected static CircleCollider2D Colisionador(GameObject g, bool trigger = false, float radio = 0.5f)
    {
        var c = g.AddComponent<CircleCollider2D>();
        c.isTrigger = trigger;
        c.radius = radio;
        return c;
    }

    /// <summary>
    /// Sets the private fields indiceFormaJugador and vida by name. The tag can be overridden to
    /// make an enemy that tag-based checks skip.
    /// </summary>
    protected static Enemigo NuevoEnemigo(float x, int forma, float vida, string tag = "Enemigo")
    {
        var g = Crear("Enemigo" + forma, tag, x);
        Colisionador(g);
        var e = g.AddComponent<Enemigo>();
        Host.Set(e, "indiceFormaJugador", forma);
        Host.Set(e, "vida", vida);
        return e;
    }

    /// <summary>
    /// Counts by exact name, so instantiated copies must be looked up with their "(Clone)" suffix.
    /// </summary>
    protected static int Contar(string nombre) => Host.Scene.Count(g => g.name == nombre);

    /// <summary>
    /// Compares only x and y, because z is dropped when v becomes a Vector2. The distance must be
    /// strictly below the margin.
    /// </summary>
    protected static void Cerca(float x, float y, Vector3 v, float margen = 0.05f) =>
        Assert.True(Vector2.Distance(v, new Vector2(x, y)) < margen, $"esperado ({x}, {y}), es {v}");
}
