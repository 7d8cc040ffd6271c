/*
 * Shows one code as a labelled option whose background is green when selected and white otherwise;
 * selecting it reports the code to a callback.
 */
using UnityEngine;
using UnityEngine.UI;

public class ABTestOptionItem : MonoBehaviour
{
    
    [SerializeField] private Image m_background;
    [SerializeField] private Text m_text;

    private string m_code;
    private System.Action<string> m_selectedAction;
    
    public void Initialise(string code, System.Action<string> selectedAction)
    {
        m_code = code;
        m_selectedAction = selectedAction;
        m_text.text = m_code;
    }
    
    public void OnSelected()
    {
        // The callback runs first, so an owner that deselects all items inside it still leaves
        // this one green.
        m_selectedAction(m_code);
        Select();
    }
    
    public void Deselect()
    {
        m_background.color = Color.white;
    }

    public void Select()
    {
        m_background.color = Color.green;
    }
}
