using System;

/// <summary>
/// Game events, each raised by whoever makes it happen.
/// </summary>
public static class GameEvents
{
    public static event Action NewCarPopUpClosed;

    public static void SendNewCarPopUpClosed()
    {
        if (NewCarPopUpClosed != null)
        {
            NewCarPopUpClosed();
        }
    }
}
