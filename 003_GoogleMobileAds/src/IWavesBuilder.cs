using UnityEngine;

public interface IWavesBuilder {

    Wave CreateWave(int waveNumber);

    int GetWavesCount();
}
