using Core.Utils;
using UnityEngine;

/// <summary>
/// The menu arena: shows the equipped car on its stand and puts the camera at the start line.
/// </summary>
public class Arena : MonoSingleton<Arena>
{
    [SerializeField] private Transform m_carStand;

    private GameObject m_shownCar;

    protected override void Init()
    {
    }

    public void SetUpForMenu()
    {
        if (m_shownCar != null)
        {
            Destroy(m_shownCar);
        }
        m_shownCar = Instantiate(SkiddyCarThemeUtils.Instance.GetCurrentlyEquippedCar().carGO, m_carStand);
        m_shownCar.GetComponent<Car>().enabled = false;
        CameraController.Instance.SetUpForStartLine();
    }
}
