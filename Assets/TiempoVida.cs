using UnityEngine;

/// <summary>
/// Removed after tiempoVida seconds or on first contact with anything not tagged Player, whichever
/// comes first.
/// </summary>
public class TiempoVida : MonoBehaviour
{
    /// <summary>
    /// Lifetime value in the units the owning script counts; zero or negative needs checking by
    /// that script.
    /// </summary>
    public float tiempoVida = 3f;

    void Start()
    {
        // Se destruye después de X segundos
        Destroy(gameObject, tiempoVida);
    }

    // ⚡ Colisión normal (objetos sólidos)
    void OnCollisionEnter2D(Collision2D collision)
    {
        // Passing through the Player keeps the object alive.
        if (collision.gameObject.CompareTag("Player"))
            return; // no se destruye si choca con el Player

        Destroy(gameObject); // destruye si choca con cualquier otra cosa
    }

    // Si tus objetos son triggers usa esta versión
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
            return;

        Destroy(gameObject);
    }
}
