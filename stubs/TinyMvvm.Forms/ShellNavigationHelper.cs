// Stand-in for the TinyMvvm.Forms package (not served): Shell navigation where a view model's name
// is the route of its page.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace TinyMvvm.Forms
{
    public class ShellNavigationHelper : INavigationHelper
    {
        static bool arriving;
        static Dictionary<string, string> arrivalQuery;
        static object arrivalParameter;

        public void RegisterViewsInAssembly(Assembly assembly)
        {
            foreach (var type in assembly.GetTypes())
            {
                var baseType = type.BaseType;
                if (!type.IsAbstract && baseType != null && baseType.IsGenericType && baseType.GetGenericTypeDefinition() == typeof(ShellViewBase<>))
                {
                    Routing.RegisterRoute(baseType.GetGenericArguments()[0].Name, type);
                }
            }
        }

        public Task NavigateToAsync(string route) => NavigateToAsync(route, null);

        public Task NavigateToAsync(string route, object parameter)
        {
            var parts = route.Split(new[] { '?' }, 2);
            arrivalQuery = parts.Length < 2 ? null : parts[1].Split('&')
                .Select(pair => pair.Split(new[] { '=' }, 2))
                .ToDictionary(pair => pair[0], pair => Uri.UnescapeDataString(pair.Length > 1 ? pair[1] : ""));
            arrivalParameter = parameter;
            arriving = true;
            return Shell.Current.GoToAsync(route);
        }

        internal static bool TakeArrival(out Dictionary<string, string> query, out object parameter)
        {
            query = arrivalQuery;
            parameter = arrivalParameter;
            var arrived = arriving;
            arriving = false;
            return arrived;
        }
    }
}
