// Stand-in for Xamarin.Forms (not served here): application, pages, navigation stack, tabs and
// toolbar items. A page shown gets OnAppearing; alerts go to the host (stubs/Host).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Stubs;

namespace Xamarin.Forms
{
    public enum ToolbarItemOrder { Default, Primary, Secondary }

    public class ToolbarItem : Element
    {
        readonly Action activated;

        public ToolbarItem() { }

        public ToolbarItem(string name, string icon, Action activated, ToolbarItemOrder order = ToolbarItemOrder.Default, int priority = 0)
        {
            Text = name;
            Icon = icon;
            this.activated = activated;
            Order = order;
            Priority = priority;
        }

        public string Text { get; set; }
        public FileImageSource Icon { get; set; }
        public ToolbarItemOrder Order { get; set; }
        public int Priority { get; set; }
        public bool IsDestructive { get; set; }
        public event EventHandler Clicked;

        /// <summary>Raised by the host when the user touches the item.</summary>
        public void Activate()
        {
            activated?.Invoke();
            Clicked?.Invoke(this, EventArgs.Empty);
        }
    }

    public interface INavigation
    {
        Task PushAsync(Page page);
        Task<Page> PopAsync();
        Task PopToRootAsync();
    }

    public class Page : VisualElement
    {
        public string Title { get; set; }
        public FileImageSource Icon { get; set; }
        public bool IsBusy { get; set; }
        public IList<ToolbarItem> ToolbarItems { get; } = new List<ToolbarItem>();

        /// <summary>
        /// Null here when no NavigationPage is above the page; in Xamarin.Forms Navigation is never
        /// null.
        /// </summary>
        public INavigation Navigation
        {
            get
            {
                for (Element e = Parent; e != null; e = e.Parent)
                    if (e is NavigationPage navigation) return navigation;
                return null;
            }
        }

        protected virtual void OnAppearing() { }
        protected virtual void OnDisappearing() { }

        /// <summary>Called when the page is shown: by the navigation stack, the tabs, or the host.</summary>
        public virtual void RaiseAppearing() { OnAppearing(); }
        public virtual void RaiseDisappearing() { OnDisappearing(); }

        /// <summary>
        /// The task completes at once here, before the alert is closed; Xamarin.Forms completes it
        /// when the user dismisses the alert.
        /// </summary>
        public Task DisplayAlert(string title, string message, string cancel)
        {
            Phone.ShowAlert(title, message, cancel);
            return Task.CompletedTask;
        }
    }

    public class ContentPage : Page
    {
        View content;
        public View Content { get { return content; } set { content = value; Adopt(value); } }
        public override IEnumerable<BindableObject> LogicalChildren { get { return Only(content); } }
    }

    public class TabbedPage : Page
    {
        Page current;

        public TabbedPage() { Children = new ElementCollection<Page>(this); }

        public IList<Page> Children { get; private set; }
        public override IEnumerable<BindableObject> LogicalChildren { get { return Children; } }

        public Page CurrentPage
        {
            get { return current ?? Children.FirstOrDefault(); }
            set
            {
                if (value == CurrentPage) return;
                CurrentPage?.RaiseDisappearing();
                current = value;
                value.RaiseAppearing();
            }
        }

        public override void RaiseAppearing()
        {
            base.RaiseAppearing();
            CurrentPage?.RaiseAppearing();
        }
    }

    public class NavigationPage : Page, INavigation
    {
        readonly List<Page> stack = new List<Page>();

        public NavigationPage(Page root) { Add(root); }

        public Page CurrentPage { get { return stack.Last(); } }
        public override IEnumerable<BindableObject> LogicalChildren { get { return stack; } }

        /// <summary>
        /// Both are empty here; Xamarin.Forms stores these values as attached properties on the
        /// page.
        /// </summary>
        public static void SetBackButtonTitle(BindableObject page, string title) { }
        public static void SetHasNavigationBar(BindableObject page, bool value) { }

        void Add(Page page)
        {
            stack.Add(page);
            Adopt(page);
        }

        public override void RaiseAppearing()
        {
            base.RaiseAppearing();
            CurrentPage.RaiseAppearing();
        }

        public Task PushAsync(Page page)
        {
            CurrentPage.RaiseDisappearing();
            Add(page);
            page.RaiseAppearing();
            return Task.CompletedTask;
        }

        public Task<Page> PopAsync()
        {
            var page = CurrentPage;
            if (stack.Count == 1) return Task.FromResult<Page>(null);
            stack.Remove(page);
            page.RaiseDisappearing();
            CurrentPage.RaiseAppearing();
            return Task.FromResult(page);
        }

        public Task PopToRootAsync()
        {
            if (stack.Count == 1) return Task.CompletedTask;
            CurrentPage.RaiseDisappearing();
            stack.RemoveRange(1, stack.Count - 1);
            CurrentPage.RaiseAppearing();
            return Task.CompletedTask;
        }
    }

    public class Application : Element
    {
        Page mainPage;

        public Application() { Current = this; }

        public static Application Current { get; private set; }
        public Page MainPage { get { return mainPage; } set { mainPage = value; Adopt(value); } }

        protected virtual void OnStart() { }

        /// <summary>Called by the host when the app starts: OnStart, then the first page appears.</summary>
        public void SendStart()
        {
            OnStart();
            MainPage.RaiseAppearing();
        }
    }
}
