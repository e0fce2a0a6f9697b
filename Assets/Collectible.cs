/*
 * Unity component whose only state is a public ObjectCollector reference that other code can read
 * or set.
 */
using UnityEngine;

public class Collectible : MonoBehaviour
{
    public ObjectCollector collector;
}
