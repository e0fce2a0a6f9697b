using UnityEngine;

public class PlayerID : MonoBehaviour
{
    /// <summary>
    /// Player index used to tell local players apart; keep it unique per player.
    /// </summary>
    public int idPlayer;
}
