/*
 * Serializable pair linking one SystemLanguage value to one GameObject.
 */
using UnityEngine;

[System.Serializable]
public struct LanguageObjectPair
{
    public SystemLanguage Language;
    public GameObject Object;
}
