using System;  
using System.Linq;  

namespace LanroTra.Utility.Extentions
{
    public static class EnumExtensions  
    {  
        /// <summary>
        /// t must be an enum type. An enum with no values makes First throw.
        /// </summary>
        public static Enum GetRandomEnumValue(this Type t)  
        {  
            // Each value gets a random GUID as its sort key, so every value has an equal chance.
            return Enum.GetValues(t)   
                // cast to Enum  
                .Cast<Enum>()  
                // convert to list  
                .ToList()  
                // "shuffle" the list using a random GUID as the sort-key  
                .OrderBy(e => Guid.NewGuid())   
                // take the first item from the "randomly" sorted list  
                .First();  
        }  
    }
}
