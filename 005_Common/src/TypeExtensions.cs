using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Common
{
    public static class TypeExtensions
    {
        /// <summary>
        /// True when the type is, implements or derives from a closed form of the open generic
        /// type, such as List&lt;int&gt; for IEnumerable&lt;&gt;.
        /// </summary>
        public static bool IsAssignableToGenericType(this Type type, Type genericType)
        {
            for (var current = type; current != null; current = current.GetTypeInfo().BaseType)
            {
                if (current.IsGenericType && current.GetGenericTypeDefinition() == genericType) return true;
            }

            return type.GetTypeInfo().ImplementedInterfaces.Any(x => x.IsGenericType && x.GetGenericTypeDefinition() == genericType);
        }
    
        /// <summary>
        /// The base classes of the type, nearest first, followed by all its interfaces.
        /// </summary>
        public static IEnumerable<Type> GetParentTypes(this Type type)
        {
            for (var current = type.GetTypeInfo().BaseType; current != null; current = current.GetTypeInfo().BaseType)
                yield return current;

            foreach (var implemented in type.GetTypeInfo().ImplementedInterfaces)
                yield return implemented;
        }
    }
}
