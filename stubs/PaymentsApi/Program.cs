// Stand-in for the payments API server that the client was written against (not part of this
// code). It serves the built client on its own origin, answers the routes of
// ApplicationConstants.ServerApis from the invoices in invoices.json (kept in memory, so a payment
// lasts until the server stops), prints what the client's log sink posts, and serves the gateway
// stand-ins under gateway/.
using System.ComponentModel.DataAnnotations;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using SelneTra.Shared;
using Services.Shared.Models.CommunicationsParameters;
using Services.Shared.Models.Data;
using Services.Shared.Models.DTOs;
using Services.Shared.Models.Providers;

var builder = WebApplication.CreateBuilder(args);
builder.WebHost.UseStaticWebAssets();
var settings = builder.Configuration.GetSection(nameof(PaymentServiceSetting)).Get<PaymentServiceSetting>();
var invoices = JsonSerializer.Deserialize<List<Invoice>>(
    File.ReadAllText(Path.Combine(builder.Environment.ContentRootPath, "invoices.json")));
var app = builder.Build();

app.UseBlazorFrameworkFiles();
app.UseStaticFiles();

Invoice Find(string number) => invoices.FirstOrDefault(i => i.InvoiceNumber == number);

SinglePageResponse<T> Ok<T>(T data) => new() { Success = true, StatusCode = 200, Data = data };

SinglePageResponse<T> Fail<T>(string message, object error) =>
    new() { Success = false, StatusCode = 400, Message = message, Error = error };

app.MapGet("api/payments", (string id) =>
    Find(id) is { PaymentDate: null } invoice
        ? Ok(new InvoicePay { InvoiceNumber = invoice.InvoiceNumber, Amount = invoice.Amount, CashID = invoice.CashID, CurrencyID = invoice.CurrencyID })
        : Fail<InvoicePay>("Invoice not found", $"No unpaid invoice {id}"));

app.MapGet("api/payments/Paid", (string id) =>
    Find(id) is { PaymentDate: not null } invoice
        ? Ok(new PaidInvoice { InvoiceID = invoice.InvoiceNumber, PaymentDate = invoice.PaymentDate.Value, RatedAmount = invoice.Amount, Currency = invoice.CurrencyID })
        : Fail<PaidInvoice>("Invoice not found", $"No paid invoice {id}"));

app.MapPost("api/payments", (InvoicePay pay) =>
{
    if (Find(pay.InvoiceNumber) is not { PaymentDate: null } invoice)
        return Fail<object>("Couldn't pay the invoice", $"No unpaid invoice {pay.InvoiceNumber}");
    invoice.PaymentDate = DateTime.Now;
    return Ok<object>(null);
});

app.MapPost("api/payments/MezaConfiguration", (CreateMezaConfigurationDto input) =>
{
    var errors = new List<ValidationResult>();
    if (!Validator.TryValidateObject(input, new ValidationContext(input), errors, true))
        return Fail<MezaConfiguration>("Invalid Meza request", string.Join(" ", errors.Select(e => e.ErrorMessage)));
    var configuration = new MezaConfiguration(settings.MezaMerchantID, settings.MezaTerminalID,
        input.InvoiceID, input.Amount, null);
    var signed = $"Amount={configuration.AmountInPiasters}&DateTimeLocalTrxn={configuration.TrxDateTimeFormated}" +
        $"&MerchantId={configuration.Merchantid}&MerchantReference={configuration.InvoiceID}&TerminalId={configuration.MezaTerminalID}";
    configuration.SecureHash = Convert.ToHexString(HMACSHA256.HashData(
        Convert.FromHexString(settings.MezaMerchantKey), Encoding.UTF8.GetBytes(signed)));
    return Ok(configuration);
});

app.MapPost("api/payments/CreateSession", (GetSessionRequestDto input) =>
    Find(input.InvoiceNumber) is { PaymentDate: null }
        ? Ok(new GetSessionResponseContainerDto
        {
            Merchant = settings.MerchantID,
            Session = new() { ID = "SESSION" + Guid.NewGuid().ToString("N") },
            SuccessIndicator = Guid.NewGuid().ToString("N")
        })
        : Fail<GetSessionResponseContainerDto>("Couldn't Create the session", $"No unpaid invoice {input.InvoiceNumber}"));

// What Serilog.Sinks.Seq posts from the browser.
app.MapPost("api/events/raw", async (HttpRequest request) =>
{
    Console.WriteLine(await new StreamReader(request.Body).ReadToEndAsync());
    return Results.Created();
});

app.MapFallbackToFile("index.html");
app.Run();

class Invoice
{
    public string InvoiceNumber { get; set; }
    public double Amount { get; set; }
    public long CashID { get; set; }
    public string CurrencyID { get; set; }
    public DateTime? PaymentDate { get; set; }
}
