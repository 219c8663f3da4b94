// Stand-in for Boo's runtime (Boo.Lang), which the UnityScript conversion left a call to: NuGet serves no Boo
// package here. Only the one method that enemyScript calls.
using System;

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		// True when the two values are equal; numbers are compared by value whatever their boxed type.
		public static bool EqualityOperator(object lhs, object rhs)
		{
			if (IsNumber(lhs) && IsNumber(rhs))
			{
				return Convert.ToDouble(lhs) == Convert.ToDouble(rhs);
			}
			return Equals(lhs, rhs);
		}

		static bool IsNumber(object value)
		{
			return value is sbyte || value is byte || value is short || value is ushort || value is int || value is uint
				|| value is long || value is ulong || value is float || value is double || value is decimal;
		}
	}
}
