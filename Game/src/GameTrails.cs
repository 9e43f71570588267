using UnityEngine;

/// <summary>
/// The trail that marks a spawn point's path: it plays while enemies come from there.
/// </summary>
public class GameTrails : MonoBehaviour
{
    [SerializeField] private GameObject _trail;
    [SerializeField] private float _stopDelay = 1f;

    public void DelayedStop()
    {
        CancelInvoke(nameof(Play));
        Invoke(nameof(Stop), _stopDelay);
    }

    public void DelayedPlay(float delay)
    {
        CancelInvoke(nameof(Stop));
        Invoke(nameof(Play), delay);
    }

    private void Play()
    {
        if (_trail != null)
            _trail.SetActive(true);
    }

    private void Stop()
    {
        if (_trail != null)
            _trail.SetActive(false);
    }
}
