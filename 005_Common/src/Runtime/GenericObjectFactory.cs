using System;

namespace Common.Runtime
{
    public static class GenericObjectFactory
    {
        /// <summary>
        /// Closes the open generic type over the given type arguments and constructs it with the
        /// given constructor arguments.
        /// </summary>
        public static object Create(Type genericType, Type[] typeArguments, object[] constructorArguments) =>
            Activator.CreateInstance(genericType.MakeGenericType(typeArguments), constructorArguments);
    }
}
