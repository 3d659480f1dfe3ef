/*
 * Runs license:status by asking the shared LicenseManager for its current licence. The answer is
 * wrapped in a Result whose text depends on whether a licence came back.
 */
using System.Threading.Tasks;
using GarneNo.Rett;
using ZenriDex.Core.Licensing;

namespace ZenriDex.Core.Commands.License
{
    [CommandImplementation("license:status")]
    internal class StatusCommand : CommandBase<StatusCommand.Request, StatusCommand.Result>
    {
        private readonly LicenseManager<SoftwareLicense> _licenseManager;

        public StatusCommand(LicenseManager<SoftwareLicense> licenseManager)
        {
            _licenseManager = licenseManager;
        }

        protected override async Task<Result> Execute(Request request)
        {
            var license = await _licenseManager.GetCurrentLicense();
            return new Result { License = license };
        }

        public class Request : CommandRequest
        {
            public override string CommandName { get; set; } = "license:status";
        }

        public class Result : CommandResult
        {
            /// <summary>
            /// Nullable: a null License is how the Result records that no current licence was
            /// returned.
            /// </summary>
            public SoftwareLicense? License { get; set; }

            public override string ToString()
            {
                // With a licence, the success text is filled with RegisteredTo; with null, the
                // fixed failure text is used, so ToString never dereferences a null License.
                if (License != null)
                {
                    return string.Format(StatusCommandStrings.ResponseStringSuccess, License.RegisteredTo);
                }
                return StatusCommandStrings.ResponseStringFailure;
            }
        }
    }
}
