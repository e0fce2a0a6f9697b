using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

/// <summary>
/// Like CambiarEscenaPorID, but it matches the entering object's name against prefab names instead
/// of an ID.
/// </summary>
public class CambiarEscena : MonoBehaviour
{
    [Header("Nombre de la escena a cargar")]
    public string nombreEscena;

    [Header("Prefabs de player permitidos")]
    public GameObject[] prefabsPermitidos;

    [Header("Tiempo de espera antes de cambiar de escena (segundos)")]
    public float segundosEspera = 2f;

    private bool yaCambiando = false;

    /// <summary>
    /// Can also be called directly. An empty scene name only logs a warning, and no scene is
    /// loaded.
    /// </summary>
    public void CargarEscena()
    {
        if (string.IsNullOrEmpty(nombreEscena))
        {
            Debug.LogWarning("No se ha asignado ninguna escena.");
            return;
        }

        SceneManager.LoadScene(nombreEscena);
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (yaCambiando) return;

        // Solo activar si el objeto tiene el tag "Player"
        if (!other.CompareTag("Player"))
            return;

        // Verificar si el prefab que entró está en la lista de prefabs permitidos
        if (EsPrefabPermitido(other.gameObject))
        {
            Debug.Log("Prefab permitido detectado → cambiando escena en " + segundosEspera + " segundos");
            // Set even if the name later turns out empty, so this trigger never fires twice.
            yaCambiando = true;
            StartCoroutine(EsperarYCambiar());
        }
        else
        {
            Debug.Log("Player no permitido, no se cambia de escena");
        }
    }

    /// <summary>
    /// A null or empty list accepts any Player. Null entries are skipped.
    /// </summary>
    private bool EsPrefabPermitido(GameObject obj)
    {
        if (prefabsPermitidos == null || prefabsPermitidos.Length == 0)
            return true; // Si no hay lista, acepta cualquier Player

        // Matches only Unity's clone naming, e.g. prefab "Gato" spawned as "Gato(Clone)". An
        // instance renamed or placed directly in the scene won't match.
        foreach (GameObject prefab in prefabsPermitidos)
        {
            if (prefab == null) continue;

            // Comparar que el nombre del objeto coincida con el prefab
            if (obj.name == prefab.name + "(Clone)")
                return true;
        }

        return false;
    }

    IEnumerator EsperarYCambiar()
    {
        yield return new WaitForSeconds(segundosEspera);
        CargarEscena();
    }
}
