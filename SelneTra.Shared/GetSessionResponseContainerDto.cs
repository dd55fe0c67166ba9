namespace Services.Shared.Models.DTOs
{
    /// <summary>
    /// The card gateway's answer to a new checkout session.
    /// </summary>
    public class GetSessionResponseContainerDto
    {
        public string Merchant { get; set; }
        public SessionDto Session { get; set; }
        public string SuccessIndicator { get; set; }
        public class SessionDto
        {
            public string ID { get; set; }
        }
    }
}
