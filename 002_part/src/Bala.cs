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
    [HideInInspector] public int indiceAtacante;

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
