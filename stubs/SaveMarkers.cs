// Stand-ins for the save system's markers; the save system that reads them is not part of this code.
using System;

[AttributeUsage(AttributeTargets.Field)]
public class SerializeThisAttribute : Attribute
{
}

[AttributeUsage(AttributeTargets.Class)]
public class DoNotSerializePublicAttribute : Attribute
{
}
