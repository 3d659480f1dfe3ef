/*
 * Runs license:remove by awaiting the shared ILicenseStorage's Remove. It returns a Result that
 * carries no data, and that Result's text is always the fixed RemoveCommandStrings response.
 */
using System.Threading.Tasks;
using GarneNo.Rett;
using Serilog;

namespace ZenriDex.Core.Commands.License
{
    [CommandImplementation("license:remove")]
    internal class RemoveCommand : CommandBase<RemoveCommand.Request, RemoveCommand.Result>
    {
        private readonly ILicenseStorage _licenseStorage;

        public RemoveCommand(ILicenseStorage licenseStorage)
        {
            _licenseStorage = licenseStorage;
        }

        protected override async Task<Result> Execute(Request request)
        {
            // The request has no parameters, so nothing is read from it before removal.
            await _licenseStorage.Remove();

            return new Result
            {
            };
        }

        public class Request : CommandRequest
        {
            public override string CommandName { get; set; } = "license:remove";
        }

        public class Result : CommandResult
        {
            public override string ToString() => RemoveCommandStrings.ResponseString;
        }
    }
}
