/*
 * Sets up Serilog logging, registers MudBlazor, payment and HTTP services, mounts the root
 * components and runs the WebAssembly host, with logging configured before the host is built.
 */
using SelneTra.Client;
using SelneTra.Client.Services;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.WebAssembly.Hosting;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using MudBlazor.Services;
using Serilog;
using Serilog.Core;
using Serilog.Events;

async Task Main(string[] args)
{
    var levelSwitch = new LoggingLevelSwitch(LogEventLevel.Information);

    // The same level switch sets the minimum level and is handed to the browser HTTP sink, so both
    // use one shared level.
    Log.Logger = new LoggerConfiguration()
         .MinimumLevel.ControlledBy(levelSwitch)
        .Enrich.WithProperty("InstanceId", Guid.NewGuid().ToString("n"))
        .WriteTo.BrowserHttp(controlLevelSwitch: levelSwitch)
        .WriteTo.BrowserConsole()
        .CreateLogger();

    Log.Information("Hello, world!");

    var builder = WebAssemblyHostBuilder.CreateDefault(args);
    builder.Services.AddMudServices();

    builder.Services.AddScoped<IPaymentService, PaymentService>();

    builder.RootComponents.Add<App>("#app");
    builder.RootComponents.Add<HeadOutlet>("head::after");

    // The factory runs when HttpClient is first resolved; if BaseUrl is absent, GetValue returns
    // null and the Uri constructor throws at that point.
    builder.Services.AddSingleton(sp => new HttpClient { BaseAddress = new Uri(builder.Configuration.GetValue<string>("BaseUrl")) });

    builder.Services.AddPaymentSettings(builder.Configuration);
    await builder.Build().RunAsync();
}

await Main(args);
