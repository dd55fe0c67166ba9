/*
 * Reads each payment setting from the PaymentServiceSetting configuration section into one
 * PaymentServiceSetting object and registers that instance as a singleton, so every consumer that
 * resolves it shares the values read once at startup.
 */
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Configuration;
using SelneTra.Client.Services;
using Services.Shared.Models.Providers;

namespace SelneTra.Client;

public static class Configurations
{

    public static IServiceCollection AddPaymentSettings(this IServiceCollection services, IConfiguration configuration)
    {

        // A key missing from configuration leaves its string property null and PaymentFees at 0,
        // because GetValue returns the type's default; nothing is validated here.
        var paymentServiceSetting = new PaymentServiceSetting
        {
            ApiBaseUrl = configuration.GetValue<string>("PaymentServiceSetting:ApiBaseUrl"),
            ApiOperation = configuration.GetValue<string>("PaymentServiceSetting:ApiOperation"),
            ApiUsername = configuration.GetValue<string>("PaymentServiceSetting:ApiUsername"),
            CreateSessionRequestEP = configuration.GetValue<string>("PaymentServiceSetting:CreateSessionRequestEP"),
            InteractioOperation = configuration.GetValue<string>("PaymentServiceSetting:InteractioOperation"),
            MerchantID = configuration.GetValue<string>("PaymentServiceSetting:MerchantID"),
            MezaMerchantID = configuration.GetValue<string>("PaymentServiceSetting:MezaMerchantID"),
            MezaTerminalID = configuration.GetValue<string>("PaymentServiceSetting:MezaTerminalID"),
            PaymentFees = configuration.GetValue<double>("PaymentServiceSetting:PaymentFees"),

        };
        services.AddSingleton(paymentServiceSetting);
        return services;
    }
}
