/*
 * Pairs an HttpStatusCode from System.Net with a short message and a detail string.
 */
using System.Net;

namespace TalviRex.Contracts.Next.Response
{
    public class ErrorResponse
    {
        public HttpStatusCode StatusCode { get; set; }
        public string Message { get; set; }
        public string MessageDetail { get; set; }
    }
}
