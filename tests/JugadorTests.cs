/*
 * Tests the player scripts: melee attack, shooting, bullets, form changes and the gizmo for the
 * hit radius. Input arrives through PlayerInput actions bound to the script handlers and fired
 * with Host.Press on key paths. Results are read from the scene, the animators and the printed
 * text.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.InputSystem;
using Xunit;

public class JugadorTests : Escena
{
    /// <summary>
    /// Key paths pressed through Host.Press. Each must match the binding of the action it drives.
    /// </summary>
    private const string Atacar = "<Keyboard>/j", Disparar = "<Keyboard>/k", CambiarForma = "<Keyboard>/e";

    [Fact]
    public void CuerpoACuerpo_golpea_a_los_Enemigo_en_rango_una_vez_cada_medio_segundo()
    {
        var jugador = Crear("Jugador", "Player");
        jugador.AddComponent<Animator>();
        var ataque = jugador.AddComponent<AtaqueCuerpoACuerpo>();
        var efecto = Crear("Efecto");
        efecto.AddComponent<Animator>();
        Host.Set(ataque, "efectoGolpe", efecto);
        // Only cerca is in reach and tagged Enemigo. lejos is 3 units away and sinTag lacks the
        // tag, so both must survive.
        var cerca = NuevoEnemigo(1.2f, 1, 8f);
        var lejos = NuevoEnemigo(3f, 1, 4f);
        var sinTag = NuevoEnemigo(-1f, 1, 4f, tag: "Untagged");
        var input = new PlayerInput();
        input.Default.Atacar.performed += ataque.OnAtacar;
        input.Default.Atacar.Enable();
        Host.Frame();
        Assert.False(efecto.activeSelf);

        Host.Press(Atacar);
        Assert.True(efecto.activeSelf);
        Assert.True(jugador.GetComponent<Animator>().TriggerSet("Atacar"));
        // The second press, at 0.25 s, falls inside the half-second wait and must not hit, so
        // cerca with 8 health is still alive.
        Host.Play(0.25f);
        Host.Press(Atacar);
        Host.Frame();
        Assert.True(cerca != null);

        // By 0.55 s the hit effect has ended and a new press may land; this second hit kills
        // cerca.
        Host.Play(0.3f);
        Assert.False(efecto.activeSelf);
        Host.Press(Atacar);
        Host.Frame();
        Assert.True(cerca == null);
        Assert.True(lejos != null && sinTag != null);
    }

    [Fact]
    public void Disparo_crea_una_Bala_con_la_forma_actual_salvo_en_cooldown_o_pausa()
    {
        var jugador = Crear("Jugador", "Player");
        var cambio = jugador.AddComponent<CambioDeForma>();
        var disparo = jugador.AddComponent<DisparoJugador>();
        var canon = Crear("Cañon", x: 1f, y: 2f);
        // The cannon at (1, 2), turned 90 degrees, sets both where the bullet appears and that its
        // right vector points up.
        canon.transform.rotation = Quaternion.Euler(0f, 0f, 90f);
        var bala = Host.Prefab("Bala");
        bala.AddComponent<Bala>();
        Host.Set(disparo, "controladorDisparo", canon.transform);
        Host.Set(disparo, "bala", bala);
        var input = new PlayerInput();
        input.Default.disparar.performed += disparo.Ondisparar;
        input.Default.disparar.Enable();
        Host.Frame();
        // The bullet takes its attacker index from the current form, here 2.
        cambio.formaActual = 2;

        Host.Press(Disparar);
        var disparada = Object.FindObjectOfType<Bala>();
        Assert.Equal("Bala(Clone)", disparada.name);
        Assert.Equal(2, disparada.indiceAtacante);
        Cerca(1f, 2f, disparada.transform.position);
        Cerca(0f, 1f, disparada.transform.rotation * Vector2.right);
        // A press right after shooting is inside the cooldown and adds no bullet.
        Host.Press(Disparar);
        Assert.Equal(1, Contar("Bala(Clone)"));

        // After the cooldown, a press still fails while timeScale is 0 or the script is disabled.
        // Once both are undone, the next press fires.
        Host.Play(0.6f);
        Time.timeScale = 0f;
        Host.Press(Disparar);
        Assert.Equal(1, Contar("Bala(Clone)"));
        Time.timeScale = 1f;
        disparo.enabled = false;
        Host.Press(Disparar);
        Assert.Equal(1, Contar("Bala(Clone)"));
        Host.Play(0.6f);
        disparo.enabled = true;
        Host.Press(Disparar);
        Assert.Equal(2, Contar("Bala(Clone)"));
    }

    [Fact]
    public void Bala_vuela_a_su_derecha_y_solo_un_Enemigo_la_detiene()
    {
        var bala = Crear("Bala");
        // Turned 90 degrees, the bullet flies up and reaches y 1 after 0.1 s, which fits 10 units
        // per second.
        bala.transform.rotation = Quaternion.Euler(0f, 0f, 90f);
        Colisionador(bala, trigger: true, radio: 0.1f);
        bala.AddComponent<Bala>().indiceAtacante = 0;
        Colisionador(Crear("Muro", y: 1f), radio: 0.1f);
        var enemigo = NuevoEnemigo(0f, 3, 4f);
        enemigo.transform.position = new Vector3(0f, 3f, 0f);

        Host.Play(0.1f);
        Cerca(0f, 1f, bala.transform.position);
        // The wall at y 1 is not an Enemigo, so the bullet passes through it. It meets the enemy
        // at y 3 near 0.3 s, and both are gone.
        Host.Play(0.1f);
        Assert.True(bala != null);

        Host.Play(0.1f);
        Assert.True(bala == null);
        Assert.True(enemigo == null);
    }

    [Fact]
    public void CambioDeForma_toma_la_forma_ofrecida_y_sin_oferta_vuelve_a_la_base()
    {
        // All four form prefabs share one array, so each form can create any other. Each is tagged
        // Player and has a body.
        var formas = Enumerable.Range(0, 4).Select(i => Host.Prefab("Forma" + i)).ToArray();
        foreach (var forma in formas)
        {
            forma.tag = "Player";
            forma.AddComponent<Rigidbody2D>();
            Host.Set(forma.AddComponent<CambioDeForma>(), "formasJugador", formas);
        }
        var base0 = Object.Instantiate(formas[0], Vector3.zero, Quaternion.identity);
        // Killing the form-2 enemy at x -3 and then the form-1 enemy at x 3 makes two offers. The
        // press is expected to take form 1, the later one.
        NuevoEnemigo(-3f, 2, 4f).TomarDaño(4f, 0);
        NuevoEnemigo(3f, 1, 4f).TomarDaño(4f, 0);

        Host.Press(CambiarForma);
        var forma1 = CambioDeForma.instancia;
        Assert.Equal("Forma1(Clone)", forma1.name);
        Assert.Equal(1, forma1.formaActual);
        // After one second the old body is gone, and the new one stands at (3, 0) with gravity
        // scale 1.
        Host.Play(1f);
        Assert.True(base0 == null);
        Cerca(3f, 0f, forma1.transform.position);
        Assert.Equal(1f, forma1.GetComponent<Rigidbody2D>().gravityScale);

        NuevoEnemigo(-3f, 2, 4f).TomarDaño(4f, 0);
        // After 3.1 s the form-2 offer is expected to have lapsed. The press therefore returns to
        // form 0, and the new body appears at the current spot.
        Host.Play(3.1f);
        Host.Press(CambiarForma);
        Assert.Equal("Forma0(Clone)", CambioDeForma.instancia.name);
        Assert.Equal(0, CambioDeForma.instancia.formaActual);
        var base1 = CambioDeForma.instancia;
        Host.Play(1f);
        Cerca(3f, 0f, base1.transform.position);

        // With no offer and the player already in the base form, a press changes nothing and the
        // same instance stays.
        Host.Press(CambiarForma);
        Assert.Same(base1, CambioDeForma.instancia);
    }

    [Fact]
    public void Seleccionar_al_jugador_dibuja_su_radio_de_golpe_en_rojo()
    {
        var jugador = Crear("Jugador", "Player", 1f, 2f);
        Host.Set(jugador.AddComponent<AtaqueCuerpoACuerpo>(), "rango", 3f);

        // The gizmo method is called directly. It is expected to print a red wire sphere at the
        // player's position with rango as the radius.
        jugador.SendMessage("OnDrawGizmosSelected");

        Assert.Contains($"esfera de alambre {Color.red} en {new Vector3(1f, 2f, 0f)}, radio 3", Salida);
    }
}
