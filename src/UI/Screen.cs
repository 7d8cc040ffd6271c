using Core.Utils;

namespace UI
{
    /// <summary>
    /// A full screen of the game's UI, opened from its prefab by SkiddyCarScreenManager.
    /// </summary>
    public class Screen : BaseBehaviour
    {
    }
}
