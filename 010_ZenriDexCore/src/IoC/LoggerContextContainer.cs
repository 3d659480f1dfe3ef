/*
 * Subclasses Caliburn.Micro's SimpleContainer so that each constructed type receives loggers
 * scoped to itself.
 */
using Caliburn.Micro;
using Serilog;
using System.Linq;

namespace ZenriDex.Core.IoC
{
    public class LoggerContextContainer : SimpleContainer
    {
        protected override object ActivateInstance(System.Type type, object[] args)
        {
            var usedArgs = args.Select(arg =>
            {
                // ForContext(type) tags the logger's events with the type being created; every
                // other argument passes through unchanged.
                if (arg is ILogger logger) return logger.ForContext(type);
                return arg;
            }).ToArray();

            return base.ActivateInstance(type, usedArgs);
        }
    }
}
