// Stand-in for the Boo script runtime: the conversions and operators the compiled scripts call.
using System;

namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        /// <summary>
        /// Returns the value when it already is of the type, its text for string, and for a
        /// delegate type a delegate of that type over the same target and method.
        /// </summary>
        public static object Coerce(object value, Type toType)
        {
            if (value == null || toType.IsInstanceOfType(value))
                return value;
            if (toType == typeof(string))
                return value.ToString();
            if (value is Delegate source && typeof(Delegate).IsAssignableFrom(toType))
                return Delegate.CreateDelegate(toType, source.Target, source.Method);
            throw new InvalidCastException("Cannot coerce " + value.GetType() + " to " + toType);
        }

        public static string op_Addition(string left, object right) => left + right;

        public static bool EqualityOperator(object left, object right) => Equals(left, right);

        public static int UnboxInt32(object value) => Convert.ToInt32(value);
    }
}
