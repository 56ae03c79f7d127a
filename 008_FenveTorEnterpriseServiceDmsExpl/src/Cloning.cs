/*
 * Extension method that returns a new list holding a fresh PropertyDefinition built from each
 * element of the given list, in the same order.
 */
using System.Collections.Generic;
using FenveTor.Explorer.Common.BusinessObjects;

public static class Cloning
{
    public static List<PropertyDefinition> Clone(this List<PropertyDefinition> list)
    {
        var result = new List<PropertyDefinition>();
        foreach (var pd in list)
        {
            result.Add(new PropertyDefinition(pd));
        }

        return result;
    }
}
