/*
 * Reports back to a request, identified by its Guid, how many recipe commands ran and whether the
 * run succeeded.
 */
using ZenriDex.Core.Communication.Messages;
using System;

namespace ZenriDex.Core.Recipes
{
    public class RecipeExecutedResponse : Response
    {
        /// <summary>
        /// Chains to the two-argument constructor, then stores the exception and marks the response
        /// failed.
        /// </summary>
        public RecipeExecutedResponse(Guid responseTo, int commandsExecuted, Exception exception) : this(responseTo, commandsExecuted)
        {
            Exception = exception;
            Success = false;
        }

        /// <summary>
        /// Stays true unless the exception constructor runs or a caller sets it.
        /// </summary>
        public bool Success { get; set; } = true;

        public RecipeExecutedResponse(Guid responseTo, int commandsExecuted)
        {
            CommandsExecuted = commandsExecuted;
            InResponseTo = responseTo;
        }

        public RecipeExecutedResponse()
        {
        }

        public int CommandsExecuted { get; set; }
        public Exception Exception { get; set; }
    }
}
