// Stand-in for the Boo runtime (Boo.Lang.Runtime.RuntimeServices) that scripts converted from
// UnityScript call for equality and string concatenation.
namespace Boo.Lang.Runtime;

public static class RuntimeServices
{
    public static bool EqualityOperator(object lhs, object rhs) => Equals(lhs, rhs);

    public static string op_Addition(string lhs, object rhs) => lhs + rhs;
}
