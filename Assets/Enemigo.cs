/*
 * Holds an enemy's health and form index and applies form-based damage rules. TomarDaño lets an
 * attacker of form 0, or of the same index, do normal damage, makes an attacker with the advantage
 * kill outright, and ignores any other attacker. On death, Morir marks the enemy defeated so later
 * hits do nothing. It also reports to TaskManager if this enemy belongs to the current task,
 * offers the player this enemy's form through CambioDeForma, and destroys the object.
 */
using UnityEngine;

public class Enemigo : MonoBehaviour
{
    [SerializeField] private float vida = 10f;
    [SerializeField] private int indiceFormaJugador;

    private bool estaDerrotado = false;

    public void TomarDaño(float daño, int indiceAtacante)
    {
        if (estaDerrotado) return;

        // For an enemy with indiceFormaJugador 2: attacker 0 or 2 subtracts daño, attacker 1 sets
        // vida to 0, and attacker 3 is ignored. A Bala's default of 255 only damages an enemy
        // whose index is 255.
        if (indiceAtacante == 0 || indiceAtacante == indiceFormaJugador)
        {
            vida -= daño;
            Debug.Log($"Enemigo {indiceFormaJugador} recibió {daño} de atacante {indiceAtacante}. Vida: {vida}");
        }
        else if (TieneVentaja(indiceAtacante, indiceFormaJugador))
        {
            vida = 0f;
            Debug.Log($"Enemigo {indiceFormaJugador} recibió daño de {indiceAtacante} y muere instantáneamente!");
        }
        else
        {
            Debug.Log($"Enemigo {indiceFormaJugador} NO es vulnerable a {indiceAtacante}. No recibe daño.");
            return;
        }

        if (vida <= 0f)
        {
            Morir();
        }
    }

    private bool TieneVentaja(int atacante, int enemigo)
    {
        // The advantages form a cycle: 1 beats 2, 2 beats 3 and 3 beats 1.
        if (atacante == 1 && enemigo == 2) return true;
        if (atacante == 2 && enemigo == 3) return true;
        if (atacante == 3 && enemigo == 1) return true;
        return false;
    }

    private void Morir()
    {
        estaDerrotado = true;
        Debug.Log("☠ Enemigo muerto → oportunidad de forma: " + indiceFormaJugador);

        // ----------- SISTEMA DE TAREAS -----------
        if (TaskManager.instancia != null && TaskManager.instancia.EsEnemigoDeLaTarea(this))
        {
            TaskManager.instancia.CompletarTarea();
        }

        if (CambioDeForma.instancia != null)
        {
            CambioDeForma.instancia.DarOportunidadCambio(indiceFormaJugador, transform.position);
        }

        Destroy(gameObject);
    }
}
