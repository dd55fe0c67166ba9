using Bunit;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using MudBlazor;
using MudBlazor.Services;
using SelneTra.Client;
using SelneTra.Client.Services;

namespace SelneTra.Tests;

/// <summary>
/// Joins the client's services as Program.cs does, with the HttpClient of the payments API
/// stand-in hosted in-process, fresh for each test.
/// </summary>
public abstract class PortalContext : BunitContext
{
    private readonly WebApplicationFactory<Program> api = new();

    protected PortalContext()
    {
        DefaultWaitTimeout = TimeSpan.FromSeconds(10);
        JSInterop.Mode = JSRuntimeMode.Loose;
        Services.AddMudServices();
        Services.AddScoped<IPaymentService, PaymentService>();
        Services.AddSingleton(api.CreateClient());
        Services.AddPaymentSettings(new ConfigurationBuilder().Build());
    }

    /// <summary>
    /// Navigates first, so that the page reads its query as it does in the browser.
    /// </summary>
    protected IRenderedComponent<T> Open<T>(string uri) where T : IComponent
    {
        Services.GetRequiredService<NavigationManager>().NavigateTo(uri);
        return Render<T>();
    }

    protected string Uri => Services.GetRequiredService<NavigationManager>().Uri;

    protected IEnumerable<string> Snackbars =>
        Services.GetRequiredService<ISnackbar>().ShownSnackbars.Select(s => s.Message);

    protected override void Dispose(bool disposing)
    {
        api.Dispose();
        base.Dispose(disposing);
    }
}
