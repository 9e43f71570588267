public class LevelAutoComplete
{
}
