/*
 * Defines two exception types for the workstation client. One is serializable and has the standard
 * four constructors; the other builds its message from an HTTP status code.
 */
using System;
using System.Net;
using System.Runtime.Serialization;

namespace FenveTor.SiteCache.Api.Client
{
    [Serializable]
    class WorkstationClientException : Exception
    {
        public WorkstationClientException()
        {
        }

        public WorkstationClientException(string message)
            : base(message)
        {
        }

        public WorkstationClientException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        protected WorkstationClientException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }

    class HttpResponseException : Exception
    {
        public HttpResponseException()
        {
        }

        public HttpStatusCode StatusCode { get; set; }

        /// <summary>
        /// Computed on each read from StatusCode: NotFound gives "Http status 404: NotFound", and
        /// the default value 0 gives "Http status 0: 0".
        /// </summary>
        public override string Message
        {
            get { return string.Format("Http status {0}: {1}", (int)StatusCode, StatusCode.ToString()); }
        }
    }
}
