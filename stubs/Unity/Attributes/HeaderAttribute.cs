// Stand-in for the property-drawer collection's HeaderAttribute: an inspector heading with a note; it changes nothing.
using System;

[AttributeUsage(AttributeTargets.Field)]
public class HeaderAttribute : Attribute
{
    public HeaderAttribute(string header, string text) { }
}
