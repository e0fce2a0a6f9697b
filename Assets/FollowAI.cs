/*
 * Moves this object straight toward the player Transform at speed until within minDistance, then
 * calls attack, which only logs. It also mirrors localScale.x whenever the player crosses to the
 * other side, tracking facing in isFacingRight, which starts on the assumption that the sprite
 * faces right.
 */
using UnityEngine;

public class FollowAI : MonoBehaviour
{
    [SerializeField] private float speed;
    [SerializeField] private float minDistance;
    [SerializeField] private Transform player;

    private bool isFacingRight = true;

    private void Update()
    {
        if (Vector2.Distance(transform.position, player.position) > minDistance)
        {
            transform.position = Vector2.MoveTowards(transform.position, player.position, speed * Time.deltaTime);
        }
        else
        {
            attack();
        }

        bool isPlayerRight = transform.position.x < player.position.x;

        Flip(isPlayerRight);
    }

    private void Flip(bool isPlayerRight)
    {
        // The flip happens only when facing and player side disagree, so the scale sign isn't
        // toggled every frame.
        if ((isFacingRight && !isPlayerRight) || (!isFacingRight && isPlayerRight))
        {
            isFacingRight = !isFacingRight;
            Vector3 currentScale = transform.localScale;
            currentScale.x *= -1;
            transform.localScale = currentScale;
        }
    }

    private void attack()
    {
        Debug.Log("Attack");
    }
}
