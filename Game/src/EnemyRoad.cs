using UnityEngine;

/// <summary>
/// An enemy's part in walking the road: its type, and telling its controller when the exit is reached.
/// </summary>
public class EnemyRoad : MonoBehaviour
{
    public EnemyType enemyType;

    private Vector3[] _movePoints;

    public void Initialize(int health, int price, Vector3[] movePoints, IEnemyDelegate enemyDelegate)
    {
        _movePoints = movePoints;
        var controller = GetComponent<EnemyController>();
        controller.SetDelegate(enemyDelegate);
        controller.SetInitial(health, Constants.DEFAULT_ENEMY_SPEED * Constants.GetEnemySpeedMultipler(enemyType), false, Constants.GetEnemyDamage(enemyType), price);
    }

    public void EnemyReachMapEnd()
    {
        GetComponent<EnemyController>().ReachEndPoint();
    }
}
