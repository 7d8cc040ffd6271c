/*
 * On start, fills the description text by formatting the localised "SubscriptionPopup.CarsDesc"
 * string with the VIP car count constant.
 */
using UnityEngine;
using UnityEngine.UI;

using Core.Localisation;
using Core.Utils;

public class VIPCarAmount : BaseBehaviour
{
    [SerializeField] private Text m_carsDesc;

    protected override void Start()
    {
        base.Start();

        m_carsDesc.text = string.Format(TextManager.Get("SubscriptionPopup.CarsDesc"), SkiddyCarPopUpSubscriptions.NUMBER_OF_CARS_IN_VIP);
    }
}
