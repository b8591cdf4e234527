// Stand-in for Boo.Lang's list, which Profile.cs names: the package is not served, so a plain
// generic list stands in. Nothing else of Boo.Lang is here.
namespace Boo.Lang
{
    public class List<T> : System.Collections.Generic.List<T> { }
}
