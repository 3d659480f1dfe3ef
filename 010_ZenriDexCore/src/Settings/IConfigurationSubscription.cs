/*
 * Returned by SubscribeTo; raises Changed for the values it was subscribed to.
 */
using System;

namespace ZenriDex.Core.Settings
{
    public interface IConfigurationSubscription
    {
        event EventHandler Changed;
    }
}
