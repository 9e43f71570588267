using UnityEngine;

public class MusicPlayer : MonoBehaviour
{
    private static GameObject musicPlayer;

    [SerializeField]
    private AudioClip[] _backgroundMusic;

    private int _currentTrackNumber;

    private AudioSource _audioSource;

    private void Awake()
    {
        // One player lives across scenes; a second one from a newly loaded scene removes itself.
        if (musicPlayer != null && musicPlayer != gameObject)
        {
            Destroy(gameObject);
            return;
        }
        musicPlayer = gameObject;
        DontDestroyOnLoad(gameObject);
        _audioSource = GetComponent<AudioSource>();
        // A missing AudioSource is added, so SetPlaying always has one to use.
        if (_audioSource == null)
            _audioSource = gameObject.AddComponent<AudioSource>();
    }

    public void SetPlaying(bool play)
    {
        if (!play)
        {
            _audioSource.Stop();
            return;
        }
        // Throws when _backgroundMusic is empty. Playing always restarts the current track from
        // its start and loops it.
        _audioSource.clip = _backgroundMusic[_currentTrackNumber];
        _audioSource.loop = true;
        _audioSource.Play();
    }

    /// <summary>
    /// Moves by step through the tracks, wrapping at both ends, and plays the new track.
    /// </summary>
    public void ChangeTrack(int step)
    {
        // Adding Length keeps the sum non-negative for backward steps: with 4 tracks, track 0 and
        // step -1 give (0 - 1 + 4) % 4 = 3. The step must not be below -Length.
        _currentTrackNumber = (_currentTrackNumber + step + _backgroundMusic.Length) % _backgroundMusic.Length;
        SetPlaying(true);
    }
}
