/*
 * Checks the screen of a freshly started game: day 1, 08:00, 100 money, and no rent or water tax
 * due.
 */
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
}
