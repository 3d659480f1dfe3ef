/*
 * Registers startup at login or deletes that task, and also has an asynchronous initialization
 * step.
 */
namespace ZenriDex.Core.Settings
{
    public interface ILoginRegistrationService : IAsyncInitializerService
    {
        void Register();

        void DeleteTask();
    }
}
