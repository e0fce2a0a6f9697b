using UnityEngine;

/// <summary>
/// Moves along its local right axis, so the spawn rotation sets its direction. Hitting anything not
/// tagged Enemigo leaves it alive.
/// </summary>
public class Bala : MonoBehaviour
{
    [SerializeField] private float velocidad = 10f;
    [SerializeField] private float daño = 4f;

    // ✅ Índice de forma del jugador
    /// <summary>
    /// Defaults to 255 so a bullet fired by no player carries a sentinel index that matches no
    /// player slot.
    /// </summary>
    [HideInInspector] public int indiceAtacante = 255;

    void Update()
    {
        // Movimiento hacia la derecha (dirección que mire el prefab)
        transform.Translate(Vector2.right * velocidad * Time.deltaTime);
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        // Removed on any Enemigo contact, including enemies its form can't damage.
        if (other.CompareTag("Enemigo"))
        {
            Enemigo enemy = other.GetComponent<Enemigo>();
            if (enemy != null)
            {
                enemy.TomarDaño(daño, indiceAtacante); // ✅ Pasa atacante
            }
            Destroy(gameObject);
        }
    }
}
