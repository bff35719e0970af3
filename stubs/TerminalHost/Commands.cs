// Stands in for the person's finger on the Android touch screen and the device's keys: each host command
// does what the Android renderer does when that element is touched (click, text input with the IME's
// Done key, picker dialog, switch, list row tap, swipe, pull to refresh, tab bar, back key).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Essentials = Xamarin.Essentials;

namespace TerminalHost
{
    sealed partial class FormsPlatform
    {
        public const string Help =
@"commands (N = a number from the screen):
  tap N               touch a button, toolbar item, tappable text/area, or the <- arrow
  type N TEXT         type into an entry (focus, text, Done = Completed, unfocus); 'type N' clears it
  pick N INDEX        choose a picker item (by index or text)
  toggle N            flip a switch or checkbox
  select N ROW        touch row ROW of list N
  swipe N ROW ITEM    swipe row ROW of list N and touch its swipe item ITEM (number or text);
                      'swipe N ITEM' for a swipe view numbered N
  refresh [N]         pull to refresh (list or refresh area N, else the first on the page)
  scan CODE           read a barcode with the device's scanner
  photo FILE          take FILE as the camera's picture; 'photo' alone cancels the camera
  back                the device's back key
  tab NAME            touch a tab (bottom tab bar or page tabs)
  answer TEXT         answer the open alert (button), action sheet (option), prompt (text) or picker;
                      'answer' alone cancels
  sleep | resume      send the app to the background / bring it back
  net on|off          switch the device's internet connection
  wait SECONDS        let the device run on for a while (timers)
  show                draw the screen again
  help | quit";

        /// <summary>Runs one command on the main thread; returns what the host has to say about it (or null).</summary>
        string Execute(string line)
        {
            line = (line ?? "").Trim();
            if (line.Length == 0)
                return null;
            int space = line.IndexOf(' ');
            string verb = (space < 0 ? line : line.Substring(0, space)).ToLowerInvariant();
            string rest = space < 0 ? "" : line.Substring(space + 1).Trim();
            var words = rest.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);

            switch (verb)
            {
                case "help":
                    return Help;
                case "show":
                    return null;
                case "sleep":
                    if (m_Asleep)
                        return "the app is already in the background";
                    Sleep();
                    return null;
                case "resume":
                    if (!m_Asleep)
                        return "the app is already in the foreground";
                    Resume();
                    return null;
                case "net":
                    if (rest != "on" && rest != "off")
                        return "net on|off";
                    Essentials.StandIn.NetworkAccess = rest == "on" ? Essentials.NetworkAccess.Internet : Essentials.NetworkAccess.None;
                    return "internet " + rest;
                case "scan":
                    if (rest.Length == 0)
                        return "scan CODE";
                    return Scan != null ? Scan(rest) : "this device has no scanner";
                case "photo":
                    if (!Essentials.StandIn.IsCameraOpen)
                        return "the camera is not open";
                    if (rest.Length > 0 && !File.Exists(rest))
                        return "no such file: " + rest;
                    Essentials.StandIn.TakePhoto(rest.Length > 0 ? Path.GetFullPath(rest) : null);
                    return rest.Length > 0 ? "photo taken: " + rest : "camera cancelled";
                case "back":
                    if (m_Asleep)
                        return "the app is in the background";
                    if (Essentials.StandIn.IsCameraOpen)
                    {
                        Essentials.StandIn.TakePhoto(null);
                        return "back: camera cancelled";
                    }
                    return Back();
                case "answer":
                    if (m_Dialogs.Count == 0)
                        return "no alert, sheet, prompt or picker is open";
                    var dialog = m_Dialogs[m_Dialogs.Count - 1];
                    string error = dialog.Answer(rest.Length > 0 ? rest : null);
                    if (error == null)
                        m_Dialogs.Remove(dialog);
                    return error;
            }

            if (m_Asleep)
                return "the app is in the background: 'resume' first";
            if (Essentials.StandIn.IsCameraOpen && verb != "wait")
                return "the camera is open: 'photo FILE' takes the picture, 'photo' or 'back' cancels";
            if (m_Dialogs.Count > 0 && !(verb == "pick" && m_Dialogs[m_Dialogs.Count - 1] is PickerDialog))
                return "a dialog is open: 'answer' it or press 'back'";

            switch (verb)
            {
                case "tap":
                    return Touch(TargetOf(words, 0, out string e1), e1);
                case "type":
                    {
                        var target = TargetOf(words, 0, out string e2);
                        string text = words.Length > 1 ? rest.Substring(rest.IndexOf(' ') + 1) : "";
                        return target == null ? e2 : TypeText(target, text);
                    }
                case "pick":
                    {
                        var target = TargetOf(words, 0, out string e3);
                        if (target == null)
                            return e3;
                        if (!(target.Element is Picker picker))
                            return $"{target.Number} is not a picker";
                        if (words.Length < 2)
                            return "pick N INDEX";
                        int index = IndexOf(picker, rest.Substring(rest.IndexOf(' ') + 1));
                        if (index < 0)
                            return "no such item";
                        if (!picker.IsEnabled)
                            return $"{target.Number} is disabled";
                        m_Dialogs.RemoveAll(d => d is PickerDialog p && p.Picker == picker);
                        SetFocused(picker, true);
                        ((IElementController)picker).SetValueFromRenderer(Picker.SelectedIndexProperty, index);
                        SetFocused(picker, false);
                        return null;
                    }
                case "toggle":
                    {
                        var target = TargetOf(words, 0, out string e4);
                        if (target == null)
                            return e4;
                        var element = target.Element as VisualElement;
                        if (element != null && !element.IsEnabled)
                            return $"{target.Number} is disabled";
                        if (element is Switch toggle)
                            ((IElementController)toggle).SetValueFromRenderer(Switch.IsToggledProperty, !toggle.IsToggled);
                        else if (element is CheckBox check)
                            ((IElementController)check).SetValueFromRenderer(CheckBox.IsCheckedProperty, !check.IsChecked);
                        else
                            return $"{target.Number} is not a switch";
                        return null;
                    }
                case "select":
                    {
                        var target = TargetOf(words, 0, out string e5);
                        if (target == null)
                            return e5;
                        if (target.Rows == null)
                            return $"{target.Number} is not a list";
                        if (words.Length < 2 || !int.TryParse(words[1], out int row) || row < 0 || row >= target.Rows.Count)
                            return "select N ROW (ROW from 0)";
                        return SelectRow(target, row);
                    }
                case "swipe":
                    return SwipeCommand(words);
                case "refresh":
                    return Refresh(words);
                case "tab":
                    return SelectTab(rest);
                case "wait":
                    return null;
                default:
                    return "unknown command '" + verb + "' (help lists them)";
            }
        }

        Target TargetOf(string[] words, int at, out string error)
        {
            error = null;
            if (words.Length <= at || !int.TryParse(words[at], out int number))
            {
                error = "a number from the screen is needed";
                return null;
            }
            var target = m_Targets.FirstOrDefault(t => t.Number == number);
            if (target == null)
                error = $"no element {number} on the screen";
            return target;
        }

        string Touch(Target target, string error)
        {
            if (target == null)
                return error;
            if (target.Element is VisualElement visual && !visual.IsEnabled)
                return $"{target.Number} is disabled";
            switch (target.Kind)
            {
                case "button":
                    if (target.Element is Button button)
                        button.SendClicked();
                    else
                        ((ImageButton)target.Element).SendClicked();
                    return null;
                case "tap":
                    {
                        var view = (View)target.Element;
                        // Every TapGestureRecognizer on the view fires once, whatever its
                        // NumberOfTapsRequired; on an Android device, a recognizer that needs two
                        // taps fires only on a double tap.
                        foreach (var tap in view.GestureRecognizers.OfType<TapGestureRecognizer>().ToList())
                            tap.SendTapped(view);
                        return null;
                    }
                case "toolbar":
                    {
                        var item = (ToolbarItem)target.Element;
                        if (!item.IsEnabled)
                            return $"{target.Number} is disabled";
                        ((IMenuItemController)item).Activate();
                        return null;
                    }
                case "navback":
                    return NavigationBack((Page)target.Element);
                case "entry":
                case "picker":
                    ((VisualElement)target.Element).Focus();
                    return null;
                case "switch":
                    return "use 'toggle'";
                default:
                    return $"use 'select', 'swipe' or 'refresh' on {target.Number}";
            }
        }

        /// <summary>The arrow in the Shell's navigation bar: the BackButtonBehavior command, else a pop.</summary>
        string NavigationBack(Page page)
        {
            var behavior = Shell.GetBackButtonBehavior(page);
            if (behavior?.Command != null)
            {
                if (behavior.IsEnabled && behavior.Command.CanExecute(behavior.CommandParameter))
                    behavior.Command.Execute(behavior.CommandParameter);
                return null;
            }
            var shell = (Shell)m_App.MainPage;
            var section = shell.CurrentItem.CurrentItem;
            if (section.Navigation.ModalStack.Count > 0)
                section.Navigation.PopModalAsync();
            else
                section.Navigation.PopAsync();
            return null;
        }

        string TypeText(Target target, string text)
        {
            var element = target.Element as VisualElement;
            if (element == null || target.Kind != "entry")
                return $"{target.Number} takes no text";
            if (!element.IsEnabled)
                return $"{target.Number} is disabled";
            if (element is InputView input && input.IsReadOnly)
                return $"{target.Number} is read-only";
            if (element is InputView limited && limited.MaxLength >= 0 && text.Length > limited.MaxLength)
                text = text.Substring(0, limited.MaxLength);
            SetFocused(element, true);
            switch (element)
            {
                case Entry entry:
                    ((IElementController)entry).SetValueFromRenderer(Entry.TextProperty, text);
                    // Typing always ends with Completed, as if the IME's Done key were pressed
                    // after the text; on a device the person can leave the field without pressing
                    // Done, and then Completed is not raised.
                    entry.SendCompleted();
                    break;
                case Editor editor:
                    ((IElementController)editor).SetValueFromRenderer(Editor.TextProperty, text);
                    break;
                case SearchBar search:
                    ((IElementController)search).SetValueFromRenderer(SearchBar.TextProperty, text);
                    // The search button counts as pressed after every typed text, so the search
                    // runs each time; on a device it runs only when the person presses search on
                    // the keyboard.
                    search.OnSearchButtonPressed();
                    break;
                default:
                    SetFocused(element, false);
                    return $"{target.Number} takes no text";
            }
            SetFocused(element, false);
            if (element is Editor done)
                done.SendCompleted();
            return null;
        }

        string SelectRow(Target target, int row)
        {
            if (target.Element is ListView list)
            {
                if (!list.IsEnabled)
                    return $"{target.Number} is disabled";
                list.NotifyRowTapped(row, (Cell)target.Rows[row]);
                return null;
            }
            var selectable = target.Element as SelectableItemsView;
            if (selectable == null || selectable.SelectionMode == SelectionMode.None)
                return $"list {target.Number} does not select rows: tap an element inside the row";
            var item = target.Items[row];
            if (selectable.SelectionMode == SelectionMode.Single)
                ((IElementController)selectable).SetValueFromRenderer(SelectableItemsView.SelectedItemProperty, item);
            else if (selectable.SelectedItems.Contains(item))
                selectable.SelectedItems.Remove(item);
            else
                selectable.SelectedItems.Add(item);
            return null;
        }

        string SwipeCommand(string[] words)
        {
            var target = TargetOf(words, 0, out string error);
            if (target == null)
                return error;
            SwipeView swipe;
            string itemWord;
            if (target.Element is SwipeView own)
            {
                swipe = own;
                itemWord = words.Length > 1 ? string.Join(" ", words.Skip(1)) : null;
            }
            else if (target.Rows != null)
            {
                if (words.Length < 3 || !int.TryParse(words[1], out int row) || row < 0 || row >= target.Rows.Count)
                    return "swipe N ROW ITEM";
                var rowElement = target.Rows[row] is ViewCell cell ? cell.View : target.Rows[row] as Element;
                swipe = Descendants(rowElement).OfType<SwipeView>().FirstOrDefault();
                if (swipe == null)
                    return $"row {row} has nothing to swipe";
                itemWord = string.Join(" ", words.Skip(2));
            }
            else
                return $"{target.Number} is neither a list nor a swipe view";
            if (itemWord == null)
                return "which swipe item?";
            var items = SwipeItemsOf(swipe);
            var chosen = int.TryParse(itemWord, out int number) && number >= 1 && number <= items.Count
                ? items[number - 1]
                : items.FirstOrDefault(i => string.Equals(SwipeText(i), itemWord, StringComparison.OrdinalIgnoreCase));
            if (chosen == null)
                return "no such swipe item: " + itemWord;
            if (chosen is MenuItem menu && !menu.IsEnabled || chosen is VisualElement view && !view.IsEnabled)
                return "that swipe item is disabled";
            chosen.OnInvoked();
            // The view is closed after every invoked item, even when its SwipeItems have
            // SwipeBehaviorOnInvoked set to RemainOpen, which on a device leaves the view open.
            swipe.Close();
            return null;
        }

        string Refresh(string[] words)
        {
            object element;
            if (words.Length > 0)
            {
                var target = TargetOf(words, 0, out string error);
                if (target == null)
                    return error;
                element = target.Element;
            }
            else
                element = m_Targets.Select(t => t.Element).FirstOrDefault(e => e is RefreshView || e is ListView l && l.IsPullToRefreshEnabled);
            switch (element)
            {
                case RefreshView refresh:
                    if (!refresh.IsEnabled)
                        return "refreshing is off here";
                    ((IElementController)refresh).SetValueFromRenderer(RefreshView.IsRefreshingProperty, true);
                    return null;
                case ListView list when list.IsPullToRefreshEnabled:
                    list.SendRefreshing();
                    return null;
                case ItemsView items when items.Parent is RefreshView around:
                    return Refresh(new[] { m_Targets.First(t => t.Element == around).Number.ToString() });
                default:
                    return "nothing to pull to refresh here";
            }
        }

        /// <summary>A tab touched: the page tabs of a TabbedPage, else the Shell's bottom tab bar.</summary>
        string SelectTab(string name)
        {
            if (name.Length == 0)
                return "tab NAME";
            var page = PresentedPage();
            if (page is MultiPage<Page> tabbed)
            {
                var child = Match(tabbed.Children, c => c.Title, name);
                if (child != null)
                {
                    if (child != tabbed.CurrentPage)
                    {
                        tabbed.CurrentPage?.SendDisappearing();
                        tabbed.CurrentPage = child;
                        child.SendAppearing();
                    }
                    return null;
                }
            }
            if (m_App.MainPage is Shell shell && shell.CurrentItem != null && Shell.GetTabBarIsVisible(page))
            {
                var controller = (IShellItemController)shell.CurrentItem;
                var sections = controller.GetItems();
                var section = sections.Count > 1 ? Match(sections, s => s.Title, name) : null;
                if (section != null)
                {
                    if (section == shell.CurrentItem.CurrentItem)
                        section.Navigation.PopToRootAsync();
                    else
                        controller.ProposeSection(section, true);
                    return null;
                }
            }
            return "no tab '" + name + "' on the screen";
        }

        static T Match<T>(IEnumerable<T> items, Func<T, string> title, string name) where T : class
        {
            var list = items.ToList();
            return list.FirstOrDefault(i => string.Equals(title(i), name, StringComparison.OrdinalIgnoreCase))
                ?? list.FirstOrDefault(i => title(i) != null && title(i).StartsWith(name, StringComparison.OrdinalIgnoreCase));
        }

        static IEnumerable<Element> Descendants(Element element)
        {
            if (element == null)
                yield break;
            yield return element;
            foreach (var child in ((IElementController)element).LogicalChildren)
                foreach (var below in Descendants(child))
                    yield return below;
        }

        /// <summary>Runs a command and returns the screen drawn once the app is idle again.</summary>
        public string Run(string command)
        {
            string notice = m_Main.Invoke(() =>
            {
                try
                {
                    return Execute(command);
                }
                catch (Exception ex)
                {
                    OnCrash(ex);
                    return null;
                }
            });
            var verb = (command ?? "").Trim().Split(' ')[0].ToLowerInvariant();
            if (verb == "wait" && double.TryParse((command ?? "").Trim().Substring(4).Trim(), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out double seconds))
                System.Threading.Thread.Sleep(TimeSpan.FromSeconds(Math.Min(seconds, 600)));
            bool idle = m_Main.WaitIdle(QuietPeriod, MaxWait);
            if (!idle)
                notice = (notice == null ? "" : notice + Environment.NewLine) + "(the app is still busy)";
            return m_Main.Invoke(() => Render(notice));
        }
    }
}
