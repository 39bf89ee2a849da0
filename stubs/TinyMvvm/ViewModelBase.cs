// Stand-in for the TinyMvvm package (not served): the view model base class the pages bind to.
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace TinyMvvm
{
    public abstract class ViewModelBase : INotifyPropertyChanged
    {
        // Lets view models write IoC.Resolver.Resolve<T>().
        protected static class IoC
        {
            public static class Resolver
            {
                public static T Resolve<T>() => global::TinyMvvm.IoC.Resolver.Resolve<T>();
            }
        }

        bool isBusy;

        public event PropertyChangedEventHandler PropertyChanged;

        public bool IsBusy
        {
            get => isBusy;
            set
            {
                Set(ref isBusy, value);
                RaisePropertyChanged(nameof(IsNotBusy));
            }
        }

        public bool IsNotBusy => !IsBusy;

        public INavigationHelper Navigation => global::TinyMvvm.IoC.Resolver.Resolve<INavigationHelper>();

        // The query of the navigation that showed the page, null when it carried none.
        public Dictionary<string, string> QueryParameters { get; set; }

        public object NavigationParameter { get; set; }

        public virtual Task Initialize() => Task.CompletedTask;

        public virtual Task OnAppearing() => Task.CompletedTask;

        protected void Set<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            field = value;
            RaisePropertyChanged(propertyName);
        }

        public void RaisePropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
