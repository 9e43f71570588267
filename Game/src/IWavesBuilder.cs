using UnityEngine;

public interface IWavesBuilder {

    Wave CreateWave(int waveNumber);

    int GetWavesCount();

    /// <summary>
    /// Moves on to the next wave and returns how many of its enemies must be killed or escape.
    /// </summary>
    int AddWave();

    Wave Get();

    float GetRepeatTime();

    float GetDelayRate();

    string GetFriendlyDescription();
}
