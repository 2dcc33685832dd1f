// Stand-in for the Chloe package (not served here): turns lambda expressions into SQLite SQL.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace Chloe
{
    /// <summary>
    /// Collects the parameters of one statement and translates lambdas over an entity into SQL.
    /// Any part of a lambda that does not use the lambda's parameter is evaluated here, in .NET,
    /// and sent as a parameter; only the parts that read columns become SQL.
    /// </summary>
    internal sealed class SqlBuilder
    {
        public readonly List<KeyValuePair<string, object>> Params = new List<KeyValuePair<string, object>>();
        ParameterExpression row;

        static readonly Dictionary<ExpressionType, string> Ops = new Dictionary<ExpressionType, string>
        {
            { ExpressionType.Equal, "=" }, { ExpressionType.NotEqual, "<>" },
            { ExpressionType.LessThan, "<" }, { ExpressionType.LessThanOrEqual, "<=" },
            { ExpressionType.GreaterThan, ">" }, { ExpressionType.GreaterThanOrEqual, ">=" },
            { ExpressionType.Add, "+" }, { ExpressionType.Subtract, "-" }, { ExpressionType.Multiply, "*" },
            { ExpressionType.Divide, "/" }, { ExpressionType.Modulo, "%" },
        };

        public string Param(object value)
        {
            string name = "@p" + Params.Count;
            Params.Add(new KeyValuePair<string, object>(name, value));
            return name;
        }

        /// <summary>" WHERE (a) AND (b)", or "" when there are no conditions.</summary>
        public string Where(IEnumerable<LambdaExpression> conditions)
        {
            var parts = conditions.Select(c => "(" + Predicate(c) + ")").ToList();
            return parts.Count == 0 ? "" : " WHERE " + string.Join(" AND ", parts);
        }

        public string Predicate(LambdaExpression lambda)
        {
            row = lambda.Parameters[0];
            return Pred(lambda.Body);
        }

        /// <summary>A value expression, e.g. a column; part may be a piece of the lambda's body.</summary>
        public string Value(LambdaExpression lambda, Expression part = null)
        {
            row = lambda.Parameters[0];
            return Val(part ?? lambda.Body);
        }

        string Pred(Expression e)
        {
            if (!UsesRow(e))
                return Convert.ToBoolean(Eval(e)) ? "1=1" : "1=0";
            switch (e.NodeType)
            {
                case ExpressionType.AndAlso:
                case ExpressionType.OrElse:
                    var b = (BinaryExpression)e;
                    string op = e.NodeType == ExpressionType.AndAlso ? " AND " : " OR ";
                    return "(" + Pred(b.Left) + op + Pred(b.Right) + ")";
                case ExpressionType.Not:
                    return NotPred(((UnaryExpression)e).Operand);
                case ExpressionType.Equal:
                case ExpressionType.NotEqual:
                case ExpressionType.LessThan:
                case ExpressionType.LessThanOrEqual:
                case ExpressionType.GreaterThan:
                case ExpressionType.GreaterThanOrEqual:
                    return Compare((BinaryExpression)e);
                case ExpressionType.Call:
                    return Call((MethodCallExpression)e, false);
                default:
                    return Val(e) + " = 1"; // a bool column used as a condition
            }
        }

        string NotPred(Expression e) => e.NodeType == ExpressionType.Call ? Call((MethodCallExpression)e, true) : "NOT (" + Pred(e) + ")";

        static bool IsCondition(Expression e)
        {
            return e.NodeType == ExpressionType.Call || e.NodeType == ExpressionType.Not
                || e.NodeType == ExpressionType.AndAlso || e.NodeType == ExpressionType.OrElse
                || (Ops.ContainsKey(e.NodeType) && e.Type == typeof(bool));
        }

        string Compare(BinaryExpression b)
        {
            string op = Ops[b.NodeType];
            Expression col = UsesRow(b.Left) ? b.Left : b.Right;
            Expression other = col == b.Left ? b.Right : b.Left;
            if (UsesRow(other))
                return Val(b.Left) + " " + op + " " + Val(b.Right);

            object v = Eval(other);
            if (v == null)
            {
                // Like C#: "== null" finds NULLs, and an ordering against null is never true.
                if (b.NodeType == ExpressionType.Equal) return Val(col) + " IS NULL";
                if (b.NodeType == ExpressionType.NotEqual) return Val(col) + " IS NOT NULL";
                return "1=0";
            }
            if (v is bool && IsCondition(col))
            {
                // e.g. list.Contains(x.Id) == false
                bool want = (bool)v == (b.NodeType == ExpressionType.Equal);
                return want ? Pred(col) : NotPred(col);
            }
            string c = Val(col), p = Param(v);
            // Like C#: a NULL column is "not equal" to any value.
            if (b.NodeType == ExpressionType.NotEqual)
                return "(" + c + " <> " + p + " OR " + c + " IS NULL)";
            return col == b.Left ? c + " " + op + " " + p : p + " " + op + " " + c;
        }

        string Call(MethodCallExpression m, bool negate)
        {
            string name = m.Method.Name;
            string sql;
            if (m.Object != null && m.Object.Type == typeof(string) && m.Arguments.Count == 1
                && (name == "Contains" || name == "StartsWith" || name == "EndsWith"))
            {
                // Case-sensitive like C#, hence instr/substr rather than LIKE.
                string s = Val(m.Object), p = Val(m.Arguments[0]);
                if (name == "Contains") sql = "instr(" + s + ", " + p + ") > 0";
                else if (name == "StartsWith") sql = "instr(" + s + ", " + p + ") = 1";
                else sql = "substr(" + s + ", length(" + s + ") - length(" + p + ") + 1) = " + p;
                return negate ? "NOT (" + sql + ")" : sql;
            }
            if (name == "Contains")
            {
                // list.Contains(x.Col) or Enumerable.Contains(list, x.Col): IN over the list's values.
                Expression list = m.Object ?? m.Arguments[0];
                Expression item = m.Object != null ? m.Arguments[0] : m.Arguments[1];
                if (UsesRow(list) || !UsesRow(item))
                    throw Unsupported(m);
                var values = ((IEnumerable)Eval(list) ?? new object[0]).Cast<object>().Where(v => v != null).ToList();
                string col = Val(item);
                if (values.Count == 0)
                    return negate ? "1=1" : "1=0";
                string inList = col + (negate ? " NOT IN (" : " IN (") + string.Join(", ", values.Select(Param)) + ")";
                return negate ? "(" + inList + " OR " + col + " IS NULL)" : inList;
            }
            throw Unsupported(m);
        }

        string Val(Expression e)
        {
            if (!UsesRow(e))
                return Param(Eval(e));
            var member = e as MemberExpression;
            if (member != null)
            {
                if (member.Expression == row)
                {
                    var p = EntityMap.Get(row.Type).Column(member.Member.Name);
                    if (p == null)
                        throw new NotSupportedException(member.Member.Name + " is not a mapped column of " + row.Type.Name);
                    return EntityMap.Quote(p.Name);
                }
                if (member.Member.Name == "Length" && member.Expression.Type == typeof(string))
                    return "length(" + Val(member.Expression) + ")";
                if (member.Member.Name == "Value" && Nullable.GetUnderlyingType(member.Expression.Type) != null)
                    return Val(member.Expression);
            }
            if (e.NodeType == ExpressionType.Convert || e.NodeType == ExpressionType.ConvertChecked)
                return Val(((UnaryExpression)e).Operand);
            var b = e as BinaryExpression;
            if (b != null && Ops.ContainsKey(e.NodeType) && e.Type != typeof(bool))
            {
                string op = e.NodeType == ExpressionType.Add && e.Type == typeof(string) ? "||" : Ops[e.NodeType];
                return "(" + Val(b.Left) + " " + op + " " + Val(b.Right) + ")";
            }
            if (e.Type == typeof(bool) && IsCondition(e))
                return "(" + Pred(e) + ")"; // SQLite comparisons yield 0 or 1
            throw Unsupported(e);
        }

        static Exception Unsupported(Expression e) => new NotSupportedException("The Chloe stand-in cannot translate this to SQL: " + e);

        bool UsesRow(Expression e)
        {
            var finder = new ParameterFinder(row);
            finder.Visit(e);
            return finder.Found;
        }

        /// <summary>Evaluates an expression that does not read the row; member chains without compiling.</summary>
        static object Eval(Expression e)
        {
            var constant = e as ConstantExpression;
            if (constant != null)
                return constant.Value;
            var member = e as MemberExpression;
            if (member != null)
            {
                object target = member.Expression == null ? null : Eval(member.Expression);
                if (target == null && member.Expression != null)
                    throw new NullReferenceException("Null reference while evaluating " + e);
                var field = member.Member as FieldInfo;
                return field != null ? field.GetValue(target) : ((PropertyInfo)member.Member).GetValue(target);
            }
            var convert = e as UnaryExpression;
            if (convert != null && convert.NodeType == ExpressionType.Convert
                && (Nullable.GetUnderlyingType(e.Type) == convert.Operand.Type || e.Type == typeof(object)))
                return Eval(convert.Operand); // boxing to T? or object keeps the value as it is
            return Expression.Lambda<Func<object>>(Expression.Convert(e, typeof(object))).Compile()();
        }

        sealed class ParameterFinder : ExpressionVisitor
        {
            readonly ParameterExpression target;
            public bool Found;
            public ParameterFinder(ParameterExpression target) { this.target = target; }

            protected override Expression VisitParameter(ParameterExpression node)
            {
                Found |= node == target;
                return node;
            }
        }
    }
}
