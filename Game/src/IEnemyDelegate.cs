/*
 * Callbacks for an enemy's death, carrying its position and price, or for EnemyGone, carrying
 * damage.
 */
using UnityEngine;

public interface IEnemyDelegate {
    void EnemyDead(Vector3 position, int price);
    void EnemyGone(int damage);
}
