// Stand-in of the maker's library Evlevel.Common (not to be had): the expression extensions the parts call, written from their callers.
using System;
using System.Linq.Expressions;

namespace Evlevel.Common.Extensions
{
    public static class ExpressionExtensions
    {
        /// <summary>The name of the property that the lambda reads (x => x.Name gives "Name"; x => x.A.B gives "B").</summary>
        public static string PropertyName<T>(this Expression<Func<T, object>> expression)
        {
            return MemberName(expression);
        }

        /// <summary>The name of the property that the lambda reads.</summary>
        public static string PropertyName<T, TResult>(this Expression<Func<T, TResult>> expression)
        {
            return MemberName(expression);
        }

        private static string MemberName(LambdaExpression expression)
        {
            var body = expression.Body;
            while (body is UnaryExpression unary && (unary.NodeType == ExpressionType.Convert || unary.NodeType == ExpressionType.ConvertChecked))
            {
                body = unary.Operand;
            }

            var member = body as MemberExpression;
            if (member == null)
            {
                throw new ArgumentException("The expression does not read a property: " + expression, nameof(expression));
            }

            return member.Member.Name;
        }
    }
}
