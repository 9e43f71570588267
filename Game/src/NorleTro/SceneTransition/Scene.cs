/*
 * Plain data class holding a scene's name and its build index.
 */
using UnityEngine;

namespace NorleTro.SceneTransition {
 internal class Scene {
  public string SceneName;
  public int BuildIndex;
 }
}
