/*
 * Builds the departure-order page in code, binding a connection view, a settings-linked error
 * label, a refreshable order list and a create button to view-model properties.
 */
using IXLANO.GALTAZO.Terminal.Converters;
using IXLANO.GALTAZO.Terminal.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace IXLANO.GALTAZO.Terminal.Views {
    public partial class TerminalDepartureShippingOrderPage : ContentPage {
        private TerminalDepartureShippingOrderPage DepartureRoot;
        /// <summary>
        /// The same CollectionView that is registered as "OrdersCollectionView" in the page's name
        /// scope.
        /// </summary>
        private CollectionView OrdersCollectionView;

        /// <summary>
        /// Builds the page in code; the error flag hides the warning and disables the departure
        /// button together.
        /// </summary>
        private void InitializeComponent() {
            var inverseBoolConverter = new InverseBoolConverter();
            var backgroundColorConverter = new IntToListInfoBackgroundColorConverter();
            var symbolConverter = new IntToListInfoSymbolConverter();
            var connectionView = new ConnectionView();
            var errorLabel = new Label();
            var settingsTap = new TapGestureRecognizer();
            var ordersLayout = new GridItemsLayout(ItemsLayoutOrientation.Vertical);
            var orderTemplate = new DataTemplate();
            var emptyLabel = new Label();
            var emptyLayout = new StackLayout();
            var ordersCollectionView = new CollectionView();
            var ordersRefreshView = new RefreshView();
            var createDepartureButton = new Button();
            var rootLayout = new StackLayout();

            INameScope nameScope = NameScope.GetNameScope(this) ?? new NameScope();
            NameScope.SetNameScope(this, nameScope);
            nameScope.RegisterName("DepartureRoot", this);
            if (StyleId == null) {
                StyleId = "DepartureRoot";
            }
            nameScope.RegisterName("OrdersCollectionView", ordersCollectionView);
            if (ordersCollectionView.StyleId == null) {
                ordersCollectionView.StyleId = "OrdersCollectionView";
            }
            DepartureRoot = this;
            OrdersCollectionView = ordersCollectionView;

            var resources = new ResourceDictionary();
            Resources = resources;
            resources.Add("InverseBoolConverter", inverseBoolConverter);
            backgroundColorConverter.DarkHighlight = (Color)Application.Current.Resources["TextColorHighlightDark"];
            backgroundColorConverter.DarkNormal = (Color)Application.Current.Resources["TextColorDark"];
            backgroundColorConverter.LightHighlight = (Color)Application.Current.Resources["TextColorHighlightLight"];
            backgroundColorConverter.LightNormal = (Color)Application.Current.Resources["TextColorLight"];
            resources.Add("IntToListInfoBackgroundColorConverter", backgroundColorConverter);
            resources.Add("IntToListInfoSymbolConverter", symbolConverter);

            SetBinding(Page.TitleProperty, new Binding("Title"));

            rootLayout.SetAppThemeColor(VisualElement.BackgroundColorProperty,
                (Color)Application.Current.Resources["BackgroundColorLight"],
                (Color)Application.Current.Resources["BackgroundColorDark"]);
            rootLayout.Children.Add(connectionView);

            errorLabel.Text = "No terminal selected!";
            errorLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsErrorMessageVisible"));
            errorLabel.TextColor = Color.Red;
            errorLabel.HorizontalOptions = LayoutOptions.CenterAndExpand;
            errorLabel.TextDecorations = TextDecorations.Underline;
            errorLabel.FontSize = Device.GetNamedSize(NamedSize.Large, typeof(Label));
            errorLabel.Margin = new Thickness(0, 10, 0, 0);
            settingsTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("NavigateToSettingsCommand"));
            errorLabel.GestureRecognizers.Add(settingsTap);
            rootLayout.Children.Add(errorLabel);

            ordersRefreshView.SetBinding(RefreshView.IsRefreshingProperty, new Binding("IsRefreshing", BindingMode.OneWay));
            ordersRefreshView.SetBinding(RefreshView.CommandProperty, new Binding("RefreshOrdersCommand"));

            ordersCollectionView.SetBinding(ItemsView.ItemsSourceProperty, new Binding("Orders"));
            ordersCollectionView.SetBinding(SelectableItemsView.SelectionChangedCommandProperty, new Binding("OpenScannerCommand"));
            ordersCollectionView.SetBinding(SelectableItemsView.SelectedItemProperty, new Binding("SelectedItem", BindingMode.TwoWay));
            ordersCollectionView.SelectionMode = SelectionMode.Single;
            ordersCollectionView.VerticalOptions = LayoutOptions.FillAndExpand;
            ordersLayout.VerticalItemSpacing = 15;
            ordersCollectionView.ItemsLayout = ordersLayout;

            ((IDataTemplate)orderTemplate).LoadTemplate = LoadShippingOrderTemplate;
            ordersCollectionView.ItemTemplate = orderTemplate;

            emptyLabel.Text = "No departing shipping orders";
            emptyLabel.VerticalOptions = LayoutOptions.CenterAndExpand;
            emptyLabel.HorizontalOptions = LayoutOptions.Center;
            emptyLayout.Children.Add(emptyLabel);
            ordersCollectionView.EmptyView = emptyLayout;

            ordersRefreshView.Content = ordersCollectionView;
            rootLayout.Children.Add(ordersRefreshView);

            createDepartureButton.Text = "Create new departure";
            createDepartureButton.Margin = new Thickness(10, 0, 10, 10);
            createDepartureButton.CornerRadius = 0;
            createDepartureButton.SetBinding(Button.CommandProperty, new Binding("CreateNewDepartureTranscationCommand"));
            createDepartureButton.SetBinding(VisualElement.IsEnabledProperty, new Binding("IsErrorMessageVisible", converter: inverseBoolConverter));
            rootLayout.Children.Add(createDepartureButton);

            Content = rootLayout;
        }
    }
}
