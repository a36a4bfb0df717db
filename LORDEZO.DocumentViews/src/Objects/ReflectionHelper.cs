using System;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Reflection;

namespace LORDEZO.DocumentViews.Objects
{
    /// <summary>
    /// Represents the reflection helper class.
    /// </summary>
    public static class ReflectionHelper
    {
        /// <summary>
        /// Walks up the base types, because GetProperty does not return private properties declared
        /// on base classes.
        /// </summary>
        private static PropertyInfo GetPropertyInfo(Type type, string propertyName)
        {
            PropertyInfo propInfo = null;
            // The result of this call is not used.
            type.GetProperties(BindingFlags.Instance | BindingFlags.NonPublic);
            
            // Walk up the type hierarchy until the property is found
            do
            {
                // Returns null when no type in the chain declares the property.
                propInfo = type.GetProperty(propertyName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
                type = type.BaseType;
            } while (propInfo == null && type != null);
            
            return propInfo;
        }
        /// <summary>
        /// This methodology gets a property value.
        /// </summary>
        /// <param name="obj">The object whose property is read.</param>
        /// <param name="propertyName">The name of the property.</param>        
        /// <returns>The value of the property.</returns>
        public static object GetPropertyValue(this object obj, string propertyName)
        {
            // Null objects throw rather than returning null, so callers can tell a null value
            // apart from a null object.
            if (obj == null)
                throw new ArgumentNullException("obj");

            Type objType = obj.GetType();

            PropertyInfo propInfo = GetPropertyInfo(objType, propertyName);

            if (propInfo == null)
                throw new ArgumentOutOfRangeException("propertyName", string.Format("Couldn't find property {0} in type {1}", propertyName, objType.FullName));

            return propInfo.GetValue(obj, null);
        }
        /// <summary>
        /// This methodology sets a property value.
        /// </summary>
        /// <param name="obj">The object whose property is set.</param>
        /// <param name="propertyName">The name of the property.</param>        
        /// <param name="val">The value to assign.</param>
        public static void SetPropertyValue(this object obj, string propertyName, object val)
        {
            if (obj == null)
                throw new ArgumentNullException("obj");

            Type objType = obj.GetType();

            PropertyInfo propInfo = GetPropertyInfo(objType, propertyName);

            // A missing property throws instead of silently ignoring the write.
            if (propInfo == null)
                throw new ArgumentOutOfRangeException("propertyName", string.Format("Couldn't find property {0} in type {1}", propertyName, objType.FullName));
            
            propInfo.SetValue(obj, val, null);
        }
    }
}
