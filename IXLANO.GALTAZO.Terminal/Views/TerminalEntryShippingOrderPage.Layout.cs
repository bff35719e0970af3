/*
 * Builds the arriving-order page in code: a refreshable, single-select order list that runs the
 * scanner command on selection, plus a settings-linked error label and a create button.
 */
using IXLANO.GALTAZO.Terminal.Converters;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace IXLANO.GALTAZO.Terminal.Views
{
    public partial class TerminalEntryShippingOrderPage : ContentPage
    {
        /// <summary>
        /// Holds the page itself, set at build time.
        /// </summary>
        private TerminalEntryShippingOrderPage EntryRoot;
        /// <summary>
        /// Assigned in InitializeComponent and placed inside the refresh view.
        /// </summary>
        private CollectionView OrdersCollectionView;

        /// <summary>
        /// Callers cast the result to Color, so each key must hold a Color.
        /// </summary>
        private static object FindApplicationResource(string key)
        {
            return Application.Current.Resources[key];
        }

        /// <summary>
        /// Colour resources are read from Application.Current when the page is built, so the app
        /// resource dictionary must already hold these keys or the lookup fails.
        /// </summary>
        private void InitializeComponent()
        {
            EntryRoot = this;
            INameScope nameScope = NameScope.GetNameScope(this) ?? new NameScope();
            NameScope.SetNameScope(this, nameScope);
            nameScope.RegisterName("EntryRoot", this);

            var resources = new ResourceDictionary();
            Resources = resources;
            resources.Add("InverseBoolConverter", new InverseBoolConverter());
            resources.Add("IntToListInfoBackgroundColorConverter", new IntToListInfoBackgroundColorConverter
            {
                DarkHighlight = (Color)FindApplicationResource("TextColorHighlightDark"),
                DarkNormal = (Color)FindApplicationResource("TextColorDark"),
                LightHighlight = (Color)FindApplicationResource("TextColorHighlightLight"),
                LightNormal = (Color)FindApplicationResource("TextColorLight")
            });
            resources.Add("IntToListInfoSymbolConverter", new IntToListInfoSymbolConverter());

            this.SetBinding(TitleProperty, "Title");

            var rootLayout = new StackLayout();
            rootLayout.SetAppThemeColor(BackgroundColorProperty,
                (Color)FindApplicationResource("BackgroundColorLight"),
                (Color)FindApplicationResource("BackgroundColorDark"));

            rootLayout.Children.Add(new ConnectionView());

            var errorLabel = new Label
            {
                Text = "No terminal selected!",
                TextColor = Color.Red,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                TextDecorations = TextDecorations.Underline,
                Margin = new Thickness(0, 10, 0, 0)
            };
            errorLabel.SetBinding(IsVisibleProperty, "IsErrorMessageVisible");
            errorLabel.FontSize = Device.GetNamedSize(NamedSize.Large, errorLabel);
            var settingsTap = new TapGestureRecognizer();
            settingsTap.SetBinding(TapGestureRecognizer.CommandProperty, "NavigateToSettingsCommand");
            errorLabel.GestureRecognizers.Add(settingsTap);
            rootLayout.Children.Add(errorLabel);

            var refreshView = new RefreshView();
            refreshView.SetBinding(RefreshView.IsRefreshingProperty, "IsRefreshing", BindingMode.OneWay);
            refreshView.SetBinding(RefreshView.CommandProperty, "RefreshOrdersCommand");

            OrdersCollectionView = new CollectionView();
            OrdersCollectionView.SetBinding(ItemsView.ItemsSourceProperty, "Orders");
            OrdersCollectionView.SetBinding(SelectableItemsView.SelectionChangedCommandProperty, "OpenScannerCommand");
            OrdersCollectionView.SetBinding(SelectableItemsView.SelectedItemProperty, "SelectedItem", BindingMode.TwoWay);
            OrdersCollectionView.SelectionMode = SelectionMode.Single;
            OrdersCollectionView.VerticalOptions = LayoutOptions.FillAndExpand;
            OrdersCollectionView.ItemsLayout = new GridItemsLayout(ItemsLayoutOrientation.Vertical)
            {
                VerticalItemSpacing = 15
            };
            OrdersCollectionView.ItemTemplate = new DataTemplate(LoadShippingOrderTemplate);

            var emptyView = new StackLayout();
            emptyView.Children.Add(new Label
            {
                Text = "No arriving shipping orders",
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.Center
            });
            OrdersCollectionView.EmptyView = emptyView;

            refreshView.Content = OrdersCollectionView;
            rootLayout.Children.Add(refreshView);

            var createEntryButton = new Button
            {
                Text = "Create new entry",
                Margin = new Thickness(10, 0, 10, 10),
                CornerRadius = 0
            };
            createEntryButton.SetBinding(Button.CommandProperty, "CreateNewArrivalTranscationCommand");
            createEntryButton.SetBinding(IsEnabledProperty, new Binding("IsErrorMessageVisible",
                converter: (IValueConverter)resources["InverseBoolConverter"]));
            rootLayout.Children.Add(createEntryButton);

            Content = rootLayout;
        }
    }
}
