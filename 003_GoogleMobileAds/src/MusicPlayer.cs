using UnityEngine;

public class MusicPlayer : MonoBehaviour
{
    private static GameObject musicPlayer;

    [SerializeField]
    private AudioClip[] _backgroundMusic;

    private int _currentTrackNumber;

    private AudioSource _audioSource;
}
