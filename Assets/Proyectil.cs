using UnityEngine;

/// <summary>
/// Aimed once at the player's (MovimientoJugador10) position at spawn and never steered afterward.
/// It needs a MovimientoJugador10 in the scene and a Rigidbody2D on itself.
/// </summary>
public class Proyectil : MonoBehaviour
{
    [SerializeField] private float speed;
    private Transform jugador;
    private Rigidbody2D rb;

    private void Start()
    {
        jugador = FindObjectOfType<MovimientoJugador10>().transform;
        rb = GetComponent<Rigidbody2D>();
        LaunchProyectil();
    }

    private void LaunchProyectil()
    {
        Vector2 fireDir = (jugador.position - transform.position).normalized;
        rb.velocity = fireDir * speed;
    }
}
