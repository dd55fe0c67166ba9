/*
 * Checks MezaConfiguration's amount and time rules and the Meza route's query, with no page or
 * server.
 */
using System.Globalization;
using SelneTra.Shared;
using static SelneTra.Shared.ApplicationConstants;

namespace SelneTra.Tests;

public class SharedRulesTests
{
    [Fact]
    public void MezaConfigurationKeepsAmountInWholePiastersAndExpiresTwentyMinutesLater()
    {
        var configuration = new MezaConfiguration("merchant", "terminal", "ME_123456", 0.29, "hash");

        // 0.29 × 100 is 28.999999999999996 in double arithmetic, so the expected 29 means
        // rounding, not truncation.
        Assert.Equal(29, configuration.AmountInPiasters);
        Assert.Equal(0.29, configuration.Amount);
        Assert.InRange(configuration.ExpirationDateTime - configuration.TrxDateTime,
            TimeSpan.FromMinutes(20), TimeSpan.FromMinutes(20.1));
    }

    [Fact]
    public void MezaConfigurationFormatsItsTimesOnTheTwentyFourHourClock()
    {
        // Expiration is set before the transaction time, and each format still just prints its
        // value; 09:25 keeps its leading zero.
        var configuration = new MezaConfiguration
        {
            TrxDateTime = new DateTime(2026, 1, 2, 14, 5, 9),
            ExpirationDateTime = new DateTime(2026, 1, 2, 9, 25, 9)
        };

        Assert.Equal("20260102140509", configuration.TrxDateTimeFormated);
        Assert.Equal("20260102092509", configuration.ExpirationDateTimeFormated);
    }

    [Fact]
    public void MezaConfigurationRouteKeepsTheAmountInvariantWhateverTheCulture()
    {
        // The expected dot in 150.5 shows the query ignores the German current culture.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");

        Assert.Equal("api/payments/MezaConfiguration?amount=150.5&invoiceid=ME_123456",
            ServerApis.GetMezaConfiguration(new CreateMezaConfigurationDto { Amount = 150.5, InvoiceID = "ME_123456" }));
    }
}
