public partial class EnemyController
{
    /// <summary>
    /// Heads straight for the current move point.
    /// </summary>
    private void GoInMoving()
    {
        _moveVector = _targetMovePosition - _tr.position;
    }
}
