using UnityEngine;

/// <summary>
/// Number that CambiarEscenaPorID checks. It must be on the same object as the Player collider.
/// </summary>
public class PlayerID : MonoBehaviour
{
    public int idPlayer;
}
