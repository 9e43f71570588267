namespace Landetor.Code.Shared.Constants
{
    public static class Scenes
    {
        public const string MenuScene = "MainMenu";
        public const string LevelSelectScene = "LevelSelect";
        public const string GameScene = "Level1";
    }
}
