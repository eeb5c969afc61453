// Plain stand-in for the Boo runtime's Boo.Lang.Runtime.RuntimeServices (used by scripts converted
// from UnityScript), not the real runtime: string concatenation, coercion and unboxing.
using System;

namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        public static string op_Addition(string lhs, string rhs)
        {
            return lhs + rhs;
        }

        public static string op_Addition(string lhs, object rhs)
        {
            return lhs + rhs;
        }

        public static object Coerce(object value, Type toType)
        {
            if (value == null || toType.IsInstanceOfType(value))
                return value;
            if (value is IConvertible)
                return Convert.ChangeType(value, toType);
            throw new InvalidCastException("Cannot coerce " + value.GetType() + " to " + toType);
        }

        public static int UnboxInt32(object value)
        {
            return Convert.ToInt32(value);
        }
    }
}
