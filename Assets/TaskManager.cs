using UnityEngine;

/// <summary>
/// Holds the level's task: defeating one enemy. Enemigo.Morir completes it when that enemy dies.
/// </summary>
public class TaskManager : MonoBehaviour
{
    public static TaskManager instancia;

    [Header("Enemigo de la tarea")]
    [SerializeField] private Enemigo enemigoTarea;

    private bool tareaCompletada = false;

    private void Awake()
    {
        instancia = this;
    }

    /// <summary>
    /// True for the task's enemy while the task is still open.
    /// </summary>
    public bool EsEnemigoDeLaTarea(Enemigo enemigo)
    {
        return !tareaCompletada && enemigo == enemigoTarea;
    }

    public void CompletarTarea()
    {
        tareaCompletada = true;
        Debug.Log("✔ Tarea completada");
    }
}
