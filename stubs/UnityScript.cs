// Stand-in for the UnityScript and Boo runtime members that the decompiled scripts call; not those runtimes.

namespace UnityScript.Lang
{
    public static class Extensions
    {
        public static int get_length(System.Array array) { return array.Length; }
    }
}

namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        // The scripts add a string to a value, which joins their texts.
        public static string op_Addition(object lhs, object rhs) { return string.Concat(lhs, rhs); }
    }
}
