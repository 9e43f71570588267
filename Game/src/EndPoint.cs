/*
 * Tells any EnemyRoad whose 2D collider enters this trigger that it reached the map end.
 */
using UnityEngine;

public class EndPoint : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D other)
    {
        EnemyRoad enemy = other.gameObject.GetComponent<EnemyRoad>();
        if (enemy != null)
            enemy.EnemyReachMapEnd();
    }
}
