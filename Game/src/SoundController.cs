using Landetor.Code.Shared.Constants;
using UnityEngine;

public class SoundController : MonoBehaviour
{
    public static SoundController Instance;

    [SerializeField] private AudioClip[] _sounds;
    [SerializeField] private AudioSource _effectsSource;

    private void Awake()
    {
        Instance = this;
        // Falls back to a new AudioSource on this object when none is assigned.
        if (_effectsSource == null)
            _effectsSource = gameObject.AddComponent<AudioSource>();
    }

    public void PlaySoundEffect(Sounds sound, float volume = 1f)
    {
        // The enum value is used as the index, so _sounds must follow the order of Sounds.
        _effectsSource.PlayOneShot(_sounds[(int)sound], volume);
    }

    public void PlayMusic(bool play)
    {
        // The player kept across scenes (MusicPlayer.Awake), not the one the new scene brought.
        var musicPlayer = FindObjectOfType<MusicPlayer>();
        if (musicPlayer != null)
            musicPlayer.SetPlaying(play);
    }
}
