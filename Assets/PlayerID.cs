/*
 * Carries a player's integer ID, which CambiarEscenaPorID compares against its allowed list.
 */
using UnityEngine;

public class PlayerID : MonoBehaviour
{
    public int idPlayer;
}
