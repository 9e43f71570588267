/*
 * Lets a tower block be told that its tower was destroyed.
 */
using UnityEngine.Events;

public interface ITowerBlock {

    void TowerWasDestroyed();
}
