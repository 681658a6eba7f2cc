/*
 * Reads the first attribute of type T on an enum value's member, or returns null when that member
 * has no such attribute.
 */
using System;
using System.Linq;

namespace CamtasiaRecorder.Extensions
{
    public static class EnumExtension
    {
        public static T GetAttributeOfType<T>(this Enum enumVal) where T : Attribute
        {
            var type = enumVal.GetType();
            // Keeps only the member declared on the enum type itself.
            var memInfo = type.GetMember(enumVal.ToString()).FirstOrDefault(m => m.DeclaringType == type);
            var attributes = memInfo.GetCustomAttributes(typeof(T), false);
            return (attributes.Length > 0) ? (T)attributes[0] : null;
        }
    }
}
