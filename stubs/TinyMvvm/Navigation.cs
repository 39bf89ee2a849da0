// Stand-in for the TinyMvvm package (not served): navigation by view model name, and the resolver.
using System.Threading.Tasks;

namespace TinyMvvm
{
    public interface INavigationHelper
    {
        Task NavigateToAsync(string route);

        Task NavigateToAsync(string route, object parameter);
    }
}

namespace TinyMvvm.IoC
{
    public interface IResolver
    {
        T Resolve<T>();
    }

    public static class Resolver
    {
        static IResolver current;

        public static void SetResolver(IResolver resolver) => current = resolver;

        public static T Resolve<T>() => current.Resolve<T>();
    }
}
