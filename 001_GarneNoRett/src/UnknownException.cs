/*
 * Raised for server replies that match no handled case, keeping the HTTP status and reason phrase;
 * it is not a LicenseException.
 */
namespace GarneNo.Rett
{
    using System;
    using System.Net;

    public class UnknownException : Exception
    {
        /// <summary>
        /// The message shows the status by enum name, for example BadRequest, followed by the
        /// quoted reason text.
        /// </summary>
        public UnknownException(HttpStatusCode statusCode, string serverMessage) : base(string.Format("Something went wrong when validating the license key online. Server responded HTTP {0}: '{1}'", statusCode, serverMessage))
        {
            StatusCode = statusCode;
            ServerMessage = serverMessage;
        }

        public HttpStatusCode StatusCode { get; }
        public string ServerMessage { get; }
    }
}
