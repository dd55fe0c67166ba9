/*
 * Wraps an HttpClient to call the server's payment endpoints: reading an invoice or a paid
 * invoice, posting a payment, creating a payment session and creating a Meza configuration. Every
 * request URL comes from ServerApis, and every response body is read as a SinglePageResponse
 * envelope. GetInvoice, GetPaidInvoice and GetPaymentSession catch any exception and return a
 * failed envelope with status 400. PayInvoice and CreateMezaConfiguration let exceptions reach the
 * caller.
 */
using SelneTra.Shared;
using static SelneTra.Shared.ApplicationConstants;
using Services.Shared.Models.CommunicationsParameters;
using Services.Shared.Models.Data;
using Services.Shared.Models.DTOs;
using Services.Shared.Models.Providers;
using System;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;

namespace SelneTra.Client.Services
{
    public class PaymentService : IPaymentService
    {
        /// <summary>
        /// Both dependencies are stored as given and exposed through the interface's read-only
        /// properties.
        /// </summary>
        public PaymentService(HttpClient httpClient,PaymentServiceSetting paymentoptions)
        {
            HttpClient = httpClient;
            ServiceSetting = paymentoptions;
        }

        public HttpClient HttpClient { get; }
        public PaymentServiceSetting ServiceSetting { get; }

        public async Task<SinglePageResponse<PaidInvoice>> GetPaidInvoice(string invoiceId)
        {
            try
            {
                return await HttpClient.GetFromJsonAsync<SinglePageResponse<PaidInvoice>>(ServerApis.GetPaid(invoiceId));
            }
            catch (Exception ex)
            {
                // Any exception, including a network failure or a non-JSON body, is reported as
                // a failed response with status 400 that carries the exception in Error. Callers
                // such as InvoiceReceipt only check Success and Data, so they show both as not found.
                return new SinglePageResponse<PaidInvoice> { Success = false, StatusCode = 400, Error = ex };
            }
        }

        public async Task<SinglePageResponse<object>> PayInvoice(InvoicePay invoice)
        {
            System.Console.WriteLine(HttpClient.BaseAddress);
            // The HTTP status is not checked, so an error envelope sent by the server is returned
            // as is. A network failure or a non-JSON body throws to the caller, because this
            // method has no catch.
            var response = (await HttpClient.PostAsJsonAsync<InvoicePay>(ServerApis.PayInvoice, invoice));
            return await response.Content.ReadFromJsonAsync<SinglePageResponse<object>>();
        }
        public async Task<SinglePageResponse<InvoicePay>> GetInvoice(string invoiceId)
        {
            try
            {
                return await HttpClient.GetFromJsonAsync<SinglePageResponse<InvoicePay>>(ServerApis.GetInvoice(invoiceId));
            }
            catch (Exception ex)
            {
                // Same failure shape as GetPaidInvoice. Callers tell failure apart by Success and
                // Error, since no HTTP status from the server is kept.
                return new SinglePageResponse<InvoicePay>
                {
                    Success = false,
                    StatusCode = 400,
                    Error = ex
                };
            }
        }
        public async Task<SinglePageResponse<GetSessionResponseContainerDto>> GetPaymentSession(GetSessionRequestDto input)
        {
            try
            {
                // The body is read whatever the HTTP status, so only thrown exceptions reach the
                // fallback below, which adds a Message that the other fallbacks lack.
                return await (await HttpClient.PostAsJsonAsync<GetSessionRequestDto>(ServerApis.CreateSession, input))
                .Content.ReadFromJsonAsync<SinglePageResponse<GetSessionResponseContainerDto>>();
            }
            catch (Exception ex)
            {
                return new SinglePageResponse<GetSessionResponseContainerDto>
                {
                    Success = false,
                    StatusCode = 400,
                    Error = ex,
                    Message = "Couldn't Create the session"
                };
            }
        }

        public async Task<SinglePageResponse<MezaConfiguration>> CreateMezaConfiguration(CreateMezaConfigurationDto input)
        {
            // The URL is built from the same input that is then posted as the JSON body.
            var url = ServerApis.GetMezaConfiguration(input);
            return await (await HttpClient.PostAsJsonAsync(url,input))
                .Content.ReadFromJsonAsync<SinglePageResponse<MezaConfiguration>>();
            
        }
    }

    /// <summary>
    /// Exposes HttpClient and ServiceSetting alongside the calls, so consumers holding only the
    /// interface can reach both.
    /// </summary>
    public interface IPaymentService
    {
        public HttpClient HttpClient { get; }
        public PaymentServiceSetting ServiceSetting { get; }
        public Task<SinglePageResponse<InvoicePay>> GetInvoice(string invoiceId);
        Task<SinglePageResponse<PaidInvoice>> GetPaidInvoice(string invoiceId);
        Task<SinglePageResponse<object>> PayInvoice(InvoicePay invoice);
        public Task<SinglePageResponse<GetSessionResponseContainerDto>> GetPaymentSession(GetSessionRequestDto input);
        public Task<SinglePageResponse<MezaConfiguration>> CreateMezaConfiguration(CreateMezaConfigurationDto input);
    }
}
