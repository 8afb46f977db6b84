/*
 * Builds "TypeName_ValueName" strings for every member of Enum1 and Enum2, and can turn such a
 * string back into an enum value.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class EnumBulder : MonoBehaviour
{
    public List<string> getCombinedEnum()
    {
        List<string> strs = new List<string>();
        strs.AddRange(AddEnumValuesToString<Enum1>());
        strs.AddRange(AddEnumValuesToString<Enum2>());
        return strs;
    }

    List<string> AddEnumValuesToString<T>()
    {
        List<string> strs = new List<string>();

        string[] names = Enum.GetNames(typeof(T));

        foreach (var name in names)
        {

            strs.Add(typeof(T).ToString() + "_" + name);
        }
        return strs;
    }

    public Enum GetEnumValueFromString<T>(string needKey, List<string> collection)
    {
        foreach (string str in collection)
        {
            // The string equal to needKey is split at its first underscore. The first piece must
            // equal typeof(T).ToString() and the rest is parsed as the member name, so
            // "Enum2_Val_Biba" gives Enum2.Val_Biba; null comes back when nothing matches.
            string[] typeAndValueName = str.Split(new char[] { '_' }, 2);
            if (str.Equals(needKey) && typeAndValueName[0].Equals(typeof(T).ToString()))
            {
                return Enum.Parse(typeof(T), typeAndValueName[1]) as Enum;
            }
        }
        return null;
    }
}
