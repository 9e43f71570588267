/// <summary>
/// Callback a listener implements to learn that a shown ad was closed.
/// </summary>
public interface IAdMobHelperDelegate
{
    void AdWasClosed();
}
