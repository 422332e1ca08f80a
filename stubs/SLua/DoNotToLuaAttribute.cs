// Stand-in for SLua's attribute that keeps a class out of the generated Lua bindings; no binding
// generator runs here, so the attribute only marks the class.
using System;

namespace SLua
{
    [AttributeUsage(AttributeTargets.All)]
    public class DoNotToLuaAttribute : Attribute
    {
    }
}
