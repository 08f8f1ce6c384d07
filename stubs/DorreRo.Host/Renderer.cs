// Stand-in for the phone (Xamarin.Forms' Android renderer), not part of the product: draws the
// page on screen as lines of text and does what a finger does on its numbered controls.
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using ZXing.Net.Mobile.Forms;

namespace DorreRo.Host
{
    public class Renderer
    {
        public readonly List<string> Lines = new List<string>();
        public bool Busy;
        readonly List<Element> entries = new List<Element>();
        readonly List<Element> switches = new List<Element>();
        readonly List<Picker> pickers = new List<Picker>();
        readonly List<ListView> lists = new List<ListView>();
        readonly List<(ListView list, Cell cell, int index)> rows = new List<(ListView, Cell, int)>();
        readonly List<(string text, Action press)> buttons = new List<(string, Action)>();
        readonly List<ZXingScannerView> cameras = new List<ZXingScannerView>();

        // One walk of the page: its lines, and its controls in the order they are numbered.
        public static Renderer Walk(Page page)
        {
            var r = new Renderer();
            var titleView = NavigationPage.GetTitleView(page);
            var title = string.IsNullOrEmpty(page.Title) && titleView != null ? string.Join(" ", r.Draw(titleView)) : page.Title;
            r.Lines.Add($"--- {title} ({page.GetType().Name}) ---".Replace("---  (", "--- ("));
            r.Busy = page.IsBusy;
            var primary = page.ToolbarItems.Where(t => t.Order != ToolbarItemOrder.Secondary).ToList();
            var secondary = page.ToolbarItems.Where(t => t.Order == ToolbarItemOrder.Secondary).ToList();
            if (page.ToolbarItems.Count > 0)
            {
                var bar = string.Join(" ", primary.Select(t => r.Button(t.Text, t.IsEnabled, () => ((IMenuItemController)t).Activate())));
                var menu = string.Join(" ", secondary.Select(t => r.Button(t.Text, t.IsEnabled, () => ((IMenuItemController)t).Activate())));
                r.Lines.Add(("toolbar: " + bar + (menu.Length > 0 ? " menu: " + menu : "")).Replace("toolbar:  ", "toolbar: "));
            }
            // Only a ContentPage's content is drawn; any other page kind shows just its title line
            // and toolbar, while on the phone its own renderer draws it.
            if (page is ContentPage content && content.Content != null)
            {
                r.Lines.AddRange(r.Draw(content.Content));
            }
            return r;
        }

        // The lines of one element and its visible children.
        List<string> Draw(Element element)
        {
            var lines = new List<string>();
            if (element is VisualElement visual && !visual.IsVisible)
            {
                return lines;
            }
            switch (element)
            {
                case Label label:
                    var text = label.FormattedText?.ToString() ?? label.Text;
                    if (!string.IsNullOrEmpty(text))
                    {
                        lines.Add(text);
                    }
                    break;
                case Button button:
                    var name = !string.IsNullOrEmpty(button.Text) ? button.Text : (button.ImageSource as FileImageSource)?.File;
                    lines.Add(Button(name, button.IsEnabled && (button.Command?.CanExecute(button.CommandParameter) ?? true), ((IButtonController)button).SendClicked));
                    break;
                case InputView input:
                    lines.Add(Entry(input, (input as Entry)?.IsPassword == true, input.Placeholder, input.Text, input.IsEnabled));
                    break;
                case Switch toggle:
                    switches.Add(toggle);
                    lines.Add($"[S{switches.Count}] {(toggle.IsToggled ? "on" : "off")}" + (toggle.IsEnabled ? "" : " (disabled)"));
                    break;
                case Picker picker:
                    pickers.Add(picker);
                    var selected = picker.SelectedIndex >= 0 && picker.SelectedIndex < picker.Items.Count ? picker.Items[picker.SelectedIndex] : "-";
                    lines.Add($"[P{pickers.Count}] {picker.Title}: {selected} {{{string.Join(" | ", picker.Items.Select((s, i) => i + " " + s))}}}" + (picker.IsEnabled ? "" : " (disabled)"));
                    break;
                case ActivityIndicator indicator:
                    if (indicator.IsRunning)
                    {
                        Busy = true;
                        lines.Add("(busy)");
                    }
                    break;
                // Only file images are named; an image from a URI, stream or resource draws no
                // line here, though the phone shows it.
                case Image image:
                    if (image.Source is FileImageSource file)
                    {
                        lines.Add($"(image {file.File})");
                    }
                    break;
                case ZXingScannerView camera:
                    cameras.Add(camera);
                    lines.Add(camera.IsScanning ? "(camera scanning)" : "(camera off)");
                    break;
                case ListView list:
                    DrawList(list, lines);
                    break;
                case TableView table:
                    foreach (var section in table.Root)
                    {
                        if (!string.IsNullOrEmpty(section.Title))
                        {
                            lines.Add("== " + section.Title + " ==");
                        }
                        foreach (var cell in section)
                        {
                            lines.AddRange(DrawCell(cell));
                        }
                    }
                    break;
                case StackLayout stack when stack.Orientation == StackOrientation.Horizontal:
                    var row = stack.Children.SelectMany(Draw).ToList();
                    if (row.Count > 0)
                    {
                        lines.Add(string.Join(" ", row));
                    }
                    break;
                case Grid grid:
                    foreach (var cells in grid.Children.GroupBy(Grid.GetRow).OrderBy(g => g.Key))
                    {
                        var line = cells.OrderBy(Grid.GetColumn).SelectMany(Draw).ToList();
                        if (cells.Count() > 1 && line.Count > 1 && cells.Select(Grid.GetColumn).Distinct().Count() > 1)
                        {
                            lines.Add(string.Join(" ", line));
                        }
                        else
                        {
                            lines.AddRange(line);
                        }
                    }
                    break;
                case Layout<View> layout:
                    foreach (var child in layout.Children)
                    {
                        lines.AddRange(Draw(child));
                    }
                    break;
                case ContentView view:
                    if (view.Content != null) lines.AddRange(Draw(view.Content));
                    break;
                case ScrollView scroll:
                    if (scroll.Content != null) lines.AddRange(Draw(scroll.Content));
                    break;
            }
            return lines;
        }

        IEnumerable<string> DrawCell(Cell cell)
        {
            switch (cell)
            {
                case EntryCell entry:
                    yield return Entry(entry, false, entry.Label, entry.Text, entry.IsEnabled);
                    break;
                case SwitchCell toggle:
                    switches.Add(toggle);
                    yield return $"[S{switches.Count}] {toggle.Text}: {(toggle.On ? "on" : "off")}" + (toggle.IsEnabled ? "" : " (disabled)");
                    break;
                case TextCell text:
                    yield return string.IsNullOrEmpty(text.Detail) ? text.Text : text.Text + " | " + text.Detail;
                    break;
                case ViewCell view when view.View != null:
                    foreach (var line in Draw(view.View))
                    {
                        yield return line;
                    }
                    break;
            }
        }

        // Rows from the item template, as the platform list asks for them: one line each.
        void DrawList(ListView list, List<string> lines)
        {
            lists.Add(list);
            if (list.Header is string header)
            {
                lines.Add(header);
            }
            else if (list.Header is View headerView)
            {
                lines.AddRange(Draw(headerView));
            }
            var items = ((ITemplatedItemsView<Cell>)list).TemplatedItems;
            if (list.IsGroupingEnabled)
            {
                // Grouped lists draw only this marker and register no rows, so `item N` and `menu
                // N` cannot reach their rows; the Android renderer shows each group header and its
                // rows.
                lines.Add("(grouped list not drawn)");
                return;
            }
            for (var i = 0; i < items.Count; i++)
            {
                var cell = items[i];
                rows.Add((list, cell, i));
                var text = string.Join(" | ", DrawCell(cell).Where(s => !string.IsNullOrEmpty(s)));
                var actions = cell.ContextActions.Count > 0 ? " {" + string.Join("|", cell.ContextActions.Select(m => m.Text)) + "}" : "";
                lines.Add($"  [{rows.Count}] {text}{actions}" + (list.SelectedItem != null && Equals(list.SelectedItem, cell.BindingContext) ? " *" : ""));
            }
        }

        string Entry(Element element, bool password, string label, string text, bool enabled)
        {
            entries.Add(element);
            var shown = password && !string.IsNullOrEmpty(text) ? "***" : "\"" + text + "\"";
            return $"[E{entries.Count}] {label} = {shown}" + (enabled ? "" : " (disabled)");
        }

        string Button(string text, bool enabled, Action press)
        {
            // A tap on a disabled button or toolbar item prints a "! disabled" line here; on the
            // phone the tap simply does nothing.
            buttons.Add((text ?? "", enabled ? press : () => Console.WriteLine("! disabled: " + text)));
            return "[" + text + (enabled ? "]" : " (disabled)]");
        }

        // `tap TEXT`: a button by its text or image name, or a toolbar item.
        public void Tap(string text)
        {
            var found = buttons.FirstOrDefault(b => string.Equals(b.text, text, StringComparison.OrdinalIgnoreCase)
                || string.Equals(System.IO.Path.GetFileNameWithoutExtension(b.text), text, StringComparison.OrdinalIgnoreCase));
            if (found.press == null)
            {
                throw new ArgumentException("no button " + text);
            }
            found.press();
        }

        // `type N TEXT`: the text typed into entry N, then the keyboard's done/search key.
        public void Type(int n, string text)
        {
            switch (Nth(entries, n, "entry"))
            {
                case SearchBar search when search.IsEnabled:
                    search.Text = text;
                    search.OnSearchButtonPressed();
                    break;
                case Entry entry when entry.IsEnabled:
                    entry.Text = text;
                    entry.SendCompleted();
                    break;
                case Editor editor when editor.IsEnabled:
                    editor.Text = text;
                    editor.SendCompleted();
                    break;
                case EntryCell cell when cell.IsEnabled:
                    cell.Text = text;
                    cell.SendCompleted();
                    break;
                default:
                    // Typing into a disabled entry throws, so the input is reported as an error,
                    // where on the phone the keyboard never opens and nothing happens.
                    throw new ArgumentException("entry " + n + " is disabled");
            }
        }

        public void Pick(int n, int index)
        {
            var picker = Nth(pickers, n, "picker");
            if (!picker.IsEnabled || index < -1 || index >= picker.Items.Count)
            {
                throw new ArgumentException("cannot pick " + index + " in picker " + n);
            }
            picker.SelectedIndex = index;
        }

        public void Toggle(int n)
        {
            switch (Nth(switches, n, "switch"))
            {
                case Switch toggle when toggle.IsEnabled:
                    toggle.IsToggled = !toggle.IsToggled;
                    break;
                case SwitchCell cell when cell.IsEnabled:
                    cell.On = !cell.On;
                    break;
                default:
                    // Toggling a disabled switch throws here; on the phone a disabled switch just
                    // ignores the touch.
                    throw new ArgumentException("switch " + n + " is disabled");
            }
        }

        // `item N`: a tap on list row N (SelectedItem, then ItemTapped).
        public void Item(int n)
        {
            var row = Nth(rows, n, "row");
            row.list.NotifyRowTapped(row.index, row.cell);
        }

        // `refresh`: the pull-down on the page's list that allows it.
        public void Refresh()
        {
            var list = lists.FirstOrDefault(l => l.IsPullToRefreshEnabled) ?? throw new ArgumentException("no list to pull down on this page");
            ((IListViewController)list).SendRefreshing();
        }

        // `menu N TEXT`: the long-press menu of list row N, item TEXT.
        public void Menu(int n, string text)
        {
            var item = Nth(rows, n, "row").cell.ContextActions.FirstOrDefault(m => string.Equals(m.Text, text, StringComparison.OrdinalIgnoreCase))
                ?? throw new ArgumentException("row " + n + " has no menu item " + text);
            ((IMenuItemController)item).Activate();
        }

        public void Camera(string code)
        {
            var camera = cameras.FirstOrDefault() ?? throw new ArgumentException("no camera on this page");
            // Every scan result here says CODE_128 and has no raw bytes or result points, whatever
            // the code; a real camera scan reports the format it decoded.
            camera.RaiseScanResult(new ZXing.Result(code, null, null, ZXing.BarcodeFormat.CODE_128));
        }

        static T Nth<T>(List<T> list, int n, string what)
        {
            if (n < 1 || n > list.Count)
            {
                throw new ArgumentException($"no {what} {n} on this page");
            }
            return list[n - 1];
        }
    }
}
