// Stand-in for the Il2CppDummyDll attributes that the dumped engine file WWW.cs carries (not the dumper's code; only what WWW.cs uses).
using System;

namespace Il2CppDummyDll;

[AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
public class AttributeAttribute : Attribute
{
    public string Name;
    public string RVA;
    public string Offset;
}

[AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
public class AddressAttribute : Attribute
{
    public string RVA;
    public string Offset;
    public string VA;
    public string Slot;
}

[AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
public class FieldOffsetAttribute : Attribute
{
    public string Offset;
}
