using Landetor.Code.Shared.Constants;
using UnityEngine;

public class SoundController : MonoBehaviour
{
    public static SoundController Instance;

    [SerializeField] private AudioClip[] _sounds;
    [SerializeField] private AudioSource _effectsSource;
    [SerializeField] private MusicPlayer _musicPlayer;

    private void Awake()
    {
        Instance = this;
        if (_effectsSource == null)
            _effectsSource = gameObject.AddComponent<AudioSource>();
    }

    public void PlaySoundEffect(Sounds sound, float volume = 1f)
    {
        _effectsSource.PlayOneShot(_sounds[(int)sound], volume);
    }

    public void PlayMusic(bool play)
    {
        if (_musicPlayer != null)
            _musicPlayer.SetPlaying(play);
    }
}
