/// <summary>
/// The VIP subscription popup. NUMBER_OF_CARS_IN_VIP matches the VIP cars in the shop catalogue.
/// </summary>
public class SkiddyCarPopUpSubscriptions : PopupBase
{
    public const int NUMBER_OF_CARS_IN_VIP = 2;
}
