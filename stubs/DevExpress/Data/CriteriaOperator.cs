// Stands in for CriteriaOperator of DevExpress.Data, with only what 023 writes: the equality of a
// property with a string or a parameter ("FeedbackType == 'Applied'", "Oid == ?") and the aggregate
// Max of a property ("Max(PrincipleID)"). Parse builds the tree; the XPO stand-in evaluates it.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace DevExpress.Data.Filtering
{
    public abstract class CriteriaOperator
    {
        public static CriteriaOperator Parse(string criteria, params object[] parameters)
        {
            var parser = new Parser(criteria, parameters ?? new object[0]);
            CriteriaOperator result = parser.ParseExpression();
            parser.ExpectEnd();
            return result;
        }

        /// <summary>
        /// The operand's value for one object or stored row, whose members getValue reads by name.
        /// </summary>
        internal abstract object Evaluate(Func<string, object> getValue);

        /// <summary>
        /// Whether the object or row meets the criteria.
        /// </summary>
        internal bool Fit(Func<string, object> getValue)
        {
            return Equals(Evaluate(getValue), true);
        }

        private class Parser
        {
            private readonly string text;
            private readonly object[] parameters;
            private int position, parameterIndex;

            public Parser(string text, object[] parameters)
            {
                this.text = text;
                this.parameters = parameters;
            }

            public CriteriaOperator ParseExpression()
            {
                CriteriaOperator left = ParseOperand();
                SkipSpaces();
                if (string.CompareOrdinal(text, position, "==", 0, 2) == 0)
                {
                    position += 2;
                    return new BinaryOperator(left, ParseOperand());
                }
                return left;
            }

            public void ExpectEnd()
            {
                SkipSpaces();
                if (position < text.Length)
                    throw new FormatException("Unexpected '" + text.Substring(position) + "' in criteria '" + text + "'.");
            }

            private CriteriaOperator ParseOperand()
            {
                SkipSpaces();
                if (position >= text.Length)
                    throw new FormatException("Criteria '" + text + "' ends too early.");
                char c = text[position];
                if (c == '\'')
                    return new OperandValue(ReadString());
                if (c == '?')
                {
                    position++;
                    if (parameterIndex >= parameters.Length)
                        throw new FormatException("Criteria '" + text + "' has more parameters than values.");
                    return new OperandValue(parameters[parameterIndex++]);
                }
                string name = ReadName();
                SkipSpaces();
                if (position < text.Length && text[position] == '(')
                {
                    if (name != "Max")
                        throw new FormatException("Unknown function '" + name + "' in criteria '" + text + "'.");
                    position++;
                    SkipSpaces();
                    string property = ReadName();
                    SkipSpaces();
                    if (position >= text.Length || text[position] != ')')
                        throw new FormatException("Missing ')' in criteria '" + text + "'.");
                    position++;
                    return new AggregateOperand(property);
                }
                return new OperandProperty(name);
            }

            private string ReadName()
            {
                int start = position;
                while (position < text.Length && (char.IsLetterOrDigit(text[position]) || text[position] == '_'))
                    position++;
                if (position == start)
                    throw new FormatException("A name is expected at " + start + " in criteria '" + text + "'.");
                return text.Substring(start, position - start);
            }

            private string ReadString()
            {
                var value = new System.Text.StringBuilder();
                position++;
                while (true)
                {
                    if (position >= text.Length)
                        throw new FormatException("Unclosed string in criteria '" + text + "'.");
                    if (text[position] == '\'')
                    {
                        if (position + 1 < text.Length && text[position + 1] == '\'')
                        {
                            value.Append('\'');
                            position += 2;
                            continue;
                        }
                        position++;
                        return value.ToString();
                    }
                    value.Append(text[position++]);
                }
            }

            private void SkipSpaces()
            {
                while (position < text.Length && char.IsWhiteSpace(text[position]))
                    position++;
            }
        }
    }

    internal sealed class OperandProperty : CriteriaOperator
    {
        public OperandProperty(string propertyName)
        {
            PropertyName = propertyName;
        }

        public string PropertyName { get; }

        internal override object Evaluate(Func<string, object> getValue)
        {
            return getValue(PropertyName);
        }
    }

    internal sealed class OperandValue : CriteriaOperator
    {
        private readonly object value;

        public OperandValue(object value)
        {
            this.value = value;
        }

        internal override object Evaluate(Func<string, object> getValue)
        {
            return value;
        }
    }

    internal sealed class BinaryOperator : CriteriaOperator
    {
        private readonly CriteriaOperator left, right;

        public BinaryOperator(CriteriaOperator left, CriteriaOperator right)
        {
            this.left = left;
            this.right = right;
        }

        internal override object Evaluate(Func<string, object> getValue)
        {
            object a = left.Evaluate(getValue), b = right.Evaluate(getValue);
            bool same;
            if (a == null || b == null)
                same = a == null && b == null;
            else if (a is IConvertible && b is IConvertible && !(a is string) && !(b is string))
                same = Convert.ToDecimal(a, CultureInfo.InvariantCulture) == Convert.ToDecimal(b, CultureInfo.InvariantCulture);
            else
                same = Equals(a.ToString(), b.ToString());
            return same;
        }
    }

    /// <summary>
    /// Max of a property over the objects that a session evaluates it on.
    /// </summary>
    internal sealed class AggregateOperand : CriteriaOperator
    {
        public AggregateOperand(string propertyName)
        {
            PropertyName = propertyName;
        }

        public string PropertyName { get; }

        internal override object Evaluate(Func<string, object> getValue)
        {
            throw new InvalidOperationException("Max(" + PropertyName + ") is evaluated over a collection, by Session.Evaluate.");
        }

        internal object Aggregate(IEnumerable<Func<string, object>> rows)
        {
            object max = null;
            foreach (Func<string, object> row in rows)
            {
                object value = row(PropertyName);
                if (value != null && (max == null || Comparer<object>.Default.Compare(value, max) > 0))
                    max = value;
            }
            return max;
        }
    }
}
