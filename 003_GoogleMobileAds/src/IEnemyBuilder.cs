using UnityEngine;

public interface IEnemyBuilder
{
    /// <summary>
    /// Health and price are ints, the same types as Wave.enemyHealth and Wave.enemyPrice.
    /// </summary>
    GameObject CreateEnemy(EnemyType type, int health, int price, IEnemyDelegate enemyDelegate);
}
