// Stand-in for the TinyMvvm.Autofac package (not served): resolves through an Autofac container.
using Autofac;
using TinyMvvm.IoC;

namespace TinyMvvm.Autofac
{
    public class AutofacResolver : IResolver
    {
        readonly IContainer container;

        public AutofacResolver(IContainer container) => this.container = container;

        public T Resolve<T>() => container.Resolve<T>();
    }
}
