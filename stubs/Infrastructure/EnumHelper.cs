/*
 * Stand-in for the shell's enum helpers (LANNOLOR.Amelia.Infrastructure.Interface.Enum): a description
 * attribute on enum fields, and the list of an enum's values with their descriptions that the combo
 * boxes bind to (ValueMember "Key", DisplayMember "Value").
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace LANNOLOR.Amelia.Infrastructure.Interface.Enum
{
    /// <summary>The text shown for an enum value.</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class EnumDescAttribute : Attribute
    {
        public EnumDescAttribute(string description)
        {
            Description = description;
        }

        public string Description { get; private set; }
    }

    public static class EnumHelper
    {
        /// <summary>
        /// The values of an enum type in declaration order, less the excluded ones, as
        /// KeyValuePair&lt;Enum, string&gt; of the value and its description (its name when it has none).
        /// </summary>
        public static IList ToList(Type enumType, params System.Enum[] excluded)
        {
            var list = new List<KeyValuePair<System.Enum, string>>();
            foreach (FieldInfo field in enumType.GetFields(BindingFlags.Public | BindingFlags.Static))
            {
                var value = (System.Enum)field.GetValue(null);
                if (excluded.Contains(value))
                    continue;
                var desc = (EnumDescAttribute)Attribute.GetCustomAttribute(field, typeof(EnumDescAttribute));
                list.Add(new KeyValuePair<System.Enum, string>(value, desc != null ? desc.Description : field.Name));
            }
            return list;
        }
    }
}
