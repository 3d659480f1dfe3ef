using System;
using System.Linq.Expressions;
using System.Reflection;

namespace ZenriDex.Core
{
    public static class ExpressionExtensions
    {
        /// <summary>
        /// The property that a selector such as <c>c =&gt; c.Behavior</c> or
        /// <c>c =&gt; c.Behavior.Snap</c> ends in; a value-type property boxed to object is
        /// unwrapped first.
        /// </summary>
        public static PropertyInfo GetPropertyInfo<TSource, TProperty>(this Expression<Func<TSource, TProperty>> selector)
        {
            var body = selector.Body is UnaryExpression conversion ? conversion.Operand : selector.Body;

            if (body is MemberExpression member && member.Member is PropertyInfo property)
            {
                return property;
            }

            throw new ArgumentException($"Expression '{selector}' does not select a property of {typeof(TSource).Name}.");
        }
    }
}
