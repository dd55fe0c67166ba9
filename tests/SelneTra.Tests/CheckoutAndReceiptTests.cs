using System.Text.Json;
using Bunit;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.DependencyInjection;
using SelneTra.Client.Pages;
using SelneTra.Shared;
using Services.Shared.Models.CommunicationsParameters;
using Services.Shared.Models.Data;
using Services.Shared.Models.DTOs;
using Index = SelneTra.Client.Pages.Index;

namespace SelneTra.Tests;

public class CheckoutAndReceiptTests : PortalContext
{
    [Fact]
    public void MezaConfigurationReachesTheLightbox()
    {
        var meza = Open<Meza>("/meza?InvoiceNumber=12/3456&Amount=150.5&CashID=1001&PayType=meza");

        meza.WaitForAssertion(() => JSInterop.VerifyInvoke("showMezaPage"));
        var configuration = (MezaConfiguration)JSInterop.VerifyInvoke("configureMeza").Arguments[0]!;
        // Invoice 12/3456 is expected to reach the gateway as ME_123456, and 150.5 as 150.5 × 100
        // = 15050 piasters.
        Assert.Equal("ME_123456", configuration.InvoiceID);
        Assert.Equal(15050, configuration.AmountInPiasters);
        Assert.False(string.IsNullOrEmpty(configuration.SecureHash));
    }

    [Fact]
    public void MezaAmountUnderFiveShowsTheErrorSnackbars()
    {
        var meza = Open<Meza>("/meza?InvoiceNumber=12/3457&Amount=4.5&CashID=1002&PayType=meza");

        // The server rejects a Meza request for 4.5, so the page should show its own error and the
        // server's message, and never configure the lightbox.
        meza.WaitForAssertion(() => Assert.Contains("Couldn't Go to checkout page", Snackbars));
        Assert.Contains(Snackbars, s => s.Contains("Amount must be between 5"));
        JSInterop.VerifyNotInvoke("configureMeza");
    }

    [Fact]
    public async Task CardCheckoutGetsTheSessionAndConfiguresTheGateway()
    {
        // Plans the session call so the test can answer it. The page passes a reference to itself,
        // which the test uses to fetch the session as the script would, then completes the call.
        var session = JSInterop.Setup<SinglePageResponse<GetSessionResponseContainerDto>>("getVisaMasterSession", _ => true);
        var card = Open<VisaMasterCard>("/VisaMaster?InvoiceNumber=12/3456&Amount=150.5&CashID=1001&PayType=visa");

        var page = (Microsoft.JSInterop.DotNetObjectReference<VisaMasterCard>)session.Invocations.Single().Arguments[0]!;
        var response = await page.Value.GetSession();
        Assert.True(response.Success);
        Assert.StartsWith("SESSION", response.Data.Session.ID);
        session.SetResult(response);

        card.WaitForAssertion(() => JSInterop.VerifyInvoke("showMasterCardPage"));
        // Read through JSON, so only the model's property names matter here.
        var model = JsonSerializer.SerializeToElement(JSInterop.VerifyInvoke("configureMasterCard").Arguments[0]);
        Assert.Equal("ME_123456", model.GetProperty("InvoiceID").GetString());
        Assert.Equal(response.Data.SuccessIndicator, model.GetProperty("SuccessIndicator").GetString());
    }

    [Fact]
    public async Task GatewayOutcomesPayOnceAndCancelGoesBack()
    {
        var index = Render<Index>();
        var invoice = new InvoicePay { InvoiceNumber = "12/3456", Amount = 150.5, CashID = 1001 };

        await index.InvokeAsync(() => index.Instance.PayInvoice(invoice));
        Assert.EndsWith("/InvoiceReceipt?InvRef=12/3456", Uri);

        // The invoice is now paid, so a second payment from the card page should fail and leave
        // the URI unchanged.
        Services.GetRequiredService<NavigationManager>().NavigateTo("/VisaMaster?InvoiceNumber=12/3456");
        await index.InvokeAsync(() => index.Instance.PayInvoice(invoice));
        Assert.EndsWith("/VisaMaster?InvoiceNumber=12/3456", Uri);

        await index.InvokeAsync(() => index.Instance.CancelPayment());
        Assert.Equal("http://localhost/", Uri);
    }

    [Fact]
    public void ReceiptShowsPaidInvoice()
    {
        var receipt = Open<InvoiceReceipt>("/InvoiceReceipt?InvRef=56/7890");

        receipt.WaitForAssertion(() => Assert.Contains("320.75 EGP", receipt.Markup));
        Assert.Contains("Invoice Status : <span class=\"text-success\">Paid</span>", receipt.Markup);

        receipt.Find("#btnPay").Click();
        // Compares the whole list of JS calls, so the page must make no others, and printing must
        // make these three in this order.
        Assert.Equal(new[] { "preparForPrint", "window.print", "resetAfterPrint" },
            JSInterop.Invocations.Select(i => i.Identifier));
    }

    [Fact]
    public void ReceiptOfUnknownInvoiceSaysNotFound()
    {
        var receipt = Open<InvoiceReceipt>("/InvoiceReceipt?InvRef=99/9999");

        receipt.WaitForAssertion(() => Assert.Contains("Invoice Not Found", receipt.Markup));
    }
}
