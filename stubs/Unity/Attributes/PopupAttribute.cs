// Stand-in for the property-drawer collection's PopupAttribute: an inspector list of choices; it changes nothing.
using System;

[AttributeUsage(AttributeTargets.Field)]
public class PopupAttribute : Attribute
{
    public PopupAttribute(params object[] list) { }
}
