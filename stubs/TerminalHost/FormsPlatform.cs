// Stands in for Xamarin.Forms.Platform.Android (FormsAppCompatActivity, Platform, the Shell and page
// renderers, the alert/action sheet/prompt and popup dialogs): it starts the Application, realises the
// Shell content that is shown, sends the life-cycle calls, shows the dialogs the app raises and passes
// on focus and the back button as an Android device does. Its screen is text (Screen.cs), its touch
// the host's commands (Commands.cs).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace TerminalHost
{
    sealed partial class FormsPlatform
    {
        readonly MainThread m_Main;
        readonly List<string> m_Events = new List<string>();
        readonly List<Dialog> m_Dialogs = new List<Dialog>();
        readonly List<BasePopup> m_Popups = new List<BasePopup>();
        readonly PlatformNavigation m_Navigation = new PlatformNavigation();
        Application m_App;
        Page m_ShownMainPage;
        VisualElement m_Focused;
        bool m_Asleep;

        public FormsPlatform()
        {
            m_Main = new MainThread(OnCrash);
            m_Main.AfterEach = Realize;
        }

        public MainThread Main => m_Main;

        public Application App => m_App;

        /// <summary>Device.StartTimer ticks and other waits shorter than this keep the host from drawing.</summary>
        public TimeSpan QuietPeriod { get; set; } = TimeSpan.FromMilliseconds(200);

        public TimeSpan MaxWait { get; set; } = TimeSpan.FromSeconds(30);

        /// <summary>Hands a code read by the scanner to the device's scanner service; returns what the device says.</summary>
        public Func<string, string> Scan { get; set; }

        /// <summary>Everything the app crashed with (unhandled exceptions on the main thread).</summary>
        public List<Exception> Crashes { get; } = new List<Exception>();

        /// <summary>Something the device shows or says outside the page (toast, print, vibration...).</summary>
        public void Report(string text)
        {
            lock (m_Events)
                m_Events.Add(text);
        }

        /// <summary>
        /// What FormsAppCompatActivity does before LoadApplication: Forms.Init sets the platform services,
        /// then the services are registered, the Application is built, started and its page realised.
        /// </summary>
        public void Start(Action registerServices, Func<Application> createApp)
        {
            m_Main.Invoke(() =>
            {
                ResetForms();
                Device.PlatformServices = new PlatformServices(m_Main, Report);
                Device.Info = new HostDeviceInfo();
                DependencyService.Register<ISystemResourcesProvider, SystemResourcesProvider>();
                registerServices?.Invoke();

                MessagingCenter.Subscribe<Page, AlertArguments>(this, Page.AlertSignalName, (page, args) => OpenDialog(new AlertDialog(args)));
                MessagingCenter.Subscribe<Page, ActionSheetArguments>(this, Page.ActionSheetSignalName, (page, args) => OpenDialog(new SheetDialog(args)));
                MessagingCenter.Subscribe<Page, PromptArguments>(this, Page.PromptSignalName, (page, args) => OpenDialog(new PromptDialog(args)));
                MessagingCenter.Subscribe<BasePopup>(this, BasePopup.ShowPopupMessage, ShowPopup);
                MessagingCenter.Subscribe<BasePopup>(this, BasePopup.DismissPopupMessage, popup => m_Popups.Remove(popup));

                m_App = createApp();
                m_App.NavigationProxy.Inner = m_Navigation;
                m_App.DescendantAdded += (sender, e) => Attach(e.Element);
                m_App.SendStart();
                return 0;
            });
        }

        public void Stop()
        {
            m_Main.Stop();
        }

        public void Sleep()
        {
            m_Asleep = true;
            m_App.SendSleep();
        }

        public void Resume()
        {
            m_Asleep = false;
            m_App.SendResume();
        }

        /// <summary>
        /// The renderers' part after each piece of work: the main page is shown (Appearing), and the
        /// ShellContent of the shown tab gets its page made from its ContentTemplate; the Shell then sends
        /// that page's Appearing itself.
        /// </summary>
        void Realize()
        {
            if (m_App == null)
                return;
            var mainPage = m_App.MainPage;
            if (mainPage != m_ShownMainPage)
            {
                var old = m_ShownMainPage;
                m_ShownMainPage = mainPage;
                if (old != null && !(old is Shell))
                    old.SendDisappearing();
                m_Navigation.SetRoot(mainPage);
                AttachTree(mainPage);
                if (mainPage != null && !(mainPage is Shell))
                    mainPage.SendAppearing();
            }
            if (mainPage is Shell shell)
            {
                var content = shell.CurrentItem?.CurrentItem?.CurrentItem as IShellContentController;
                if (content != null && content.Page == null)
                    content.GetOrCreateContent();
            }
        }

        /// <summary>What a renderer does for each element it shows: pages are platform-enabled, focus requests are answered.</summary>
        void Attach(Element element)
        {
            if (element is Page page)
                page.IsPlatformEnabled = true;
            if (element is VisualElement visual)
            {
                visual.FocusChangeRequested -= OnFocusChangeRequested;
                visual.FocusChangeRequested += OnFocusChangeRequested;
            }
        }

        void AttachTree(Element element)
        {
            if (element == null)
                return;
            Attach(element);
            foreach (var child in ((IElementController)element).LogicalChildren.ToList())
                AttachTree(child);
        }

        void OnFocusChangeRequested(object sender, VisualElement.FocusRequestArgs args)
        {
            var element = (VisualElement)sender;
            args.Result = true;
            SetFocused(element, args.Focus);
            if (args.Focus && element is Picker picker)
                OpenDialog(new PickerDialog(this, picker));
        }

        /// <summary>The native view gains or loses focus (one at a time, as on Android); Focused/Unfocused follow.</summary>
        void SetFocused(VisualElement element, bool focused)
        {
            if (focused && m_Focused != null && m_Focused != element)
                SetFocused(m_Focused, false);
            if (!focused)
                m_Dialogs.RemoveAll(d => d is PickerDialog p && p.Picker == element);
            m_Focused = focused ? element : (m_Focused == element ? null : m_Focused);
            if (element.IsFocused != focused)
                ((IElementController)element).SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, focused);
        }

        void OpenDialog(Dialog dialog)
        {
            m_Dialogs.Add(dialog);
        }

        void ShowPopup(BasePopup popup)
        {
            m_Popups.Add(popup);
            AttachTree(popup.Content);
        }

        void OnCrash(Exception ex)
        {
            Crashes.Add(ex);
            var trace = (ex.StackTrace ?? "").Split('\n').Take(6).Select(l => "     " + l.Trim());
            Report($"!! the app crashed (on a device it would close): {ex.GetType().FullName}: {ex.Message}\n{string.Join("\n", trace)}");
        }

        /// <summary>The page Android shows now: the Shell's presented page (modal or pushed page included), or the main page's.</summary>
        Page PresentedPage()
        {
            var main = m_App?.MainPage;
            if (main is Shell shell)
                return shell.CurrentPage;
            if (main == null)
                return null;
            var page = m_Navigation.Roots.LastOrDefault() ?? main;
            while (page is NavigationPage navigation && navigation.CurrentPage != null)
                page = navigation.CurrentPage;
            return page;
        }

        /// <summary>
        /// The hardware back key: a dialog or light-dismiss popup closes; otherwise the main page (the Shell)
        /// gets it, and when nothing takes it Android leaves the app (it goes to the background).
        /// </summary>
        string Back()
        {
            if (m_Dialogs.Count > 0)
            {
                var dialog = m_Dialogs[m_Dialogs.Count - 1];
                m_Dialogs.Remove(dialog);
                dialog.Dismiss();
                return "back: the dialog closes";
            }
            if (m_Popups.Count > 0)
            {
                var popup = m_Popups[m_Popups.Count - 1];
                if (!popup.IsLightDismissEnabled)
                    return "back: this popup does not close on back";
                popup.LightDismiss();
                m_Popups.Remove(popup);
                return "back: the popup closes";
            }
            var root = m_Navigation.Roots.LastOrDefault();
            if (root != null && root.SendBackButtonPressed())
                return null;
            Sleep();
            return "back: nothing to go back to, Android leaves the app (it goes to the background; 'resume' brings it back)";
        }

        static void ResetForms()
        {
            // A fresh process on a device: no registrations, subscribers or routes left from an earlier host.
            var flags = BindingFlags.NonPublic | BindingFlags.Static;
            var dependency = typeof(DependencyService);
            (dependency.GetField("DependencyTypes", flags)?.GetValue(null) as System.Collections.IList)?.Clear();
            (dependency.GetField("DependencyImplementations", flags)?.GetValue(null) as System.Collections.IDictionary)?.Clear();
            dependency.GetField("s_initialized", flags)?.SetValue(null, false);
            typeof(MessagingCenter).GetMethod("ClearSubscribers", flags)?.Invoke(null, null);
            typeof(Routing).GetMethod("Clear", flags)?.Invoke(null, null);
        }

        List<string> TakeEvents()
        {
            lock (m_Events)
            {
                var events = m_Events.ToList();
                m_Events.Clear();
                return events;
            }
        }

        #region Dialogs

        /// <summary>A dialog Android shows over the page; the person answers it or closes it with back.</summary>
        abstract class Dialog
        {
            public abstract void Describe(List<string> lines);

            /// <summary>Answers with the text (null: the cancel button); returns an error text or null.</summary>
            public abstract string Answer(string text);

            /// <summary>Back or a touch outside closes it.</summary>
            public abstract void Dismiss();

            protected static bool Same(string a, string b) => a != null && b != null && string.Equals(a.Trim(), b.Trim(), StringComparison.OrdinalIgnoreCase);
        }

        sealed class AlertDialog : Dialog
        {
            readonly AlertArguments m_Args;

            public AlertDialog(AlertArguments args) => m_Args = args;

            public override void Describe(List<string> lines)
            {
                lines.Add("+--- alert: " + m_Args.Title);
                foreach (var line in (m_Args.Message ?? "").Split('\n'))
                    lines.Add("| " + line.TrimEnd('\r'));
                lines.Add("| buttons: " + (m_Args.Accept != null ? "[" + m_Args.Accept + "] " : "") + "[" + m_Args.Cancel + "]   ('answer BUTTON')");
            }

            public override string Answer(string text)
            {
                if (text == null || Same(text, m_Args.Cancel))
                    m_Args.SetResult(false);
                else if (Same(text, m_Args.Accept))
                    m_Args.SetResult(true);
                else
                    return "answer one of: " + (m_Args.Accept != null ? m_Args.Accept + ", " : "") + m_Args.Cancel;
                return null;
            }

            public override void Dismiss() => m_Args.SetResult(false);
        }

        sealed class SheetDialog : Dialog
        {
            readonly ActionSheetArguments m_Args;

            public SheetDialog(ActionSheetArguments args) => m_Args = args;

            List<string> Options()
            {
                var options = new List<string>();
                if (m_Args.Destruction != null)
                    options.Add(m_Args.Destruction);
                options.AddRange(m_Args.Buttons ?? Enumerable.Empty<string>());
                return options;
            }

            public override void Describe(List<string> lines)
            {
                lines.Add("+--- action sheet: " + m_Args.Title);
                var options = Options();
                for (int i = 0; i < options.Count; i++)
                    lines.Add($"| {i + 1}) {options[i]}");
                if (m_Args.Cancel != null)
                    lines.Add("| [" + m_Args.Cancel + "]");
                lines.Add("| ('answer OPTION' by text or number)");
            }

            public override string Answer(string text)
            {
                var options = Options();
                if (text == null || Same(text, m_Args.Cancel))
                {
                    m_Args.SetResult(m_Args.Cancel);
                    return null;
                }
                string chosen = options.FirstOrDefault(o => Same(o, text));
                if (chosen == null && int.TryParse(text, out int number) && number >= 1 && number <= options.Count)
                    chosen = options[number - 1];
                if (chosen == null)
                    return "answer one of: " + string.Join(", ", options);
                m_Args.SetResult(chosen);
                return null;
            }

            public override void Dismiss() => m_Args.SetResult(null);
        }

        sealed class PromptDialog : Dialog
        {
            readonly PromptArguments m_Args;

            public PromptDialog(PromptArguments args) => m_Args = args;

            public override void Describe(List<string> lines)
            {
                lines.Add("+--- prompt: " + m_Args.Title);
                foreach (var line in (m_Args.Message ?? "").Split('\n'))
                    lines.Add("| " + line.TrimEnd('\r'));
                lines.Add($"| text: \"{m_Args.InitialValue}\"" + (m_Args.Placeholder != null ? $" (placeholder {m_Args.Placeholder})" : "")
                    + $"  buttons: [{m_Args.Accept}] [{m_Args.Cancel}]   ('answer TEXT', 'answer' alone cancels)");
            }

            public override string Answer(string text)
            {
                if (text != null && m_Args.MaxLength >= 0 && text.Length > m_Args.MaxLength)
                    text = text.Substring(0, m_Args.MaxLength);
                m_Args.SetResult(text);
                return null;
            }

            public override void Dismiss() => m_Args.SetResult(null);
        }

        /// <summary>The list dialog a focused Picker opens on Android.</summary>
        sealed class PickerDialog : Dialog
        {
            readonly FormsPlatform m_Platform;

            public PickerDialog(FormsPlatform platform, Picker picker)
            {
                m_Platform = platform;
                Picker = picker;
            }

            public Picker Picker { get; }

            public override void Describe(List<string> lines)
            {
                lines.Add("+--- picker: " + Picker.Title);
                var items = Picker.Items;
                for (int i = 0; i < items.Count; i++)
                    lines.Add($"| {i}) {items[i]}" + (i == Picker.SelectedIndex ? "  (selected)" : ""));
                lines.Add("| ('answer INDEX' or item text, 'answer' alone cancels)");
            }

            public override string Answer(string text)
            {
                if (text == null)
                {
                    Dismiss();
                    return null;
                }
                int index = IndexOf(Picker, text);
                if (index < 0)
                    return "no such item: " + text;
                ((IElementController)Picker).SetValueFromRenderer(Picker.SelectedIndexProperty, index);
                Dismiss();
                return null;
            }

            public override void Dismiss() => m_Platform.SetFocused(Picker, false);
        }

        static int IndexOf(Picker picker, string text)
        {
            var items = picker.Items;
            if (int.TryParse(text, out int index) && index >= 0 && index < items.Count)
                return index;
            for (int i = 0; i < items.Count; i++)
                if (string.Equals(items[i], text, StringComparison.OrdinalIgnoreCase))
                    return i;
            return -1;
        }

        #endregion
    }

    /// <summary>
    /// The Android Platform's own INavigation (Application.NavigationProxy.Inner): the modal stack over the
    /// main page, with the Disappearing/Appearing the platform sends when a modal page comes and goes.
    /// </summary>
    sealed class PlatformNavigation : INavigation
    {
        readonly NavigationModel m_Model = new NavigationModel();

        public IEnumerable<Page> Roots => m_Model.Roots;

        public IReadOnlyList<Page> ModalStack => m_Model.Modals.ToList();

        public IReadOnlyList<Page> NavigationStack => new List<Page>();

        public void SetRoot(Page root)
        {
            m_Model.Clear();
            if (root != null)
                m_Model.Push(root, null);
        }

        public Task PushModalAsync(Page modal) => PushModalAsync(modal, true);

        public Task PushModalAsync(Page modal, bool animated)
        {
            m_Model.CurrentPage?.SendDisappearing();
            m_Model.PushModal(modal);
            if (m_Model.CurrentPage == modal)
                modal.SendAppearing();
            return Task.CompletedTask;
        }

        public Task<Page> PopModalAsync() => PopModalAsync(true);

        public Task<Page> PopModalAsync(bool animated)
        {
            var modal = m_Model.PopModal();
            modal.SendDisappearing();
            m_Model.CurrentPage?.SendAppearing();
            return Task.FromResult(modal);
        }

        public void InsertPageBefore(Page page, Page before) => throw Global("InsertPageBefore");

        public Task<Page> PopAsync() => throw Global("PopAsync");

        public Task<Page> PopAsync(bool animated) => throw Global("PopAsync");

        public Task PopToRootAsync() => throw Global("PopToRootAsync");

        public Task PopToRootAsync(bool animated) => throw Global("PopToRootAsync");

        public Task PushAsync(Page page) => throw Global("PushAsync");

        public Task PushAsync(Page page, bool animated) => throw Global("PushAsync");

        public void RemovePage(Page page) => throw Global("RemovePage");

        static InvalidOperationException Global(string what) =>
            new InvalidOperationException(what + " is not supported globally on Android, please use a NavigationPage.");
    }

    /// <summary>A TextWriter whose lines go to the host's report (what the device says).</summary>
    sealed class ReportWriter : TextWriter
    {
        readonly Action<string> m_Report;
        readonly StringBuilder m_Line = new StringBuilder();

        public ReportWriter(Action<string> report) => m_Report = report;

        public override Encoding Encoding => Encoding.UTF8;

        public override void Write(char value)
        {
            lock (m_Line)
            {
                if (value == '\n')
                {
                    m_Report(m_Line.ToString().TrimEnd('\r'));
                    m_Line.Clear();
                }
                else
                    m_Line.Append(value);
            }
        }
    }
}
