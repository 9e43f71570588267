/// <summary>
/// Controls a tower button's enabled state, interactability and shown price.
/// </summary>
public interface ITowerButtonController
{
    void SetEnabled(bool enabled);

    void SetInteractable(bool enabled);

    void SetPrice(int price);
}
