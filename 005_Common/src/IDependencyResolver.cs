using System;
using System.Collections.Generic;

namespace Common
{
    public interface IDependencyResolver
    {
        object GetService(Type type);
        IEnumerable<object> GetServices(Type type);
    }

    /// <summary>
    /// A resolver that also takes registrations; DependencyService hands it to DependencyResolver
    /// as the ambient service provider.
    /// </summary>
    public interface IDependencyService : IDependencyResolver, IServiceProvider
    {
        void Register<TFrom, TTo>(string name = null) where TFrom : class where TTo : class, TFrom;
        void Register(Type from, Type to, string name = null);
        void Register<T>(T implementation, string name = null) where T : class;
        void Register<T>(Func<IDependencyResolver, T> implementationFactory, string name = null) where T : class;
    }

    public interface IOrderable
    {
        int Index { get; set; }
    }

    public interface INumeric
    {
        Number Numeric { get; set; }
    }
}
