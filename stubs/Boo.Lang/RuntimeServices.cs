// Stand-in for the Boo.Lang runtime (not served by NuGet): the two RuntimeServices helpers that
// options.cs calls, and the Boo.Lang namespace that setDead.cs imports.
namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		/// <summary>Boo's == on two boxed values: equal when both are null or their values are equal.</summary>
		public static bool EqualityOperator(object lhs, object rhs)
		{
			if (lhs == null || rhs == null) return lhs == rhs;
			if (lhs is System.IConvertible && rhs is System.IConvertible && !(lhs is string) && !(rhs is string))
				return System.Convert.ToDouble(lhs) == System.Convert.ToDouble(rhs);
			return lhs.Equals(rhs);
		}

		/// <summary>Boo's + on two strings: their concatenation.</summary>
		public static string op_Addition(string lhs, string rhs)
		{
			return lhs + rhs;
		}
	}
}

namespace Boo.Lang
{
	internal static class Builtins { }
}
