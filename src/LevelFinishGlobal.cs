/// <summary>
/// Which levels are finished, kept across scenes for the level map.
/// </summary>
public class LevelFinishGlobal
{
    public const int nbLevel = 10;
    public static LevelFinishGlobal st = new LevelFinishGlobal();

    public bool[] isLevelFinish = new bool[nbLevel];
    // -1 when no level has just been finished.
    public int lastLevel = -1;

    public void ResetLastFinish()
    {
        lastLevel = -1;
    }
}
