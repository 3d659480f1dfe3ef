/*
 * Connects the native hook to the app. Window messages from the message source go straight to the
 * handler dispatcher. The Enabled property installs the hook on the source's window handle or
 * removes it. Bus messages can toggle the hook or remove it on exit, and each state change made
 * through Enabled is announced with a HookChangedMessage.
 */
using System;
using System.ComponentModel;
using Serilog;
using ZenriDex.Core.Communication;
using ZenriDex.Core.Communication.Messages;
using ZenriDex.Core.Native;
using ZenriDex.Companion.MessageHandlers;
using ZenriDex.Core.Settings;

namespace ZenriDex.Companion.Hook
{
    internal class HookController : IHookController, IHandleMessage<EnableHookMessage>, IHandleMessage<ExitMessage>
    {
        private readonly IWindowMessageSource _messageSource;
        private readonly WindowMessageHandlerDispatcher _dispatcher;
        private readonly IMessageBus _bus;
        private readonly ILogger _logger;
        private readonly IHookMethods _hook;
        private bool _isHooked;

        public HookController(IWindowMessageSource messageSource, WindowMessageHandlerDispatcher dispatcher, IMessageBus bus, ILogger logger, IHookMethods hook)
        {
            _messageSource = messageSource;
            _dispatcher = dispatcher;
            _bus = bus;
            _logger = logger;
            _hook = hook;

            // Subscribing in the constructor means the instance starts forwarding and handling
            // messages as soon as it is built.
            _messageSource.WindowMessage += MessageSourceOnWindowMessage;

            _bus.Subscribe<EnableHookMessage>(this);
            _bus.Subscribe<ExitMessage>(this);
        }

        public bool Enabled
        {
            get => _isHooked;
            set
            {
                // Only real transitions act. Setting the current value again neither calls the
                // hook nor publishes anything.
                if (!_isHooked && value)
                {
                    _hook.SetHook(_messageSource.WindowHandle);
                    _isHooked = true;
                    _bus.Publish(new HookChangedMessage(_isHooked));
                    _logger.Information("Enabled hook");
                }
                else if (_isHooked && !value)
                {
                    // A failure to clear is logged, but the hook still counts as disabled, so the
                    // state and the published message both become false.
                    try
                    {
                        _hook.ClearHook();
                    }
                    catch (Exception e)
                    {
                        _logger.Error(e, "Failed to clear hook");
                    }
                    _isHooked = false;
                    _bus.Publish(new HookChangedMessage(_isHooked));
                    _logger.Information("Disabled hook");
                }
            }
        }

        public void HandleMessage(EnableHookMessage message)
        {
            Enabled = message.Enable;
        }

        public void HandleMessage(ExitMessage message)
        {
            // Clears without checking whether a hook is set, without catching errors and without
            // publishing a HookChangedMessage.
            _hook.ClearHook();
            _isHooked = false;
            _logger.Information("Disabled hook because of exit");
        }

        private void MessageSourceOnWindowMessage(object sender, System.Windows.Forms.Message message)
        {
            _dispatcher.Dispatch(message);
        }
    }
}
