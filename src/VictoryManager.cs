using UnityEngine;

/// <summary>
/// Marks its level finished, and the last one finished, when the pen is full.
/// </summary>
public class VictoryManager : MonoBehaviour
{
    public int level;

    public void Finish()
    {
        LevelFinishGlobal.st.isLevelFinish[level] = true;
        LevelFinishGlobal.st.lastLevel = level;
    }
}
