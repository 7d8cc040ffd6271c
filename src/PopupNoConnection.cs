using Core.Localisation;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Tells the player there is no connection, or the text Init gives instead.
/// </summary>
public class PopupNoConnection : PopupBase
{
    private const string DEFAULT_TEXT_KEY = "PopupNoConnection.NoConnection";

    [SerializeField] private Text m_message;

    private void Awake()
    {
        m_message.text = TextManager.Get(DEFAULT_TEXT_KEY);
    }

    public void Init(string textKey)
    {
        m_message.text = TextManager.Get(textKey);
    }
}
