/*
 * Builds one row of option items for a single test, one item per code, and tracks which code is
 * chosen. The first code starts selected; later clicks go through OptionSelected, which clears
 * every item before the clicked item recolours itself.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ABTestSelectionCell : MonoBehaviour
{
    [SerializeField] private GameObject m_prefabOption;
    [SerializeField] private Text m_testName;
    [SerializeField] private Transform m_optionItemRoot;
    
    private string m_selectedCode;
    private string m_abTest;
    
    private List<ABTestOptionItem> m_optionItems = new List<ABTestOptionItem>();
    
    public void Initialise(string abTest, string[] codes)
    {
        m_abTest = abTest;
        m_testName.text = abTest;

        foreach (string code in codes)
        {
            GameObject obj = Instantiate(m_prefabOption);
            ABTestOptionItem optionItem = obj.GetComponent<ABTestOptionItem>();
            optionItem.transform.SetParent(m_optionItemRoot, false);
            optionItem.Initialise(code, OptionSelected);
            m_optionItems.Add(optionItem);
            // m_selectedCode is null only until the first code is seen, so just the first option
            // is preselected; with an empty codes array nothing is selected and GetSelectedCode
            // returns null.
            if (m_selectedCode == null)
            {
                m_selectedCode = code;
                optionItem.Select();
            }
        }
    }

    private void OptionSelected(string selectedCode)
    {
        foreach (ABTestOptionItem optionItem in m_optionItems)
        {
            optionItem.Deselect();
        }

        m_selectedCode = selectedCode;
    }

    public string GetABTest()
    {
        return m_abTest;
    }

    public string GetSelectedCode()
    {
        return m_selectedCode;
    }
}
