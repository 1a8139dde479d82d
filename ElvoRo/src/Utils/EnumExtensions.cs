/*
 * Extension methods that read attribute metadata from an enum value's field. GetDescription looks
 * up the field by the value's name and returns the text of its Description attribute.
 * GetDisplayName reads the field's Display attribute and returns that attribute's description
 * text.
 */
using System.ComponentModel;
using System;
using System.Linq;
using System.Reflection;
using System.ComponentModel.DataAnnotations;

namespace ElvoRo.Utils
{
    public static class EnumDescriptionExtensionMethod
    {
        public static string GetDescription(this Enum value)
        {
            Type type = value.GetType();
            // Enum.GetName returns null for a value that matches no declared member, such as an
            // integer cast to the enum, so such values end with null.
            string? name = Enum.GetName(type, value);
            if (name != null)
            {
                FieldInfo? field = type.GetField(name);
                if (field != null)
                {
                    if (Attribute.GetCustomAttribute(field,
                        typeof(DescriptionAttribute)) is DescriptionAttribute attr)
                        return attr.Description;
                }
            }
            return null;
        }

        public static string GetDisplayName(this Enum value)
		{
			try
			{
				// Returns "unknown" when no member matches or the description is null, and an
				// empty string if any step of the lookup throws.
				return value.GetType().GetMember(value.ToString()).FirstOrDefault()
					?.GetCustomAttribute<DisplayAttribute>().GetDescription() ?? "unknown";
			}
			catch
			{
				return string.Empty;
            }
		}
	}
}
