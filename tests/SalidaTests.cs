/*
 * Tests two scene exits. Each is a trigger that loads a named scene once a Player has stayed
 * inside for segundosEspera, filtered either by allowed prefabs or by PlayerID values. The results
 * are read from SceneManager.Loaded and the printed warnings.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class SalidaTests : Escena
{
    /// <summary>
    /// Sets the private nombreEscena and a one-second segundosEspera by name on a trigger placed at
    /// x.
    /// </summary>
    private static T NuevaSalida<T>(string escena, float x) where T : MonoBehaviour, new()
    {
        var salida = Crear("Salida", x: x);
        Colisionador(salida, trigger: true);
        var cambio = salida.AddComponent<T>();
        Host.Set(cambio, "nombreEscena", escena);
        Host.Set(cambio, "segundosEspera", 1f);
        return cambio;
    }

    /// <summary>
    /// The template is tagged and given a collider before copying, so each instance has both.
    /// </summary>
    private static GameObject Jugador(string prefab, float x)
    {
        var molde = Host.Prefab(prefab);
        molde.tag = "Player";
        Colisionador(molde);
        return Object.Instantiate(molde, new Vector3(x, 0f, 0f), Quaternion.identity);
    }

    [Fact]
    public void CambiarEscena_carga_una_vez_tras_la_espera_solo_con_un_prefab_permitido()
    {
        var salida = NuevaSalida<CambiarEscena>("Nivel2", 0f);
        var gato = Jugador("Gato", 20f);
        // Only copies of the Gato prefab may pass. The Perro copy placed on the exit is refused
        // with a message.
        salida.prefabsPermitidos = new[] { Host.Prefab("Gato") };

        Jugador("Perro", 0f);
        Host.Play(2f);
        Assert.Empty(SceneManager.Loaded);
        Assert.Contains("Player no permitido", Salida);

        // Staying inside for 0.9 s is short of the one-second wait; by 1.1 s the wait is over.
        gato.transform.position = Vector3.zero;
        Host.Play(0.9f);
        Assert.Empty(SceneManager.Loaded);
        Host.Play(0.2f);
        // Leaving and coming back for 2 more seconds must not load again, so the list holds Nivel2
        // once.
        gato.transform.position = new Vector3(20f, 0f, 0f);
        Host.Frame();
        gato.transform.position = Vector3.zero;
        Host.Play(2f);
        Assert.Equal(new[] { "Nivel2" }, SceneManager.Loaded);
    }

    [Fact]
    public void CambiarEscena_sin_lista_acepta_cualquier_Player_y_sin_nombre_solo_avisa()
    {
        // With no allowed list, any Player is accepted; an empty scene name only brings the
        // warning.
        NuevaSalida<CambiarEscena>("", 0f);
        Jugador("Perro", 0f);

        Host.Play(1.1f);

        Assert.Contains("Warning: No se ha asignado ninguna escena.", Salida);
        Assert.Empty(SceneManager.Loaded);
    }

    [Fact]
    public void CambiarEscenaPorID_carga_con_un_id_permitido_y_avisa_sin_PlayerID()
    {
        NuevaSalida<CambiarEscenaPorID>("Nivel3", 0f).idsPermitidos = new[] { 2 };
        Jugador("SinID", 0f);
        // Tagged Enemigo, this object is ignored even with the allowed id 2. Only the Player
        // without a PlayerID causes the warning.
        var intruso = Crear("Intruso", "Enemigo");
        Colisionador(intruso);
        intruso.AddComponent<PlayerID>().idPlayer = 2;
        Host.Frame();
        Assert.Contains("Warning: El Player NO tiene PlayerID", Salida);

        var otro = Jugador("Uno", 0f);
        otro.AddComponent<PlayerID>().idPlayer = 1;
        var permitido = Jugador("Dos", 20f);
        permitido.AddComponent<PlayerID>().idPlayer = 2;
        // The id-1 player is refused with a message while the id-2 player waits at x 20.
        Host.Play(2f);
        Assert.Contains("ID no permitido", Salida);
        Assert.Empty(SceneManager.Loaded);

        // Once the id-2 player enters, the load comes between 0.9 and 1.1 s.
        permitido.transform.position = Vector3.zero;
        Host.Play(0.9f);
        Assert.Empty(SceneManager.Loaded);
        Host.Play(0.2f);
        Assert.Equal(new[] { "Nivel3" }, SceneManager.Loaded);
    }
}
