/*
 * Groups a session order and an API operation name with a nested interaction that holds its own
 * operation string.
 */
using Services.Shared.Models.DTOs;

namespace SelneTra.Shared
{
    public class CreateSessionContainer
    {
        public GetSessionOrderRequestDto Order { get; set; }
        public string ApiOperation { get; set; }
        public OrderInteraction Interaction { get; set; }
        public class OrderInteraction
        {
            public string Operation { get; set; }
        }
    }
}
