/*
 * Returns the text after the last dot of a type name, e.g. System.Int32 gives Int32; a name with
 * no dot comes back whole.
 */
using System;

namespace LanroTra.Utility.Extentions
{
    public static class StringExtentions
    {
        public static string GetLastType(this string fullTypeName)
        {
            var splittedTypeName = fullTypeName.Split('.');

            return splittedTypeName[splittedTypeName.Length - 1];
        }
    }
}
