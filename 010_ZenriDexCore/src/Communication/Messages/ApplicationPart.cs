/*
 * Identifies which part of the application sent a message; IMessage.Sender holds this value.
 */
namespace ZenriDex.Core.Communication.Messages
{
    public enum ApplicationPart
    {
        Core = 0,
        CompanionX86 = 1,
        CompanionX64 = 2,
        UserInterface = 3,
        CommandLine = 4,
        Server = 5
    }
}
