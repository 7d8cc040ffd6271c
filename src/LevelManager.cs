using Core.Utils;

/// <summary>
/// The player's current level: the saved CURRENT_LEVEL, 1 for a new player.
/// </summary>
public class LevelManager : MonoSingleton<LevelManager>
{
    protected override void Init()
    {
    }

    public int GetCurrentLevel()
    {
        return SaveDataManager.GetInt(BucketProgress.CURRENT_LEVEL, 1);
    }
}
