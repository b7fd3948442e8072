/*
 * Inspector attribute holding an optional enumName string for a property drawer.
 */
using UnityEngine;
public class EnumFlagAttribute : PropertyAttribute
{
    public string enumName;

    public EnumFlagAttribute() { }

    public EnumFlagAttribute(string name)
    {
        enumName = name;
    }
}
