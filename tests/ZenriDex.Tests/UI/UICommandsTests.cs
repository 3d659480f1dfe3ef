/*
 * Checks that commands aimed at the UI process reach its windows and tray. The UI part's container
 * is built with the UI commands implementation module and a recorder standing in for both the
 * window controller and the notifier. A recipe run is published on the UI's bus and a notify
 * request is sent from the core's bus. The order of the recorded calls shows that both were
 * carried out.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading.Tasks;
using Caliburn.Micro;
using Xunit;
using ZenriDex.Core;
using ZenriDex.Core.Commands;
using ZenriDex.Core.Commands.UI;
using ZenriDex.Core.Communication;
using ZenriDex.Core.Communication.Messages;
using ZenriDex.Core.Events;
using ZenriDex.Core.IoC;
using ZenriDex.Core.Recipes;
using ZenriDex.Core.Settings;

namespace ZenriDex.Tests.UI
{
    public class UICommandsTests : HubTestBase
    {
        /// <summary>The windows and the tray of the UI process, which WPF would show.</summary>
        private class Windows : IWindowController, INotifyUser
        {
            /// <summary>
            /// A concurrent queue, since calls may arrive from message-handling threads; it keeps
            /// arrival order for the final comparison.
            /// </summary>
            public readonly ConcurrentQueue<string> Calls = new ConcurrentQueue<string>();

            public void Open(UIWindow window) => Calls.Enqueue("open " + window);

            public void Close(UIWindow window) => Calls.Enqueue("close " + window);

            public void ShowMessage(string title, string text, Severity severity) => Calls.Enqueue($"{severity}: {title}, {text}");
        }

        [Fact]
        public async Task RecipesAndRequestsReachTheWindowsAndTrayOfTheUIProcess()
        {
            var core = (await StartCore()).GetInstance<IMessageBus>();
            var windows = new Windows();
            // The UI process's container as its start builds it, with its services started.
            var ui = await Start(ApplicationPart.UserInterface, c => c.Use<UICommandsImplementationModule>()
                .Instance<IWindowController>(windows).Instance<INotifyUser>(windows));
            // Resolving EventDriver creates it, which has to happen before messages are published.
            ui.GetInstance<EventDriver>();
            var bus = ui.GetInstance<IMessageBus>();

            // PublishWait returns a task that completes with the RecipeExecutedResponse, which
            // Bounded waits on with a time limit.
            var recipe = bus.PublishWait<RecipeExecutedResponse>(new ExecuteRecipeMessage("Settings", "keyboard:hotkey"));
            await Bounded(recipe);
            Assert.True(recipe.Result.Success);
            var notify = new NotifyCommand.Request { Title = "Regions", Text = "Applied", Severity = Severity.Warning };
            // The request goes out from the core's bus and must be answered by the UI part within
            // Timeout.
            var response = core.RequestOne<NotifyCommand.Request, CommandResponse>(notify, Timeout);
            await Bounded(response);
            Assert.IsType<NotifyCommand.Result>(response.Result.Result);

            // The window opens before the tray message; the notification text is built as
            // severity, then title and text.
            Assert.Equal(new[] { "open Settings", "Warning: Regions, Applied" }, windows.Calls.ToArray());
        }
    }
}
