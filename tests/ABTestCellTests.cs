/*
 * Checks the A/B test picker cell. After a scene restart, a frame and Initialise with three codes,
 * the first code is selected and shown green. Tapping the third option makes the cell report "C",
 * leaves exactly one option green, turns the others back to white and shows the code in the
 * option's own label.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The A/B test picker cell.
/// </summary>
public class ABTestCellTests
{
    [Fact]
    public void TappingACodeHighlightsItAloneAndTheCellReportsIt()
    {
        GameScene.Restart(true);
        ABTestSelectionCell cell = GameScene.BuildABTestCell();
        Host.RunFrame();

        cell.Initialise("ftue_type", new string[] { "A", "B", "C" });
        ABTestOptionItem[] options = cell.GetComponentsInChildren<ABTestOptionItem>();
        Assert.Equal("A", cell.GetSelectedCode());
        Assert.Equal(Color.green, options[0].GetComponent<Image>().color);

        options[2].OnSelected();

        Assert.Equal("C", cell.GetSelectedCode());
        // Exactly one option is green after the tap, so the earlier highlight on "A" was cleared.
        Assert.Equal(new[] { Color.white, Color.white, Color.green }, System.Array.ConvertAll(options, o => o.GetComponent<Image>().color));
        Assert.Equal("C", options[2].GetComponentsInChildren<Text>()[0].text);
    }
}
