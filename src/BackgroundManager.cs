/*
 * Declares a singleton component whose Init override has an empty body.
 */
using Core.Utils;

public class BackgroundManager : MonoSingleton<BackgroundManager>
{
    protected override void Init()
    {
        
    }
}
