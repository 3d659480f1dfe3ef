/*
 * Declares a legacy-install check plus two asynchronous uninstall operations, one returning an
 * UninstallResult.
 */
using System.Threading.Tasks;

namespace ZenriDex.Core
{
    public interface ILegacyUninstaller
    {
        Task<UninstallResult> Uninstall();
        bool IsLegacyInstalled();
        Task UninstallAndAnnotate();
    }
}
