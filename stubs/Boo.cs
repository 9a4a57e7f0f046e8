// Stand-in for Boo's runtime (Boo.Lang is not served here): only the string addition the scripts call.
namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static string op_Addition (string left, object right) { return left + right; }
	}
}
