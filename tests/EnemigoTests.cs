/*
 * Tests enemy combat and the enemy behaviour scripts on an empty scene. Each test places objects,
 * steps time through Host, then checks positions, enabled flags, animator values and printed text.
 * The damage rules go through Enemigo.TomarDaño, which takes an amount and the attacker's form
 * index. The remaining tests each build one script, set its private fields through Host.Set and
 * follow it for a few simulated seconds. A destroyed object is checked by comparing it with null.
 */
using UnityEngine;
using Xunit;

public class EnemigoTests : Escena
{
    [Fact]
    public void TomarDaño_base_y_misma_forma_restan_vida_otra_forma_no_y_al_morir_ofrece_su_forma_una_vez()
    {
        // A form-2 enemy starts with 10 health. A hit from attacker 0 leaves 6 and a hit from
        // attacker 2 leaves 2. Attacker 3 only prints that the enemy is not vulnerable, so 2
        // health remains for the next hits.
        var enemigo = NuevoEnemigo(0f, 2, 10f);

        enemigo.TomarDaño(4f, 0);
        enemigo.TomarDaño(4f, 2);
        enemigo.TomarDaño(4f, 3);
        Assert.Contains("recibió 4 de atacante 0. Vida: 6", Salida);
        Assert.Contains("recibió 4 de atacante 2. Vida: 2", Salida);
        Assert.Contains("NO es vulnerable a 3", Salida);

        // The first 2-point hit takes health from 2 to 0 and kills. The second lands on a dead
        // enemy and must print nothing, so no "Vida: -2" appears.
        enemigo.TomarDaño(2f, 0);
        enemigo.TomarDaño(2f, 0);
        Host.Frame();
        Assert.True(enemigo == null);
        // Splitting on the phrase gives two pieces only when it occurs exactly once. So the form-2
        // offer is made once, even though a hit came after death.
        Assert.Equal(2, Salida.Split("oportunidad de forma: 2").Length);
        Assert.DoesNotContain("Vida: -2", Salida);
    }

    [Fact]
    public void TomarDaño_la_forma_con_ventaja_mata_en_el_acto_y_la_contraria_no()
    {
        // With 100 health, a 1-point hit can only kill through the advantage rule, where 1 beats
        // 2, 2 beats 3 and 3 beats 1, each in a single hit.
        var dos = NuevoEnemigo(0f, 2, 100f);
        var tres = NuevoEnemigo(0f, 3, 100f);
        var uno = NuevoEnemigo(0f, 1, 100f);

        dos.TomarDaño(1f, 1);
        tres.TomarDaño(1f, 2);
        uno.TomarDaño(1f, 3);
        // Form 1 hit by attacker 2 is the reverse pairing and must survive, so the advantage runs
        // one way only.
        var resistente = NuevoEnemigo(0f, 1, 100f);
        resistente.TomarDaño(1f, 2);
        Host.Frame();

        Assert.True(dos == null && tres == null && uno == null);
        Assert.True(resistente != null);
    }

    [Fact]
    public void Matar_al_enemigo_de_la_tarea_la_completa_y_a_otro_no()
    {
        var deLaTarea = NuevoEnemigo(0f, 1, 4f);
        var otro = NuevoEnemigo(5f, 1, 4f);
        // The TaskManager's enemigoTarea field is set to the first enemy, and the frame lets it
        // start before any kill.
        Host.Set(Crear("Tareas").AddComponent<TaskManager>(), "enemigoTarea", deLaTarea);
        Host.Frame();

        // Both enemies have 4 health, so 4 damage kills either one. Only the kill of the assigned
        // enemy may print the completion message.
        otro.TomarDaño(4f, 0);
        Assert.DoesNotContain("Tarea completada", Salida);
        deLaTarea.TomarDaño(4f, 0);
        Assert.Contains("Tarea completada", Salida);
    }

    [Fact]
    public void Detector_cambia_patrulla_por_disparo_mientras_el_Player_esta_dentro()
    {
        var enemigo = Crear("Enemigo");
        var patrulla = enemigo.AddComponent<PatrolAItanque>();
        patrulla.animator = enemigo.AddComponent<Animator>();
        Host.Set(patrulla, "waypoints", new Transform[0]);
        var disparo = enemigo.AddComponent<ShootAI>();
        var zona = Crear("Zona");
        // The trigger zone has radius 3 at the origin. The intruder at x 1 lies inside it but is
        // untagged, so it must not switch the enemy out of patrol.
        Colisionador(zona, trigger: true, radio: 3f);
        var detector = zona.AddComponent<DetectorJugador>();
        detector.patrolAI = patrulla;
        detector.shootAI = disparo;
        detector.animator = zona.AddComponent<Animator>();
        var jugador = Crear("Jugador", "Player", 10f);
        Colisionador(jugador);
        Colisionador(Crear("Intruso", x: 1f));
        Host.Frame();
        Host.Frame();
        Assert.True(patrulla.enabled && !disparo.enabled);

        // At x 2 the player's 0.5 collider overlaps the 3-unit zone. Patrol turns off, shooting
        // turns on, and the animator values become caminar 0 and ataque 1.
        jugador.transform.position = new Vector3(2f, 0f, 0f);
        Host.Frame();
        Host.Frame();
        Assert.True(!patrulla.enabled && disparo.enabled);
        Assert.Equal(0f, detector.animator.GetFloat("caminar"));
        Assert.Equal(1f, detector.animator.GetFloat("ataque"));

        // At x 10 the player is more than 3.5 units from the zone centre. Leaving restores patrol
        // and swaps the two animator values back.
        jugador.transform.position = new Vector3(10f, 0f, 0f);
        Host.Frame();
        Host.Frame();
        Assert.True(patrulla.enabled && !disparo.enabled);
        Assert.Equal(1f, detector.animator.GetFloat("caminar"));
        Assert.Equal(0f, detector.animator.GetFloat("ataque"));
    }

    [Fact]
    public void ShootAI_dispara_al_activarse_y_cada_intervalo_hasta_desactivarse()
    {
        var tirador = Crear("Tirador").AddComponent<ShootAI>();
        Host.Set(tirador, "proyectilPrefab", Host.Prefab("Disparo"));
        Host.Set(tirador, "timeBetweetShots", 1f);

        // One shot is expected as soon as the script runs. With a 1-second interval, 2.1 more
        // seconds add two shots for 3 in all, and none follow once the script is disabled.
        Host.Frame();
        Assert.Equal(1, Contar("Disparo(Clone)"));
        Host.Play(2.1f);
        Assert.Equal(3, Contar("Disparo(Clone)"));
        tirador.enabled = false;
        Host.Play(2f);
        Assert.Equal(3, Contar("Disparo(Clone)"));
    }

    [Fact]
    public void Proyectil_vuela_hacia_donde_estaba_el_jugador_al_aparecer()
    {
        var jugador = Crear("Jugador", "Player", 3f, 4f);
        jugador.AddComponent<MovimientoJugador10>();
        var prefab = Host.Prefab("Proyectil");
        prefab.AddComponent<Rigidbody2D>();
        Host.Set(prefab.AddComponent<Proyectil>(), "speed", 5f);
        // The target is fixed when the projectile appears. The player at (3, 4) is 5 units from
        // the origin, so at speed 5 the projectile reaches (3, 4) after one second, even though
        // the player moves to x -10. This holds if a frame lasts 1/60 s, so that the frame plus
        // 59/60 s make one second.
        var proyectil = Object.Instantiate(prefab, Vector3.zero, Quaternion.identity);

        Host.Frame();
        jugador.transform.position = new Vector3(-10f, 0f, 0f);
        Host.Play(59f / 60f);

        Cerca(3f, 4f, proyectil.transform.position);
    }

    [Fact]
    public void TiempoVida_destruye_al_expirar_o_al_tocar_algo_que_no_es_Player()
    {
        var temporal = Crear("Temporal");
        temporal.AddComponent<TiempoVida>().tiempoVida = 1f;
        var solido = Crear("Solido", x: 5f);
        Colisionador(solido);
        solido.AddComponent<TiempoVida>();
        var trigger = Crear("Trigger", x: 10f);
        Colisionador(trigger, trigger: true);
        trigger.AddComponent<TiempoVida>();
        // The player at 5.5 touches the solid object at 5, since each radius is 0.5, and that must
        // not destroy it. The wall at 10.5 touches the trigger object, which must be destroyed
        // within 0.9 s.
        Colisionador(Crear("Jugador", "Player", 5.5f));
        Colisionador(Crear("Muro", x: 10.5f));

        // After 0.9 s the 1-second lifetime has not run out; after 1.1 s it has.
        Host.Play(0.9f);
        Assert.True(temporal != null && solido != null);
        Assert.True(trigger == null);
        Host.Play(0.2f);
        Assert.True(temporal == null);

        // A wall at 4.5 overlaps the solid object at 5. Touching something not tagged Player
        // destroys it in the next frame.
        Colisionador(Crear("Muro", x: 4.5f));
        Host.Frame();
        Assert.True(solido == null);
    }

    [Fact]
    public void FollowAI_se_acerca_hasta_minDistance_mirando_al_objetivo_y_ataca()
    {
        var objetivo = Crear("Objetivo", x: -5f);
        var seguidor = Crear("Seguidor").AddComponent<FollowAI>();
        Host.Set(seguidor, "player", objetivo.transform);
        Host.Set(seguidor, "speed", 2f);
        Host.Set(seguidor, "minDistance", 1f);

        // At speed 2, one second takes the follower from 0 to -2, still 3 units from the target at
        // -5, so it has not attacked yet. The x scale of -1 shows it faces left.
        Host.Play(1f);
        Cerca(-2f, 0f, seguidor.transform.position);
        Assert.Equal(-1f, seguidor.transform.localScale.x);
        Assert.DoesNotContain("Attack", Salida);

        // Two more seconds would carry it to -6, but it stops at -4, one minDistance from the
        // target, where the attack is printed.
        Host.Play(2f);
        Cerca(-4f, 0f, seguidor.transform.position);
        Assert.Contains("Attack", Salida);
    }

    [Fact]
    public void MoverLoop_recorre_sus_puntos_en_bucle_y_se_detiene_a_atacar_al_entrar_un_Player()
    {
        var barco = Crear("Barco");
        barco.AddComponent<SphereCollider>().isTrigger = true;
        var mover = barco.AddComponent<MoverLoopPuntoApunto>();
        mover.animator1 = barco.AddComponent<Animator>();
        mover.animator2 = Crear("Enemigo").AddComponent<Animator>();
        mover.colliderAtaque = Crear("Ataque");
        foreach (var x in new[] { 2f, 0f })
            mover.puntos.Add(new PuntoAnimado { punto = Crear("Punto", x: x).transform });

        // Each point counts as reached within 0.05 of it.
        Host.Play(1f);
        // The boat goes from 0 to point 2 in one second, back to 0 in the next, then halfway out
        // again, to 1, after 0.5 s. This fits a speed of 2 units per second.
        Cerca(2f, 0f, barco.transform.position, 0.15f);
        Host.Play(1f);
        Cerca(0f, 0f, barco.transform.position, 0.15f);
        Host.Play(0.5f);
        Cerca(1f, 0f, barco.transform.position, 0.15f);

        // The player at 1.5 overlaps the boat's trigger at 1. This turns the attack collider on,
        // sets the Atacar trigger on the second animator and holds the boat in place.
        Crear("Jugador", "Player", 1.5f).AddComponent<SphereCollider>();
        Host.Frame();
        Assert.True(mover.colliderAtaque.activeSelf);
        Assert.True(mover.animator2.TriggerSet("Atacar"));
        // The attack collider is still on at 0.9 s and off by 1.1 s. After that the boat resumes
        // toward point 2, past x 1.1.
        Host.Play(0.9f);
        Assert.True(mover.colliderAtaque.activeSelf);
        Host.Play(0.2f);
        Assert.False(mover.colliderAtaque.activeSelf);
        Assert.True(barco.transform.position.x > 1.1f);
    }

    [Fact]
    public void PatrolAItanque_espera_en_cada_punto_gira_hacia_el_siguiente_y_ataca_quieto_con_el_Player_dentro()
    {
        var tanque = Crear("Tanque");
        Colisionador(tanque, trigger: true);
        var patrulla = tanque.AddComponent<PatrolAItanque>();
        patrulla.animator = tanque.AddComponent<Animator>();
        patrulla.objetoAtaque = Crear("Cañon");
        Host.Set(patrulla, "waypoints", new[] { Crear("A", x: 2f).transform, Crear("B").transform });
        Host.Set(patrulla, "waitTime", 0.5f);

        // The tank needs about a second to reach A at x 2. After the 0.5-second wait it has turned
        // to face -x, toward B, and started back.
        Host.Play(1.1f);
        Cerca(2f, 0f, tanque.transform.position);
        Host.Play(0.5f);
        Cerca(-1f, 0f, tanque.transform.rotation * Vector2.right);
        Assert.True(tanque.transform.position.x < 2f);

        // A player placed at the tank's own position overlaps its trigger. From two frames later,
        // the tank must stay still for 0.5 s with its attack object active.
        var jugador = Crear("Jugador", "Player", tanque.transform.position.x);
        Colisionador(jugador);
        Host.Frame();
        Host.Frame();
        var quieto = tanque.transform.position;
        Host.Play(0.5f);
        Assert.Equal(quieto, tanque.transform.position);
        Assert.True(patrulla.objetoAtaque.activeSelf);

        // Moving the player to x 9 leaves the trigger. The attack object turns off and the tank
        // resumes toward B.
        jugador.transform.position = new Vector3(9f, 0f, 0f);
        Host.Play(0.5f);
        Assert.False(patrulla.objetoAtaque.activeSelf);
        Assert.True(tanque.transform.position.x < quieto.x);
    }

    [Fact]
    public void Rotador_gira_hacia_la_velocidad_del_jugador_y_conserva_el_rumbo_al_parar()
    {
        var jugador = Crear("Jugador", "Player");
        jugador.AddComponent<MovimientoJugador10>();
        var cuerpo = jugador.AddComponent<Rigidbody2D>();
        var rotador = Crear("Rotador").AddComponent<RotarObjetoPorMovimiento>();
        Host.Set(rotador, "jugador", jugador.GetComponent<MovimientoJugador10>());

        // Velocity (1, 1) with diagonals allowed points the rotator at 45 degrees, whose right
        // vector is about (0.707, 0.707).
        cuerpo.velocity = new Vector2(1f, 1f);
        Host.Frame();
        Cerca(0.707f, 0.707f, rotador.transform.rotation * Vector2.right);

        // Without diagonals, the heading snaps to the larger axis: (-1, 3) gives up and (-3, 1)
        // gives left.
        Host.Set(rotador, "usarDiagonales", false);
        cuerpo.velocity = new Vector2(-1f, 3f);
        Host.Frame();
        Cerca(0f, 1f, rotador.transform.rotation * Vector2.right);
        cuerpo.velocity = new Vector2(-3f, 1f);
        Host.Frame();
        Cerca(-1f, 0f, rotador.transform.rotation * Vector2.right);

        // Zero velocity keeps the last heading instead of resetting it.
        cuerpo.velocity = Vector2.zero;
        Host.Frame();
        Cerca(-1f, 0f, rotador.transform.rotation * Vector2.right);
    }
}
