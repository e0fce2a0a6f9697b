using UnityEngine;

/// <summary>
/// The manager that coins point at. Nothing calls a member of it yet.
/// </summary>
public class GameManager : MonoBehaviour
{
}
