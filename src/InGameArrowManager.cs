using System.Collections.Generic;
using Core.Utils;

/// <summary>
/// Keeps the arrows shown over cars in the race, and removes them.
/// </summary>
public class InGameArrowManager : MonoSingleton<InGameArrowManager>
{
    private readonly List<CarArrow> m_arrows = new List<CarArrow>();

    protected override void Init()
    {
    }

    public void Add(CarArrow arrow)
    {
        m_arrows.Add(arrow);
    }

    public void Clear()
    {
        foreach (CarArrow arrow in m_arrows)
        {
            Destroy(arrow.gameObject);
        }
        m_arrows.Clear();
    }
}
