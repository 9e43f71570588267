/// <summary>
/// Notified when a dropped item has been collected by the player.
/// </summary>
public interface IDropItemDelegate {
    void ItemCollected();
}
