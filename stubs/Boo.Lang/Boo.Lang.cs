// Stand-in for Boo.Lang (the UnityScript runtime): ICallable and the RuntimeServices operators the scripts call.
using System;

namespace Boo.Lang
{
	public interface ICallable
	{
		object Call(object[] args);
	}
}

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static string op_Addition(string a, string b)
		{
			return a + b;
		}

		public static bool EqualityOperator(object a, object b)
		{
			return IsNumber(a) && IsNumber(b) ? Convert.ToDouble(a) == Convert.ToDouble(b) : Equals(a, b);
		}

		public static object Coerce(object value, Type type)
		{
			return Convert.ChangeType(value, type);
		}

		private static bool IsNumber(object o)
		{
			TypeCode c = Convert.GetTypeCode(o);
			return c >= TypeCode.SByte && c <= TypeCode.Decimal;
		}
	}
}
