using UnityEngine;

/// <summary>
/// Rotates this object on Z to face the player's Rigidbody2D velocity. When the player stops, it
/// keeps the last heading.
/// </summary>
public class RotarObjetoPorMovimiento : MonoBehaviour
{
    [Header("Referencia al jugador")]
    [SerializeField] private MovimientoJugador10 jugador;

    [Header("Opciones")]
    [SerializeField] private bool usarDiagonales = true;

    private Vector2 ultimaDireccion = Vector2.right; // por defecto mira a la derecha

    void Update()
    {
        if (jugador == null) return;

        Vector2 direccion = ObtenerDireccionJugador();

        if (direccion != Vector2.zero)
        {
            ultimaDireccion = direccion;
            RotarObjeto(direccion);
        }
    }

    private Vector2 ObtenerDireccionJugador()
    {
        // A zero velocity normalizes to zero, which Update treats as not moving.
        return jugador.GetComponent<Rigidbody2D>().velocity.normalized;
    }

    private void RotarObjeto(Vector2 direccion)
    {
        // Si no queremos diagonales, simplificamos a solo eje X o Y
        if (!usarDiagonales)
        {
            // Exact diagonals go to the Y axis. For example, (0.6, 0.8) becomes (0, 1), which is
            // 90°.
            if (Mathf.Abs(direccion.x) > Mathf.Abs(direccion.y))
                direccion = new Vector2(Mathf.Sign(direccion.x), 0);
            else
                direccion = new Vector2(0, Mathf.Sign(direccion.y));
        }

        // Calcular ángulo en grados
        float angulo = Mathf.Atan2(direccion.y, direccion.x) * Mathf.Rad2Deg;

        // Aplicar rotación al Z del objeto
        transform.rotation = Quaternion.Euler(0f, 0f, angulo);
    }
}
