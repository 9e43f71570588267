namespace Landetor.Code.Shared.Constants
{
    public static class Scenes
    {
        public const string MenuScene = "MainMenu";
        /// <summary>
        /// Level select and play load the one scene, "Level1".
        /// </summary>
        public const string LevelSelectScene = "Level1";
        public const string GameScene = "Level1";
    }
}
