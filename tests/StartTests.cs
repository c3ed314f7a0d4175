using Xunit;

public class StartTests
{
    [Fact]
    public void TheScreenShowsTheFirstDayTheMoneyAndTheTaxes()
    {
        Game.Start();
        string screen = MarketScene.Show();
        Assert.Contains("text Day: 1", screen);
        Assert.Contains("text Time: 08:00", screen);
        Assert.Contains("text Money: :100.0$", screen);
        Assert.Contains("text RentTax: 0$", screen);
        Assert.Contains("text WaterTax: 0$", screen);
    }

    [Fact]
    public void AnUnknownCommandOrNameGivesAnErrorAndTheGameGoesOn()
    {
        Game.Start();
        Assert.StartsWith("error:", Program.Execute("jump"));
        Assert.StartsWith("error:", Program.Execute("walk Nowhere"));
        Assert.StartsWith("error:", Program.Execute("send Belt/0 TargetActive"));
        Game.Do("wait 1");
        Assert.Equal("08:04", Game.Text("Time"));
    }
}
