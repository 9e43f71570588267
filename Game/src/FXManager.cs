using UnityEngine;

public enum FXType
{
    EnemyDie
}

/// <summary>
/// Plays one-shot effects: an instance of the effect's prefab that removes itself after a second.
/// </summary>
public class FXManager : MonoBehaviour
{
    public static FXManager Instance;

    [SerializeField] private GameObject[] _effects;

    private void Awake()
    {
        Instance = this;
    }

    public void CreateEffect(FXType type, Vector3 position)
    {
        Destroy(Instantiate(_effects[(int)type], position, Quaternion.identity), 1f);
    }
}
