using Bunit;
using SelneTra.Client.Pages;
using SelneTra.Shared;

namespace SelneTra.Tests;

public class CheckoutAndReceiptTests : PortalContext
{
    [Fact]
    public void MezaConfigurationReachesTheLightbox()
    {
        var meza = Open<Meza>("/meza?InvoiceNumber=12/3456&Amount=150.5&CashID=1001&PayType=meza");

        meza.WaitForAssertion(() => JSInterop.VerifyInvoke("showMezaPage"));
        var configuration = (MezaConfiguration)JSInterop.VerifyInvoke("configureMeza").Arguments[0]!;
        Assert.Equal("ME_123456", configuration.InvoiceID);
        Assert.Equal(15050, configuration.AmountInPiasters);
        Assert.False(string.IsNullOrEmpty(configuration.SecureHash));
    }

    [Fact]
    public void MezaAmountUnderFiveShowsTheErrorSnackbars()
    {
        var meza = Open<Meza>("/meza?InvoiceNumber=12/3457&Amount=4.5&CashID=1002&PayType=meza");

        meza.WaitForAssertion(() => Assert.Contains("Couldn't Go to checkout page", Snackbars));
        Assert.Contains(Snackbars, s => s.Contains("Amount must be between 5"));
        JSInterop.VerifyNotInvoke("configureMeza");
    }

    [Fact]
    public void ReceiptShowsPaidInvoice()
    {
        var receipt = Open<InvoiceReceipt>("/InvoiceReceipt?InvRef=56/7890");

        receipt.WaitForAssertion(() => Assert.Contains("320.75 EGP", receipt.Markup));
        Assert.Contains("Invoice Status : <span class=\"text-success\">Paid</span>", receipt.Markup);
    }

    [Fact]
    public void ReceiptOfUnknownInvoiceSaysNotFound()
    {
        var receipt = Open<InvoiceReceipt>("/InvoiceReceipt?InvRef=99/9999");

        receipt.WaitForAssertion(() => Assert.Contains("Invoice Not Found", receipt.Markup));
    }
}
