/*
 * Spawns proyectilPrefab at this object's position, with no rotation, every timeBetweetShots
 * seconds while the component is enabled.
 */
using System.Collections;
using UnityEngine;

public class ShootAI : MonoBehaviour
{
    [SerializeField] private GameObject proyectilPrefab; 
    [SerializeField] private float timeBetweetShots = 1f;
    private Coroutine shootingCoroutine;

    private void OnEnable()
    {
        // The first shot fires as soon as the component is enabled. OnDisable stops the loop, so
        // each re-enable starts a new loop with an immediate shot.
        shootingCoroutine = StartCoroutine(Shoot());
    }

    private void OnDisable()
    {
        if(shootingCoroutine != null) 
        {
            StopCoroutine(shootingCoroutine);
            shootingCoroutine = null;
        }
    }

    private IEnumerator Shoot()
    {
        while(true)
        {
            if(proyectilPrefab != null)
            {
                Instantiate(proyectilPrefab, transform.position, Quaternion.identity);
            }

            yield return new WaitForSeconds(timeBetweetShots);
        }  
    }
}
