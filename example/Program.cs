// Does the engine's part for one scene: builds it in code, as a scene file would hold it, then
// plays it with the player's keys at set times.
using System;
using System.Linq;
using UnityEngine;

GameObject Crear(string nombre, string tag, float x, float y, float radio = 0f, bool trigger = false, GameObject g = null)
{
    g ??= new GameObject(nombre);
    g.tag = tag;
    g.transform.position = new Vector3(x, y, 0f);
    if (radio > 0f)
    {
        var colisionador = g.AddComponent<CircleCollider2D>();
        colisionador.radius = radio;
        colisionador.isTrigger = trigger;
    }
    return g;
}

Animator Patrulla(GameObject g, params Transform[] puntos)
{
    var patrulla = g.AddComponent<PatrolAItanque>();
    patrulla.animator = g.AddComponent<Animator>();
    Host.Set(patrulla, "waypoints", puntos);
    return patrulla.animator;
}

// Jugador: las cuatro formas (base, 1, 2, 3) y la base colocada en la escena
var bala = Host.Prefab("Bala");
bala.AddComponent<CircleCollider2D>().isTrigger = true;
bala.AddComponent<Bala>();
var formas = new[] { "Jugador", "Jugador1", "Jugador2", "Jugador3" }.Select(n => Host.Prefab(n)).ToArray();
var jugador = new GameObject("Jugador");
foreach (var forma in formas.Append(jugador))
{
    Crear(forma.name, "Player", 0f, -2f, 0.5f, g: forma);
    forma.AddComponent<PlayerID>().idPlayer = 1;
    forma.AddComponent<MovimientoJugador10>();
    forma.AddComponent<Animator>();
    forma.AddComponent<Rigidbody2D>();
    forma.AddComponent<AtaqueCuerpoACuerpo>();
    var disparo = forma.AddComponent<DisparoJugador>();
    Host.Set(disparo, "controladorDisparo", forma.transform);
    Host.Set(disparo, "bala", bala);
    Host.Set(forma.AddComponent<CambioDeForma>(), "formasJugador", formas);
}

// Enemigos de las formas 1, 2 y 3; la tarea es derrotar al de la forma 1
Enemigo[] enemigos = new[] { (1, 1.2f, 0f), (2, 6f, 0f), (3, -6f, 0f) }.Select(e =>
{
    var enemigo = Crear("Enemigo" + e.Item1, "Enemigo", e.Item2, e.Item3, 0.5f).AddComponent<Enemigo>();
    Host.Set(enemigo, "indiceFormaJugador", e.Item1);
    return enemigo;
}).ToArray();
Host.Set(new GameObject("Tareas").AddComponent<TaskManager>(), "enemigoTarea", enemigos[0]);

// Tirador: patrulla y disparo, con su detector; el proyectil vive 2 segundos
var proyectil = Host.Prefab("Proyectil");
proyectil.AddComponent<Rigidbody2D>();
Host.Set(proyectil.AddComponent<Proyectil>(), "speed", 3f);
proyectil.AddComponent<TiempoVida>().tiempoVida = 2f;
var tirador = Crear("Tirador", "Enemigo", 1.2f, 5f);
var animTirador = Patrulla(tirador);
var disparoTirador = tirador.AddComponent<ShootAI>();
Host.Set(disparoTirador, "proyectilPrefab", proyectil);
disparoTirador.enabled = false;
var detector = Crear("Detector", "Untagged", 1.2f, 5f, 2f, trigger: true).AddComponent<DetectorJugador>();
detector.patrolAI = tirador.GetComponent<PatrolAItanque>();
detector.shootAI = disparoTirador;
detector.animator = animTirador;

// Tanque, perseguidor, barco en bucle y rotador que sigue al jugador
var tanque = Crear("Tanque", "Enemigo", 10f, -5f, 1f, trigger: true);
Patrulla(tanque, Crear("A", "Untagged", 10f, -5f).transform, Crear("B", "Untagged", 14f, -5f).transform);
tanque.GetComponent<PatrolAItanque>().objetoAtaque = new GameObject("CañonTanque");
var perseguidor = Crear("Perseguidor", "Enemigo", -20f, -5f).AddComponent<FollowAI>();
Host.Set(perseguidor, "player", tanque.transform);
Host.Set(perseguidor, "speed", 0.5f);
Host.Set(perseguidor, "minDistance", 1f);
var barco = Crear("Barco", "Enemigo", -10f, 5f).AddComponent<MoverLoopPuntoApunto>();
barco.animator1 = barco.gameObject.AddComponent<Animator>();
barco.animator2 = new GameObject("EnemigoBarco").AddComponent<Animator>();
foreach (var x in new[] { -8f, -12f })
    barco.puntos.Add(new PuntoAnimado { punto = Crear("Punto", "Untagged", x, 5f).transform });
var rotador = Crear("Rotador", "Untagged", 0f, -4f).AddComponent<RotarObjetoPorMovimiento>();
Host.Set(rotador, "jugador", jugador.GetComponent<MovimientoJugador10>());

// Salidas: por ID (solo el 2) y por prefab (la forma base)
Crear("SalidaID", "Untagged", 1.2f, 12f, 0.5f, trigger: true).AddComponent<CambiarEscenaPorID>().idsPermitidos = new[] { 2 };
var salida = Crear("Salida", "Untagged", 1.2f, 15f, 0.5f, trigger: true).AddComponent<CambiarEscena>();
salida.nombreEscena = "Nivel2";
salida.prefabsPermitidos = new[] { formas[0] };

// Las acciones Atacar y disparar llegan al jugador actual, como hace el componente PlayerInput
InputManager.Input = new PlayerInput();
InputManager.Input.Default.Atacar.performed += ctx => CambioDeForma.instancia.GetComponent<AtaqueCuerpoACuerpo>().OnAtacar(ctx);
InputManager.Input.Default.disparar.performed += ctx => CambioDeForma.instancia.GetComponent<DisparoJugador>().Ondisparar(ctx);
InputManager.Input.Default.Atacar.Enable();
InputManager.Input.Default.disparar.Enable();

void Pulsar(string tecla, string accion, float luego)
{
    Console.WriteLine($"> {tecla} ({accion})");
    Host.Press("<Keyboard>/" + tecla);
    Host.Play(luego);
}

void Caminar(float vx, float vy, float segundos)
{
    var cuerpo = CambioDeForma.instancia.GetComponent<Rigidbody2D>();
    Console.WriteLine($"> camina {new Vector2(vx, vy)} durante {segundos} s");
    cuerpo.velocity = new Vector2(vx, vy);
    Host.Play(segundos);
    cuerpo.velocity = Vector2.zero;
}

void Actual() => Console.WriteLine($"> jugador: {CambioDeForma.instancia.name} en {CambioDeForma.instancia.transform.position}");

Host.Frame();
jugador.SendMessage("OnDrawGizmosSelected");
Caminar(0f, 4f, 0.5f);
Console.WriteLine($"> el rotador mira hacia {rotador.transform.rotation * Vector2.right}");
for (int i = 0; i < 3; i++)
    Pulsar("j", "Atacar", 0.6f);
Pulsar("e", "CambiarForma", 0.5f);
Actual();
Pulsar("k", "disparar", 3.5f);
Pulsar("e", "CambiarForma", 0.1f);
Actual();
Caminar(0f, 4f, 3.75f);
Host.Play(2.1f);
