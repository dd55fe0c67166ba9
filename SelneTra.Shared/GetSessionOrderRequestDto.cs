namespace Services.Shared.Models.DTOs
{
    /// <summary>
    /// The order of a hosted-checkout session request (CreateSessionContainer.Order).
    /// </summary>
    public class GetSessionOrderRequestDto
    {
    }
}
