/*
 * Builds enemy objects by EnemyType, passing in health, price and a delegate, and reports each
 * type's base stats.
 */
using UnityEngine;

public interface IEnemyBuilder
{
    GameObject CreateEnemy(EnemyType type, int health, int price, IEnemyDelegate enemyDelegate);

    float GetEnemyHealth(EnemyType type);
    float GetEnemySpeed(EnemyType type);
    bool GetEnemySlowResist(EnemyType type);
    int GetEnemyDamage(EnemyType type);
    int GetEnemyPrice(EnemyType type);
}
