/*
 * Loads the scene named nombreEscena after segundosEspera seconds when a Player-tagged collider
 * whose PlayerID is in idsPermitidos enters this trigger. A null or empty list admits any ID.
 * yaCambiando is set before the delayed load starts, so later entries during the wait start no
 * second load. Players without a PlayerID component are logged and ignored.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class CambiarEscenaPorID : MonoBehaviour
{
    [Header("Nombre de la escena a cargar")]
    public string nombreEscena;

    [Header("IDs de player permitidos")]
    public int[] idsPermitidos;

    [Header("Tiempo de espera antes de cambiar de escena (segundos)")]
    public float segundosEspera = 2f; // <- Puedes modificarlo en el Inspector

    private bool yaCambiando = false;

    void OnTriggerEnter2D(Collider2D other)
    {
        if (yaCambiando) return;

        if (!other.CompareTag("Player"))
            return;

        PlayerID id = other.GetComponent<PlayerID>();
        if (id == null)
        {
            Debug.LogWarning("El Player NO tiene PlayerID");
            return;
        }

        if (EsIDPermitido(id.idPlayer))
        {
            Debug.Log("Player permitido → cambiando escena en " + segundosEspera + " segundos");
            yaCambiando = true;
            StartCoroutine(EsperarYCambiar());
        }
        else
        {
            Debug.Log("ID no permitido, no se cambia de escena");
        }
    }

    private bool EsIDPermitido(int id)
    {
        // Si la lista está vacía → cualquier ID permitido
        if (idsPermitidos == null || idsPermitidos.Length == 0)
            return true;

        // Revisar si el ID está en la lista
        foreach (int permitido in idsPermitidos)
        {
            // Linear search. For example, with idsPermitidos {1, 3}, ID 3 returns true and ID 2
            // returns false.
            if (permitido == id)
                return true;
        }

        return false;
    }

    IEnumerator EsperarYCambiar()
    {
        yield return new WaitForSeconds(segundosEspera);
        SceneManager.LoadScene(nombreEscena);
    }
}
