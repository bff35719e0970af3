// Stand-in for Xamarin.CommunityToolkit's popups (the package is not served here). A popup is shown by
// handing it to the platform through MessagingCenter (ShowPopupMessage); Dismiss completes the task that
// ShowPopupAsync returned and tells the platform to close it (DismissPopupMessage).
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

[assembly: XmlnsDefinition("http://xamarin.com/schemas/2020/toolkit", "Xamarin.CommunityToolkit.UI.Views")]

namespace Xamarin.CommunityToolkit.UI.Views
{
    [ContentProperty(nameof(Content))]
    public abstract class BasePopup : VisualElement
    {
        public const string ShowPopupMessage = "Xamarin.CommunityToolkit.ShowPopup";
        public const string DismissPopupMessage = "Xamarin.CommunityToolkit.DismissPopup";

        View content;

        public View Content
        {
            get => content;
            set
            {
                if (content != null)
                    content.Parent = null;
                content = value;
                if (content != null)
                    content.Parent = this;
            }
        }

        public Size Size { get; set; }

        public bool IsLightDismissEnabled { get; set; } = true;

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            if (content != null)
                SetInheritedBindingContext(content, BindingContext);
        }

        /// <summary>Called by the platform when the user taps outside a light-dismissable popup.</summary>
        public abstract void LightDismiss();
    }

    public abstract class Popup<T> : BasePopup
    {
        readonly TaskCompletionSource<T> result = new TaskCompletionSource<T>();

        public Task<T> Result => result.Task;

        public void Dismiss(T value)
        {
            if (result.TrySetResult(value))
                MessagingCenter.Send<BasePopup>(this, DismissPopupMessage);
        }

        public override void LightDismiss()
        {
            if (IsLightDismissEnabled)
                Dismiss(default(T));
        }
    }

    /// <summary>Header with a content that shows when the header is tapped.</summary>
    public class Expander : StackLayout
    {
        View header;
        View content;
        bool isExpanded;

        public Expander()
        {
            Spacing = 0;
            var tap = new TapGestureRecognizer();
            tap.Tapped += (s, e) => IsExpanded = !IsExpanded;
            GestureRecognizers.Add(tap);
        }

        public View Header
        {
            get => header;
            set { header = value; Rebuild(); }
        }

        public View Content
        {
            get => content;
            set { content = value; Rebuild(); }
        }

        public bool IsExpanded
        {
            get => isExpanded;
            set { isExpanded = value; Rebuild(); }
        }

        void Rebuild()
        {
            Children.Clear();
            if (header != null)
                Children.Add(header);
            if (content != null && isExpanded)
                Children.Add(content);
        }
    }
}

namespace Xamarin.CommunityToolkit.Extensions
{
    using Xamarin.CommunityToolkit.UI.Views;

    public static class NavigationExtensions
    {
        public static Task<T> ShowPopupAsync<T>(this INavigation navigation, Popup<T> popup)
        {
            MessagingCenter.Send<BasePopup>(popup, BasePopup.ShowPopupMessage);
            return popup.Result;
        }
    }
}

namespace Xamarin.CommunityToolkit.Helpers
{
    public static class XCT
    {
        /// <summary>Nothing to set up in the stand-in; kept for the generated init caller.</summary>
        public static void Init()
        {
        }
    }
}
