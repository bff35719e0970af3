// Stands in for the Android screen (the renderers' native views): the page shown now, drawn as text. Each
// element a finger could use gets a number; the host's commands refer to those numbers. List rows are
// made from the list's ItemTemplate with the item as BindingContext, as the CollectionView and ListView
// renderers do.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace TerminalHost
{
    sealed partial class FormsPlatform
    {
        /// <summary>
        /// Only this many rows of a list are drawn, though RowViews still makes a view for every
        /// item; the Android CollectionView makes views only for the rows scrolled into view.
        /// </summary>
        const int MaxRows = 100;
        const string RowIndent = "    ";

        readonly List<Target> m_Targets = new List<Target>();
        readonly ConditionalWeakTable<ItemsView, RowCache> m_RowCaches = new ConditionalWeakTable<ItemsView, RowCache>();

        /// <summary>An element on the screen that takes a command, by its number.</summary>
        sealed class Target
        {
            public int Number;
            public string Kind;
            public object Element;
            public List<object> Items;
            public List<object> Rows;
        }

        sealed class RowCache
        {
            public object Source;
            public readonly List<KeyValuePair<object, View>> Rows = new List<KeyValuePair<object, View>>();
        }

        int AddTarget(string kind, object element, List<object> items = null, List<object> rows = null)
        {
            var target = new Target { Number = m_Targets.Count + 1, Kind = kind, Element = element, Items = items, Rows = rows };
            m_Targets.Add(target);
            return target.Number;
        }

        /// <summary>Draws the screen: what the device said since the last screen, then the page, popup and dialogs.</summary>
        string Render(string notice)
        {
            m_Targets.Clear();
            var lines = new List<string>();
            if (!string.IsNullOrEmpty(notice))
                lines.Add(notice);
            lines.AddRange(TakeEvents());

            if (m_Asleep)
            {
                lines.Add("(the app is in the background: 'resume' brings it back)");
            }
            else if (m_Popups.Count > 0)
            {
                // Only the topmost popup is drawn and the page under it is left out, whereas on
                // Android a popup opens over the page, which stays visible around it.
                var popup = m_Popups[m_Popups.Count - 1];
                lines.Add("=== popup === (" + popup.GetType().Name + (popup.IsLightDismissEnabled ? ", back closes it" : "") + ")");
                Walk(popup.Content, lines, "");
            }
            else
            {
                RenderPage(PresentedPage(), lines);
            }

            foreach (var dialog in m_Dialogs)
                dialog.Describe(lines);
            if (Xamarin.Essentials.StandIn.IsCameraOpen)
                lines.Add("(the camera is open: 'photo FILE' takes the picture, 'photo' or 'back' cancels)");
            return string.Join(Environment.NewLine, lines) + Environment.NewLine;
        }

        void RenderPage(Page page, List<string> lines)
        {
            if (page == null)
            {
                lines.Add("(no page)");
                return;
            }
            AttachTree(page);
            var shell = m_App.MainPage as Shell;
            if (shell != null && Shell.GetTabBarIsVisible(page))
            {
                var sections = ((IShellItemController)shell.CurrentItem).GetItems();
                if (sections.Count > 1)
                    lines.Add("tabs: " + string.Join(" | ", sections.Select(s => s == shell.CurrentItem.CurrentItem ? "[" + s.Title + "]" : s.Title)));
            }

            string title = page.Title;
            if (page is MultiPage<Page> multi && multi.CurrentPage != null && string.IsNullOrEmpty(title))
                title = multi.CurrentPage.Title;
            bool navBar = shell == null ? !string.IsNullOrEmpty(title) : Shell.GetNavBarIsVisible(page);
            string head = (navBar && !string.IsNullOrEmpty(title) ? "=== " + title + " === (" : "=== (") + page.GetType().Name + ")" + (page.IsBusy ? " (busy)" : "");
            if (navBar && shell != null)
            {
                var section = shell.CurrentItem?.CurrentItem;
                if (section != null && (section.Stack.Count > 1 || section.Navigation.ModalStack.Count > 0))
                    head = $"[{AddTarget("navback", page)}] <- " + head;
            }
            lines.Add(head);
            if (navBar)
            {
                var titleView = shell != null ? Shell.GetTitleView(page) : NavigationPage.GetTitleView(page);
                if (titleView != null)
                    Walk(titleView, lines, "");
            }
            var toolbar = page.ToolbarItems.Select(t => $"[{AddTarget("toolbar", t)}] {ToolbarText(t)}{(t.IsEnabled ? "" : " (disabled)")}").ToList();
            if (toolbar.Count > 0)
                lines.Add("toolbar: " + string.Join("  ", toolbar));

            if (page is MultiPage<Page> tabbed)
            {
                lines.Add("page tabs: " + string.Join(" | ", tabbed.Children.Select(c => c == tabbed.CurrentPage ? "[" + c.Title + "]" : c.Title)));
                if (tabbed.CurrentPage != null)
                    RenderBody(tabbed.CurrentPage, lines);
            }
            else
                RenderBody(page, lines);
        }

        void RenderBody(Page page, List<string> lines)
        {
            if (page is ContentPage content)
            {
                Walk(content.Content, lines, "");
            }
            else
                foreach (var child in ((IElementController)page).LogicalChildren)
                    Walk(child, lines, "");
        }

        void Walk(Element element, List<string> lines, string indent)
        {
            if (element == null || element is VisualElement visual && !visual.IsVisible)
                return;
            switch (element)
            {
                case Label label:
                    {
                        string text = label.FormattedText != null ? label.FormattedText.ToString() : label.Text;
                        int tap = TapTarget(label);
                        if (!string.IsNullOrWhiteSpace(text) || tap > 0)
                            lines.Add(indent + Prefix(tap) + OneLine(text) + Disabled(label));
                        return;
                    }
                case Button button:
                    lines.Add(indent + $"[{AddTarget("button", button)}] <{OneLine(button.Text)}>" + Disabled(button));
                    return;
                case ImageButton imageButton:
                    lines.Add(indent + $"[{AddTarget("button", imageButton)}] <image button>" + Disabled(imageButton));
                    return;
                case Entry entry:
                    lines.Add(indent + $"[{AddTarget("entry", entry)}] entry {TextOf(entry.Text, entry.IsPassword)}{Placeholder(entry.Text, entry.Placeholder)}"
                        + (entry.IsPassword ? " (password)" : "") + (entry.IsReadOnly ? " (read-only)" : "") + (entry.IsFocused ? " (focused)" : "") + Disabled(entry));
                    return;
                case Editor editor:
                    lines.Add(indent + $"[{AddTarget("entry", editor)}] editor {TextOf(editor.Text, false)}{Placeholder(editor.Text, editor.Placeholder)}" + Disabled(editor));
                    return;
                case SearchBar search:
                    lines.Add(indent + $"[{AddTarget("entry", search)}] search {TextOf(search.Text, false)}{Placeholder(search.Text, search.Placeholder)}" + Disabled(search));
                    return;
                case Picker picker:
                    {
                        var items = picker.Items;
                        string chosen = picker.SelectedIndex >= 0 && picker.SelectedIndex < items.Count ? items[picker.SelectedIndex] : "(none)";
                        lines.Add(indent + $"[{AddTarget("picker", picker)}] picker {picker.Title}: {chosen}" + Disabled(picker)
                            + "   items: " + string.Join("  ", items.Select((t, i) => i + ")" + t).Take(40)) + (items.Count > 40 ? " ..." : ""));
                        return;
                    }
                case Switch toggle:
                    lines.Add(indent + $"[{AddTarget("switch", toggle)}] switch {(toggle.IsToggled ? "on" : "off")}" + Disabled(toggle));
                    return;
                case CheckBox check:
                    lines.Add(indent + $"[{AddTarget("switch", check)}] checkbox [{(check.IsChecked ? "x" : " ")}]" + Disabled(check));
                    return;
                case DatePicker date:
                    // A date picker gets no number, so the date can't be changed here, unlike
                    // Android, where tapping the picker opens a date dialog.
                    lines.Add(indent + "date " + date.Date.ToString(date.Format ?? "d"));
                    return;
                case ActivityIndicator indicator:
                    if (indicator.IsRunning)
                        lines.Add(indent + "(working...)");
                    return;
                case Image image:
                    {
                        int tap = TapTarget(image);
                        if (tap > 0)
                            lines.Add(indent + Prefix(tap) + "(image)");
                        return;
                    }
                case ItemsView items:
                    RenderItemsView(items, lines, indent);
                    return;
                case ListView list:
                    RenderListView(list, lines, indent);
                    return;
                case RefreshView refresh:
                    lines.Add(indent + $"[{AddTarget("refresh", refresh)}] (pull to refresh)" + (refresh.IsRefreshing ? " (refreshing)" : ""));
                    Walk(refresh.Content, lines, indent);
                    return;
                case SwipeView swipe:
                    {
                        Walk(swipe.Content, lines, indent);
                        var swipeItems = SwipeItemsOf(swipe);
                        if (swipeItems.Count > 0)
                            lines.Add(indent + $"[{AddTarget("swipe", swipe)}] swipe: " + string.Join("  ", swipeItems.Select((s, i) => (i + 1) + ")" + SwipeText(s))));
                        return;
                    }
                case BoxView box:
                    {
                        // A plain box is decoration; one with a tap recognizer is a touch area.
                        int tap = TapTarget(box);
                        if (tap > 0)
                            lines.Add(indent + Prefix(tap) + "(area)");
                        return;
                    }
                case View view:
                    RenderContainer(view, lines, indent);
                    return;
            }
        }

        /// <summary>Layouts and content views: their children in reading order; one line when they sit side by side.</summary>
        void RenderContainer(View view, List<string> lines, string indent)
        {
            int tap = TapTarget(view);
            // Every visible child is drawn, whatever the screen size, so a ScrollView's content
            // shows in full here, while on a device only the part scrolled into view is seen.
            var children = ((IElementController)view).LogicalChildren.OfType<View>().ToList();
            var inner = new List<string>();
            if (view is Grid grid)
            {
                foreach (var row in children.Select((c, i) => (c, i)).GroupBy(x => Grid.GetRow(x.c)).OrderBy(g => g.Key))
                    AddSideBySide(row.OrderBy(x => Grid.GetColumn(x.c)).ThenBy(x => x.i).Select(x => x.c).ToList(), inner, indent);
            }
            else if (view is StackLayout stack && stack.Orientation == StackOrientation.Horizontal
                || view is FlexLayout flex && (flex.Direction == FlexDirection.Row || flex.Direction == FlexDirection.RowReverse))
                AddSideBySide(children, inner, indent);
            else
                foreach (var child in children)
                    Walk(child, inner, indent);

            if (tap > 0)
            {
                if (inner.Count == 0)
                    inner.Add(indent + "(tap area)");
                inner[0] = indent + Prefix(tap) + inner[0].Substring(Math.Min(indent.Length, inner[0].Length));
            }
            lines.AddRange(inner);
        }

        void AddSideBySide(List<View> children, List<string> lines, string indent)
        {
            var parts = children.Select(c =>
            {
                var own = new List<string>();
                Walk(c, own, indent);
                return own;
            }).Where(p => p.Count > 0).ToList();
            if (parts.Count > 1 && parts.All(p => p.Count == 1))
                lines.Add(indent + string.Join("  |  ", parts.Select(p => p[0].Substring(Math.Min(indent.Length, p[0].Length)))));
            else
                foreach (var part in parts)
                    lines.AddRange(part);
        }

        void RenderItemsView(ItemsView itemsView, List<string> lines, string indent)
        {
            var items = ItemsOf(itemsView.ItemsSource, itemsView is GroupableItemsView groupable && groupable.IsGrouped);
            var rows = RowViews(itemsView, items);
            var structured = itemsView as StructuredItemsView;
            string mode = itemsView is SelectableItemsView selectable ? selectable.SelectionMode.ToString().ToLowerInvariant() : "none";
            int number = AddTarget("list", itemsView, items, rows.Cast<object>().ToList());
            lines.Add(indent + $"[{number}] list, {items.Count} rows (selection {mode})");
            RenderHeader(structured?.Header, structured?.HeaderTemplate, lines, indent + RowIndent);
            if (items.Count == 0)
            {
                if (itemsView.EmptyView is View empty && empty.Parent == null)
                    itemsView.AddLogicalChild(empty);
                RenderHeader(itemsView.EmptyView, itemsView.EmptyViewTemplate, lines, indent + RowIndent);
            }
            for (int i = 0; i < rows.Count && i < MaxRows; i++)
            {
                bool selected = itemsView is SelectableItemsView s
                    && (s.SelectionMode == SelectionMode.Single && Equals(s.SelectedItem, items[i])
                        || s.SelectionMode == SelectionMode.Multiple && s.SelectedItems != null && s.SelectedItems.Contains(items[i]));
                AddRow(i, rows[i], selected, lines, indent);
            }
            if (rows.Count > MaxRows)
                lines.Add(indent + RowIndent + $"... {rows.Count - MaxRows} more rows");
            RenderHeader(structured?.Footer, structured?.FooterTemplate, lines, indent + RowIndent);
        }

        void AddRow(int index, Element row, bool selected, List<string> lines, string indent)
        {
            var own = new List<string>();
            Walk(row, own, indent + RowIndent + "  ");
            string head = indent + RowIndent + $"row {index}{(selected ? " (selected)" : "")}:";
            if (own.Count == 0)
                lines.Add(head);
            else
            {
                lines.Add(head + " " + own[0].TrimStart());
                lines.AddRange(own.Skip(1));
            }
        }

        void RenderHeader(object header, DataTemplate template, List<string> lines, string indent)
        {
            if (header is View view)
                Walk(view, lines, indent);
            else if (template != null)
            {
                var made = template.CreateContent() as View;
                if (made != null)
                {
                    made.BindingContext = header;
                    Walk(made, lines, indent);
                }
            }
            else if (header != null)
                lines.Add(indent + header);
        }

        void RenderListView(ListView list, List<string> lines, string indent)
        {
            var templated = ((ITemplatedItemsView<Cell>)list).TemplatedItems;
            var cells = new List<object>();
            var items = new List<object>();
            for (int i = 0; i < templated.Count; i++)
            {
                cells.Add(templated[i]);
                items.Add(templated[i].BindingContext);
            }
            int number = AddTarget("listview", list, items, cells);
            lines.Add(indent + $"[{number}] list, {cells.Count} rows" + (list.IsRefreshing ? " (refreshing)" : ""));
            RenderHeader(list.Header, list.HeaderTemplate, lines, indent + RowIndent);
            for (int i = 0; i < cells.Count && i < MaxRows; i++)
            {
                var cell = (Cell)cells[i];
                bool selected = list.SelectedItem != null && Equals(list.SelectedItem, items[i]);
                if (cell is ViewCell viewCell)
                    AddRow(i, viewCell.View, selected, lines, indent);
                else if (cell is TextCell text)
                    lines.Add(indent + RowIndent + $"row {i}{(selected ? " (selected)" : "")}: {text.Text}" + (string.IsNullOrEmpty(text.Detail) ? "" : " - " + text.Detail));
                else
                    lines.Add(indent + RowIndent + $"row {i}: {cell.BindingContext}");
            }
            RenderHeader(list.Footer, list.FooterTemplate, lines, indent + RowIndent);
        }

        /// <summary>The rows a CollectionView shows: one view per item from its template, kept while the item stays.</summary>
        List<View> RowViews(ItemsView itemsView, List<object> items)
        {
            var cache = m_RowCaches.GetOrCreateValue(itemsView);
            if (!ReferenceEquals(cache.Source, itemsView.ItemsSource))
            {
                foreach (var old in cache.Rows)
                    itemsView.RemoveLogicalChild(old.Value);
                cache.Rows.Clear();
                cache.Source = itemsView.ItemsSource;
            }
            var rows = new List<View>();
            var kept = new List<KeyValuePair<object, View>>();
            foreach (var item in items)
            {
                // A row view stays bound to one item for as long as that item stays in the source.
                // The Android CollectionView recycles row views and rebinds them to other items as
                // the list scrolls, so state kept in a row view behaves differently there.
                int found = cache.Rows.FindIndex(r => ReferenceEquals(r.Key, item) || Equals(r.Key, item));
                View view;
                if (found >= 0)
                {
                    view = cache.Rows[found].Value;
                    cache.Rows.RemoveAt(found);
                }
                else
                    view = MakeRow(itemsView, item);
                kept.Add(new KeyValuePair<object, View>(item, view));
                rows.Add(view);
            }
            foreach (var gone in cache.Rows)
                itemsView.RemoveLogicalChild(gone.Value);
            cache.Rows.Clear();
            cache.Rows.AddRange(kept);
            return rows;
        }

        static View MakeRow(ItemsView itemsView, object item)
        {
            var template = itemsView.ItemTemplate;
            if (template is DataTemplateSelector selector)
                template = selector.SelectTemplate(item, itemsView);
            object content = template?.CreateContent();
            var view = content as View ?? (content as ViewCell)?.View ?? new Label { Text = item?.ToString() };
            itemsView.AddLogicalChild(view);
            view.BindingContext = item;
            return view;
        }

        static List<object> ItemsOf(IEnumerable source, bool grouped)
        {
            var items = new List<object>();
            if (source == null)
                return items;
            foreach (var item in source)
            {
                // Groups are flattened into their items, and no group header or footer is drawn,
                // unlike the Android CollectionView, which shows GroupHeaderTemplate and
                // GroupFooterTemplate for each group.
                if (grouped && item is IEnumerable group && !(item is string))
                    items.AddRange(group.Cast<object>());
                else
                    items.Add(item);
            }
            return items;
        }

        static List<ISwipeItem> SwipeItemsOf(SwipeView swipe)
        {
            var all = new List<ISwipeItem>();
            // Items from all four sides are listed together, so one swipe command reaches any of
            // them; on Android, a swipe reveals only the items of the side the finger swipes from.
            foreach (var side in new[] { swipe.LeftItems, swipe.RightItems, swipe.TopItems, swipe.BottomItems })
                if (side != null)
                    all.AddRange(side.OfType<ISwipeItem>().Where(s => !(s is VisualElement v) || v.IsVisible).Where(s => !(s is SwipeItem si) || si.IsVisible));
            return all;
        }

        static string SwipeText(ISwipeItem item)
        {
            if (item is SwipeItem menu)
                return menu.Text;
            var texts = Descendants(item as Element).OfType<View>().Where(v => v.IsVisible)
                .Select(v => v is Label l ? (l.FormattedText != null ? l.FormattedText.ToString() : l.Text) : (v as Button)?.Text)
                .Select(t => OneLine(t).Replace(" / ", " ").Trim()).Where(t => t.Length > 0);
            string text = string.Join(" ", texts);
            return text.Length > 0 ? text : "(view)";
        }

        int TapTarget(View view)
        {
            // Only tap recognizers make a view usable here; swipe, pan, pinch and drag recognizers
            // get no number, though on Android they respond to gestures.
            return view.GestureRecognizers.OfType<TapGestureRecognizer>().Any() ? AddTarget("tap", view) : 0;
        }

        static string ToolbarText(ToolbarItem item)
        {
            if (!string.IsNullOrEmpty(item.Text))
                return OneLine(item.Text);
            return item.IconImageSource is FontImageSource font ? OneLine(font.Glyph) : "(icon)";
        }

        static string Prefix(int number) => number > 0 ? $"[{number}] " : "";

        static string Disabled(VisualElement element) => element.IsEnabled ? "" : " (disabled)";

        /// <summary>The Font Awesome glyphs the app uses, by name (the font draws them on a device).</summary>
        static readonly Dictionary<char, string> s_Glyphs = new Dictionary<char, string>
        {
            ['\uF067'] = "plus", ['\uF00B'] = "list", ['\uF1F8'] = "trash", ['\uF044'] = "edit",
            ['\uF030'] = "camera", ['\uF362'] = "exchange", ['\uF111'] = "circle", ['\uF144'] = "play-circle"
        };

        static string OneLine(string text)
        {
            var line = new System.Text.StringBuilder();
            foreach (char c in (text ?? "").Replace("\r", "").Replace("\n", " / "))
            {
                if (c >= '\uE000' && c <= '\uF8FF')
                    line.Append("(icon " + (s_Glyphs.TryGetValue(c, out string name) ? name : ((int)c).ToString("x4")) + ")");
                else
                    line.Append(c);
            }
            return line.ToString();
        }

        static string TextOf(string text, bool password) => "\"" + (password ? new string('*', (text ?? "").Length) : OneLine(text)) + "\"";

        static string Placeholder(string text, string placeholder) =>
            string.IsNullOrEmpty(text) && !string.IsNullOrEmpty(placeholder) ? $" ({placeholder})" : "";
    }
}
