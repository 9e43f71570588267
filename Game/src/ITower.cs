/*
 * Common tower contract: attack stats, activation, level and type, selection, upgrading with an
 * optional level, destruction and position queries.
 */
using UnityEngine;

public interface ITower {
    float GetAttackDamage();
    float GetAttackDelay();
    float GetSlowRatio();

    void Activate();
    bool IsActivated();

    int GetLevel();
    TowerTypes GetTowerType();

    void SetSelected(bool selected);

    bool CanUpgrade();
    void Upgrade(int level = 0);

    void Destroy();

    bool IsGameObjectActive();

    Vector3 GetPosition();
}
