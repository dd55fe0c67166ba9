namespace Services.Shared.Models.CommunicationsParameters
{
    /// <summary>
    /// The envelope of every server answer. Error holds the caught exception on the client, and
    /// whatever the server sent once it has come over HTTP; ToString() shows either.
    /// </summary>
    public class SinglePageResponse<T>
    {
        public bool Success { get; set; }
        public int StatusCode { get; set; }
        public T Data { get; set; }
        public string Message { get; set; }
        public object Error { get; set; }
    }
}
