using System;
using System.Linq.Expressions;

namespace Common.Linq
{
    /// <summary>
    /// Builds predicates by joining expressions over one shared parameter, so the result stays a
    /// plain expression tree that a LINQ provider can translate.
    /// </summary>
    public static class PredicateBuilder
    {
        public static Expression<Func<T, bool>> New<T>(bool defaultValue) => x => defaultValue;

        public static Expression<Func<T, bool>> And<T>(this Expression<Func<T, bool>> left, Expression<Func<T, bool>> right) =>
            Combine(left, right, Expression.AndAlso);

        public static Expression<Func<T, bool>> Or<T>(this Expression<Func<T, bool>> left, Expression<Func<T, bool>> right) =>
            Combine(left, right, Expression.OrElse);

        private static Expression<Func<T, bool>> Combine<T>(Expression<Func<T, bool>> left, Expression<Func<T, bool>> right,
            Func<Expression, Expression, BinaryExpression> merge)
        {
            var parameter = left.Parameters[0];
            var rightBody = new ReplaceParameter(right.Parameters[0], parameter).Visit(right.Body);
            return Expression.Lambda<Func<T, bool>>(merge(left.Body, rightBody), parameter);
        }

        private sealed class ReplaceParameter : ExpressionVisitor
        {
            private readonly ParameterExpression _from;
            private readonly ParameterExpression _to;

            public ReplaceParameter(ParameterExpression from, ParameterExpression to)
            {
                _from = from;
                _to = to;
            }

            protected override Expression VisitParameter(ParameterExpression node) => node == _from ? _to : base.VisitParameter(node);
        }
    }
}
