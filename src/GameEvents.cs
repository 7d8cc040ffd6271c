/*
 * Three static events, each with a Send method that runs its handlers only when one is subscribed.
 */
using System;

/// <summary>
/// Game events, each raised by whoever makes it happen.
/// </summary>
public static class GameEvents
{
    public static event Action NewCarPopUpClosed;
    /// <summary>
    /// GameController raises this once StartCars has started every car.
    /// </summary>
    public static event Action CarsStartedDriving;
    /// <summary>
    /// GameController raises this when the player's car leaves the track while racing.
    /// </summary>
    public static event Action PlayerFellOff;

    public static void SendNewCarPopUpClosed()
    {
        if (NewCarPopUpClosed != null)
        {
            NewCarPopUpClosed();
        }
    }

    public static void SendCarsStartedDriving()
    {
        if (CarsStartedDriving != null)
        {
            CarsStartedDriving();
        }
    }

    public static void SendPlayerFellOff()
    {
        if (PlayerFellOff != null)
        {
            PlayerFellOff();
        }
    }
}
