using SelneTra.Shared;

namespace SelneTra.Tests;

public class SharedRulesTests
{
    [Fact]
    public void MezaConfigurationKeepsAmountInWholePiastersAndExpiresTwentyMinutesLater()
    {
        var configuration = new MezaConfiguration("merchant", "terminal", "ME_123456", 12.345, "hash");

        Assert.Equal(1234, configuration.AmountInPiasters);
        Assert.Equal(12.345, configuration.Amount);
        Assert.InRange(configuration.ExpirationDateTime - configuration.TrxDateTime,
            TimeSpan.FromMinutes(20), TimeSpan.FromMinutes(20.1));
    }

    [Fact]
    public void MezaConfigurationFormatsItsTimesOnTheTwelveHourClock()
    {
        var configuration = new MezaConfiguration
        {
            TrxDateTime = new DateTime(2026, 1, 2, 14, 5, 9),
            ExpirationDateTime = new DateTime(2026, 1, 2, 9, 25, 9)
        };

        Assert.Equal("20260102020509", configuration.TrxDateTimeFormated);
        Assert.Equal("20260102092509", configuration.ExpirationDateTimeFormated);
    }
}
