/*
 * Runs the license:apply command: the request's Key goes to the shared LicenseManager, and the
 * licence that ApplyLicense returns becomes the Result. The Result's text is the
 * ApplyCommandStrings response filled with the licence's RegisteredTo.
 */
using System.Threading.Tasks;
using GarneNo.Rett;
using ZenriDex.Core.Licensing;

namespace ZenriDex.Core.Commands.License
{
    [CommandImplementation("license:apply")]
    internal class ApplyCommand : CommandBase<ApplyCommand.Request, ApplyCommand.Result>
    {
        private readonly LicenseManager<SoftwareLicense> _licenseManager;

        public ApplyCommand(LicenseManager<SoftwareLicense> licenseManager)
        {
            _licenseManager = licenseManager;
        }

        protected override async Task<Result> Execute(Request request)
        {
            // Key is nullable and is passed on unchecked here.
            var license = await _licenseManager.ApplyLicense(request.Key);
            return new Result { License = license };
        }

        public class Request : CommandRequest
        {
            public override string CommandName { get; set; } = "license:apply";

            [Parameter]
            public string? Key { get; set; }
        }

        public class Result : CommandResult
        {
            public SoftwareLicense License { get; set; }

            /// <summary>
            /// Reads License.RegisteredTo, so this needs the License that Execute sets.
            /// </summary>
            public override string ToString() => string.Format(ApplyCommandStrings.ResponseString, License.RegisteredTo);
        }
    }
}
