/*
 * Tests the invoice search on Index. A search either leads to the receipt, reports the invoice
 * missing, or opens the payment options. The pay button then navigates to the chosen gateway's
 * page with the invoice in the query.
 */
using System.Globalization;
using Bunit;
using Microsoft.AspNetCore.Components.Web;
using Index = SelneTra.Client.Pages.Index;

namespace SelneTra.Tests;

public class SearchAndChooseTests : PortalContext
{
    /// <summary>
    /// Fills the first input and clicks the first button without waiting, so each caller waits in
    /// its own assertion.
    /// </summary>
    private IRenderedComponent<Index> Search(string number)
    {
        var index = Render<Index>();
        index.Find("input").Input(number);
        index.Find("button").Click();
        return index;
    }

    [Fact]
    public void PaidInvoiceLeadsToItsReceipt()
    {
        var index = Search("56/7890");

        index.WaitForAssertion(() => Assert.EndsWith("/InvoiceReceipt?InvRef=56/7890", Uri));
    }

    [Fact]
    public void UnknownInvoiceShowsNotFoundAndSnackbar()
    {
        var index = Search("99/9999");

        index.WaitForAssertion(() => Assert.Contains("Couldn't find an invoice", index.Markup));
        Assert.Contains("Invoice Not Found!", Snackbars);
    }

    [Fact]
    public void OnlyEnterKeysSearchAndAnUnpaidInvoiceShowsAmountAndOptions()
    {
        var index = Render<Index>();
        index.Find("input").Input("12/3456");

        // A key code other than Enter must not open the payment container, while NumpadEnter must.
        index.Find("input").KeyDown(new KeyboardEventArgs { Code = "KeyA" });
        Assert.DoesNotContain("payment-container-opened", index.Markup);

        index.Find("input").KeyDown(new KeyboardEventArgs { Code = "NumpadEnter" });
        index.WaitForAssertion(() => Assert.Contains("150.5 EGP", index.Markup));
        Assert.Equal(3, index.FindAll("img.payment-option-img").Count);
    }

    [Fact]
    public void ChoosingAnOptionEnablesPayAndEachGatewayHasItsPage()
    {
        // German culture would print 150.5 as 150,5, so the expected URLs show the amount goes
        // into the query culture-invariantly.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        var index = Search("12/3456");
        index.WaitForAssertion(() => Assert.True(index.Find("button.p-3").HasAttribute("disabled")));
        // Changing the text after the search must not change the invoice paid, so the URLs still
        // carry 12/3456.
        index.Find("input").Input("34/5678");

        index.Find("#meza").Click();
        Assert.Contains("payment-option-img-selected", index.Find("#meza").ClassName);
        Assert.False(index.Find("button.p-3").HasAttribute("disabled"));
        index.Find("button.p-3").Click();
        Assert.EndsWith("/meza?InvoiceNumber=12/3456&Amount=150.5&CashID=1001&PayType=meza", Uri);

        index.Find("#visa").Click();
        index.Find("button.p-3").Click();
        Assert.EndsWith("/VisaMaster?InvoiceNumber=12/3456&Amount=150.5&CashID=1001&PayType=visa", Uri);
    }
}
