/*
 * Shape of the JSON body sent with a 400 reply; Newtonsoft fills the read-only properties through
 * the constructor.
 */
using Newtonsoft.Json;

namespace GarneNo.Rett
{
    public class ServerError
    {
        public ServerError(ErrorType error, string message)
        {
            Error = error;
            Message = message;
        }

        public ErrorType Error { get; }
        public string Message { get; }
    }
}
