/*
 * Game-side handler for UI actions: tower preview, purchase, upgrade, sale and deselection, speed
 * changes, gold queries, pausing, restarts, menu and next-level navigation, and tower drags.
 */
using UnityEngine;

public interface IInterfaceControllerDelegate
{
    bool PreviewTower(int type);
    void BuySelectedTower();
    int ChangeSpeed();
    int GetGold();
    void UpgradeTower();
    void SellTower();
    void DeselectTower();

    //Ui system Part

    void PauseGame(bool pause);

    void RestartClickedOnPause();
    void RestartClickedAfterGameOver();
    void MainMenuClicked();
    void NextLevelClicked();


    void TowerDragStarted(int type);
    void TowerDragEnded(int type);
}
