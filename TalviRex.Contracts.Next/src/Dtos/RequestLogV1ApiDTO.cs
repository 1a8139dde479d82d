using System;

namespace TalviRex.Contracts.Next.Dtos
{
    /// <summary>
    /// Request log version 1
    /// </summary>
    public class RequestLogV1ApiDTO
    {
        /// <summary>
        /// Requested at
        /// </summary>
        public DateTime RequestedAt { set; get; }

        /// <summary>
        /// Duration in ms
        /// </summary>
        public int DurationInMs { set; get; }

        /// <summary>
        /// Enterprise id
        /// </summary>
        public Guid? EnterpriseId { set; get; }

        /// <summary>
        /// Licence id
        /// </summary>
        public Guid? LicenceId { set; get; }

        /// <summary>
        /// Customer id
        /// </summary>
        public Guid? CustomerId { set; get; }

        /// <summary>
        /// Is Authenticated
        /// </summary>
        public bool IsAuthenticated { set; get; }

        /// <summary>
        /// Controller name
        /// </summary>
        public string ControllerName { set; get; }

        /// <summary>
        /// Methode name
        /// </summary>
        public string MethodeName { set; get; }

        /// <summary>
        /// Http request type
        /// </summary>
        public string HttpRequestType { set; get; }

        /// <summary>
        /// Http request uid
        /// </summary>
        public string HttpRequestUid { set; get; }

        /// <summary>
        /// Url
        /// </summary>
        public string Path { set; get; }

        /// <summary>
        /// Canceled
        /// </summary>
        public bool Canceled { set; get; }

        /// <summary>
        /// Exception handled
        /// </summary>
        public bool ExceptionHandled { set; get; }
    }
}
