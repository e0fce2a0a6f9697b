using UnityEngine;

/// <summary>
/// The collector that collectibles report to. Nothing calls a member of it yet.
/// </summary>
public class ObjectCollector : MonoBehaviour
{
}
