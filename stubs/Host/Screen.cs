// The phone's screen as text: what the current page shows, with a number on everything the user can
// touch, and the commands that touch it. Used by the host's start and by the tests.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Acr.UserDialogs;
using Xamarin.Forms;

namespace Stubs.Host
{
    public class Screen
    {
        readonly Application app;
        readonly List<(string Text, object Target)> touchables = new List<(string, object)>();
        StringBuilder output;

        Screen(Application app) { this.app = app; }

        /// <summary>Starts the app as the phone does: the phone boots, the app is made, OnStart, the first page appears, the main loop runs.</summary>
        public static Screen Start(Func<Application> createApp)
        {
            Phone.Reset();
            Phone.Loop.Install();
            var app = createApp();
            app.SendStart();
            Phone.Loop.RunUntilIdle();
            return new Screen(app);
        }

        /// <summary>The pages shown, from the root: tabs and navigation stacks down to the page on top.</summary>
        IEnumerable<Page> Shown()
        {
            for (var page = app.MainPage; page != null; page = page is TabbedPage tabs ? tabs.CurrentPage : page is NavigationPage navigation ? navigation.CurrentPage : null)
                yield return page;
        }

        public string Render()
        {
            touchables.Clear();
            output = new StringBuilder();
            var shown = Shown().ToList();
            var top = shown.Last();
            Line("== " + top.Title + " ==");
            foreach (var popup in Phone.Popups)
            {
                Line("-- popup --");
                Show(popup);
            }
            if (Phone.Popups.Count > 0) return output.ToString();
            foreach (var tabs in shown.OfType<TabbedPage>())
                Line("tabs: " + string.Join("  ", tabs.Children.Select(p => Touch((p == tabs.CurrentPage ? "*" : "") + p.Title, (tabs, p)))));
            var tools = shown.SelectMany(p => p.ToolbarItems).ToList();
            if (tools.Count > 0)
                Line("toolbar: " + string.Join("  ", tools.Select(t => Touch(string.IsNullOrEmpty(t.Text) ? "(" + t.Icon + ")" : t.Text, t))));
            if (top.IsBusy) Line("(busy)");
            Show(top);
            if (Phone.Loading != null) Line("LOADING: " + Phone.Loading);
            foreach (var alert in Phone.Alerts) Line("ALERT: " + alert);
            if (Phone.Sheet != null)
            {
                Line("ACTION SHEET: " + Phone.Sheet.Title);
                var options = SheetOptions(Phone.Sheet);
                for (int i = 0; i < options.Count; i++) Line("  pick " + (i + 1) + ": " + options[i].Text);
            }
            return output.ToString();
        }

        static List<ActionSheetOption> SheetOptions(ActionSheetConfig sheet)
        {
            return sheet.Options.Concat(new[] { sheet.Destructive, sheet.Cancel }).Where(o => o != null).ToList();
        }

        void Line(string text) { output.AppendLine(text); }

        string Touch(string text, object target)
        {
            touchables.Add((text, target));
            return "[" + touchables.Count + "] " + text;
        }

        static bool Hidden(BindableObject element) { return element is VisualElement visual && !visual.IsVisible; }

        static bool Tappable(BindableObject element)
        {
            return element is View view && view.GestureRecognizers.OfType<TapGestureRecognizer>().Any();
        }

        /// <summary>The texts an element shows, on one line.</summary>
        static string Texts(BindableObject element)
        {
            if (Hidden(element)) return "";
            string own = element is Label label ? label.Text : element is Image image && image.Source != null ? "(" + image.Source + ")" : element is Button button ? "[" + button.Text + "]" : null;
            var all = new[] { own }.Concat(element.LogicalChildren.Select(Texts));
            return string.Join(" | ", all.Where(t => !string.IsNullOrWhiteSpace(t)).Select(t => t.Replace("\n", " ")));
        }

        void Show(BindableObject element)
        {
            if (Hidden(element)) return;
            switch (element)
            {
                case Layout layout when Tappable(layout):
                    Line(Touch(Texts(layout), layout));
                    return;
                case Label _:
                case Image _:
                    var text = Texts(element);
                    if (Tappable(element)) Line(Touch(text, element));
                    else if (text.Length > 0) Line(text);
                    return;
                case Button button:
                    Line(Touch("[" + button.Text + "]", button));
                    return;
                case InputView input:
                    Line(Touch((input is SearchBar ? "search: " : "entry: ") + (string.IsNullOrEmpty(input.Text) ? "(" + input.Placeholder + ")" : input.Text), input));
                    return;
                case ActivityIndicator activity:
                    if (activity.IsRunning) Line("(activity...)");
                    return;
                case WebView web:
                    Line("(web: " + web.Source + ")");
                    return;
                case ListView list:
                    if (list.IsPullToRefreshEnabled) Line(Touch("(pull to refresh)", list));
                    foreach (var row in list.Items)
                    {
                        if (list.IsGroupingEnabled && row.BindingContext is System.Collections.IEnumerable && !(row.BindingContext is string)) Line("-- " + Texts(row) + " --");
                        else Line("  " + Touch(Texts(row), (list, row.BindingContext)));
                    }
                    return;
                case CarouselView carousel:
                    foreach (var item in carousel.Items.Take(1)) Show(item);
                    return;
                case TableView table:
                    foreach (var section in table.Root)
                    {
                        Line("-- " + section.Title + " --");
                        foreach (var cell in section) Line("  " + Touch(cell is TextCell textCell ? textCell.Text : Texts(cell), cell));
                    }
                    return;
            }
            var children = element.LogicalChildren;
            if (element is Grid) children = children.OrderBy(c => (int)c.GetValue(Grid.RowProperty)).ThenBy(c => (int)c.GetValue(Grid.ColumnProperty));
            foreach (var child in children) Show(child);
        }

        /// <summary>Runs one command of the user, then the main loop until the app is idle.
        /// Returns null, or what is wrong with the command.</summary>
        public string Execute(string command)
        {
            var words = command.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) return null;
            Phone.Loop.Install();
            Phone.DismissAlerts();
            var sheet = Phone.Sheet;
            Phone.Sheet = null;
            var error = Run(words, sheet);
            Phone.Loop.RunUntilIdle();
            return error;
        }

        string Run(string[] words, ActionSheetConfig sheet)
        {
            int number = 0;
            if (words.Length > 1 && int.TryParse(words[1], out number) && words[0] != "pick" && (number < 1 || number > touchables.Count))
                return "no such number: " + number;
            var target = number > 0 && number <= touchables.Count ? touchables[number - 1].Target : null;
            switch (words[0])
            {
                case "tap":
                    switch (target)
                    {
                        case View view when Tappable(view):
                            foreach (var tap in view.GestureRecognizers.OfType<TapGestureRecognizer>()) tap.SendTapped(view);
                            return null;
                        case Button button: button.SendClicked(); return null;
                        case Cell cell: cell.SendTapped(); return null;
                        case ToolbarItem item: item.Activate(); return null;
                        case ValueTuple<TabbedPage, Page> tab: tab.Item1.CurrentPage = tab.Item2; return null;
                        case ValueTuple<ListView, object> row: row.Item1.SelectedItem = row.Item2; return null;
                    }
                    return "nothing to tap there";
                case "type":
                    if (!(target is InputView input)) return "not a text field";
                    input.Text = words.Length > 2 ? words[2] : "";
                    return null;
                case "refresh":
                    if (!(target is ListView list)) return "not a list";
                    list.SendRefreshing();
                    return null;
                case "pick":
                    if (sheet == null) return "no action sheet";
                    Phone.Sheet = sheet;
                    var options = SheetOptions(Phone.Sheet);
                    if (number < 1 || number > options.Count) return "no such option: " + number;
                    Phone.Sheet = null;
                    options[number - 1].Action?.Invoke();
                    return null;
                case "back":
                    if (Phone.Popups.Count > 0) Phone.Popups.Clear();
                    else Shown().OfType<NavigationPage>().Last().PopAsync();
                    return null;
                case "network":
                    Phone.SetNetwork(words.Length > 1 && words[1] == "on");
                    return null;
                case "show":
                    return null;
            }
            return "unknown command: " + words[0];
        }

        /// <summary>The number of the first thing to touch whose text holds <paramref name="text"/>, or 0.</summary>
        public int Find(string text)
        {
            Render();
            return touchables.FindIndex(t => t.Text != null && t.Text.Contains(text)) + 1;
        }
    }
}
