using UnityEngine;

/// <summary>
/// A popup that scales in, and scales out before the next level is loaded.
/// </summary>
public class PopAnimation : MonoBehaviour
{
    [SerializeField] private float _duration = 0.3f;

    private float _time;
    /// <summary>
    /// 1 while scaling in, -1 while scaling out, 0 when idle; Update does nothing at 0.
    /// </summary>
    private int _direction;
    private GameController _gameController;

    public void Appear()
    {
        gameObject.SetActive(true);
        transform.localScale = Vector3.zero;
        _time = 0;
        _direction = 1;
    }

    public void DisappearAndGoNextLevel(GameController gameController)
    {
        _gameController = gameController;
        gameObject.SetActive(true);
        _time = 0;
        _direction = -1;
    }

    private void Update()
    {
        if (_direction == 0)
            return;
        // Unscaled time keeps the popup moving while the game's time scale is 0, as in a pause.
        _time += Time.unscaledDeltaTime;
        // With a duration of 0.3 s, after 0.15 s the progress is 0.5, so the scale is 0.5 in or
        // 0.5 out.
        var progress = Mathf.Clamp01(_time / _duration);
        transform.localScale = Vector3.one * (_direction > 0 ? progress : 1 - progress);
        if (progress < 1)
            return;
        if (_direction < 0)
        {
            gameObject.SetActive(false);
            // The restart runs only once the popup has fully shrunk.
            _gameController.RestartGame();
        }
        _direction = 0;
    }
}
