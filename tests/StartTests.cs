using Xunit;

/// <summary>
/// Issue 7: the start plays a new game through Begin, the name box and a few days.
/// </summary>
public class StartTests
{
    [Fact]
    public void NewGameNamedByTypingRunsDays()
    {
        Player p = TestGame.Start();
        Assert.Contains("mainUI/processText: 100%", p.Screen());
        string screen = TestGame.Play(p, "press MainUI.Begin", "type inputUI/plane/inputNode/InputField 仁心", "press InputUI.BtnClickEvent 0");
        Assert.Contains("funcUI/top/hotel: 仁心医院", screen);
        Assert.Contains("资金：1,500,000", screen);
        Assert.Contains("第1天", screen);
        screen = TestGame.Play(p, "press FuncUI.RunClick", "frames 200");
        Assert.Contains("第5天", screen);
    }
}
