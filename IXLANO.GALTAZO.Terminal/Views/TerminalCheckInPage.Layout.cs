/*
 * Builds the check-in page's view tree in code: converters go into the page resources first, then
 * a seven-row grid holds order info, barcode entry, buffer commands, scan log and counters,
 * followed by the zone picker and commit button. Values bind to the BindingContext, while entry
 * completion and commit clicks go to handlers elsewhere in the class.
 */
using IXLANO.GALTAZO.Terminal.Converters;
using Xamarin.Forms;

namespace IXLANO.GALTAZO.Terminal.Views
{
    public partial class TerminalCheckInPage : ContentPage
    {
        private TerminalCheckInPage root;
        private BackButtonBehavior BackButton;
        private Entry barcodeEntry;
        private CollectionView ScanLogCollectionView;
        private Picker StorageZonePicker;

        /// <summary>
        /// Throws if the key is absent from the application resources.
        /// </summary>
        private static Color GetResourceColor(string key)
        {
            return (Color)Application.Current.Resources[key];
        }

        /// <summary>
        /// Sets the Grid attached properties in one call; every use in this file spans all three
        /// mainGrid columns, so each row fills the full width.
        /// </summary>
        private static void PlaceInGrid(View view, int row, int column, int columnSpan)
        {
            Grid.SetRow(view, row);
            Grid.SetColumn(view, column);
            Grid.SetColumnSpan(view, columnSpan);
        }

        /// <summary>
        /// Builds the page in code: the page resources must be registered first, because later
        /// bindings look converters up by key and would throw if they were missing. The named
        /// fields are only assigned here.
        /// </summary>
        private void InitializeComponent()
        {
            root = this;

            Resources = new ResourceDictionary
            {
                { "InvertedToBooleanConverter", new InvertedToBooleanConverter() },
                { "ToBooleanConverter", new ToBooleanConverter() },
                { "DateTimeConverter", new DateTimeConverter() },
                { "AllEqualZeroToColorConverter", new AllEqualZeroToColorConverter() },
                { "TerminalTransactionCategoryToVisibilityConverter", new TerminalTransactionCategoryToVisibilityConverter() },
                { "IntToBoolConverter", new IntToBoolConverter() },
                { "AllTrueMultiConverter", new AllTrueMultiConverter() }
            };

            this.SetBinding(Page.TitleProperty, "Title");
            Shell.SetNavBarIsVisible(this, true);
            Shell.SetTabBarIsVisible(this, false);

            BackButton = new BackButtonBehavior { IsEnabled = true };
            BackButton.SetBinding(BackButtonBehavior.CommandProperty, "GoBackCommand");
            Shell.SetBackButtonBehavior(this, BackButton);

            var rootLayout = new StackLayout { Spacing = 0 };
            rootLayout.SetAppThemeColor(VisualElement.BackgroundColorProperty,
                GetResourceColor("BackgroundColorLight"), GetResourceColor("BackgroundColorDark"));
            rootLayout.Children.Add(new ConnectionView());

            var mainGrid = new Grid
            {
                BackgroundColor = Color.Transparent,
                RowSpacing = 0
            };
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            mainGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            mainGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            mainGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            // Order information
            var orderInfoLabel = new Label
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
                Margin = new Thickness(0, 0),
                Padding = new Thickness(5),
                FontSize = Device.RuntimePlatform == Device.iOS ? 20d
                    : Device.RuntimePlatform == Device.Android ? 16d
                    : 10d
            };
            PlaceInGrid(orderInfoLabel, 0, 0, 3);
            orderInfoLabel.SetBinding(Label.TextProperty, "OrderInfo");
            mainGrid.Children.Add(orderInfoLabel);

            // Manual barcode entry
            var manualEntryLayout = new StackLayout();
            PlaceInGrid(manualEntryLayout, 1, 0, 3);
            manualEntryLayout.SetBinding(VisualElement.IsVisibleProperty, "IsManualEntry");

            barcodeEntry = new Entry
            {
                PlaceholderColor = Color.Gray,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HorizontalTextAlignment = TextAlignment.Center,
                Margin = new Thickness(40, 0),
                Placeholder = "Enter Barcode Here",
                MaxLength = 50,
                Keyboard = Keyboard.Numeric,
                ClearButtonVisibility = ClearButtonVisibility.WhileEditing,
                IsSpellCheckEnabled = false,
                IsTextPredictionEnabled = false
            };
            barcodeEntry.SetBinding(Entry.TextProperty, "ScannedBarcode", BindingMode.TwoWay);
            barcodeEntry.SetBinding(VisualElement.IsEnabledProperty, "IsManualEntry");
            barcodeEntry.Completed += BarcodeEntry_Completed;
            manualEntryLayout.Children.Add(barcodeEntry);
            mainGrid.Children.Add(manualEntryLayout);

            // Buffer commands
            var bufferCommandsLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(0, 0),
                Padding = new Thickness(10, 0)
            };
            PlaceInGrid(bufferCommandsLayout, 2, 0, 3);

            var removeLastButton = new Button
            {
                IsVisible = false,
                Text = "Remove Last",
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            removeLastButton.SetBinding(Button.CommandProperty, "RemoveLastBarcodeCommand");
            removeLastButton.SetBinding(VisualElement.IsEnabledProperty, "BufferCommandsEnabled");
            bufferCommandsLayout.Children.Add(removeLastButton);

            var simulateButton = new Button { Text = "Simulate" };
            simulateButton.SetBinding(Button.CommandProperty, "SimulateScanCommand");
            simulateButton.SetBinding(VisualElement.IsVisibleProperty, "IsSimulationCommandsVisible");
            bufferCommandsLayout.Children.Add(simulateButton);
            mainGrid.Children.Add(bufferCommandsLayout);

            // Buffer information and errors
            var bufferInfoLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(0, 0),
                Padding = new Thickness(10, 5)
            };
            PlaceInGrid(bufferInfoLayout, 3, 0, 3);

            var bufferInfoLabel = new Label
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                FontSize = Device.GetNamedSize(NamedSize.Title, typeof(Label)),
                Margin = new Thickness(0, 0, 0, 0)
            };
            bufferInfoLabel.SetBinding(Label.TextProperty, "BufferInfo");
            bufferInfoLayout.Children.Add(bufferInfoLabel);

            var errorMessageLabel = new Label
            {
                TextColor = Color.Red,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                FontSize = Device.GetNamedSize(NamedSize.Large, typeof(Label))
            };
            errorMessageLabel.SetBinding(Label.TextProperty, "ErrorMessage");
            errorMessageLabel.SetBinding(VisualElement.IsVisibleProperty, "IsErrorMessageVisible");
            bufferInfoLayout.Children.Add(errorMessageLabel);
            mainGrid.Children.Add(bufferInfoLayout);

            var scanLogFrame = new Frame
            {
                Margin = new Thickness(0),
                CornerRadius = 0f,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            PlaceInGrid(scanLogFrame, 4, 0, 3);
            mainGrid.Children.Add(scanLogFrame);

            // Scan log
            var scanLogRefreshView = new RefreshView();
            PlaceInGrid(scanLogRefreshView, 4, 0, 3);
            scanLogRefreshView.SetBinding(RefreshView.IsRefreshingProperty, "IsRefreshing", BindingMode.OneWay);
            scanLogRefreshView.SetBinding(RefreshView.CommandProperty, "RefreshOrdersCommand");

            ScanLogCollectionView = new CollectionView
            {
                SelectionMode = SelectionMode.None,
                Margin = new Thickness(0),
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            PlaceInGrid(ScanLogCollectionView, 4, 0, 3);
            ScanLogCollectionView.SetAppThemeColor(VisualElement.BackgroundColorProperty,
                GetResourceColor("BackgroundColorLight"), GetResourceColor("BackgroundColorDark"));
            ScanLogCollectionView.SetBinding(ItemsView.ItemsSourceProperty, "BarcodeBuffer");
            ScanLogCollectionView.ItemTemplate = new DataTemplate(LoadScanLogItemTemplate);

            var emptyViewLayout = new StackLayout
            {
                Opacity = 0.4,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            emptyViewLayout.SetBinding(VisualElement.IsVisibleProperty,
                new Binding("Progress.IsLoading", BindingMode.OneWay,
                    (IValueConverter)Resources["InvertedToBooleanConverter"]));

            var emptyViewLabel = new Label
            {
                Margin = new Thickness(10, 10, 10, 10),
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                TextColor = Color.LightGray,
                Text = "No Records"
            };
            emptyViewLabel.SetDynamicResource(VisualElement.StyleProperty, "TitleStyle");
            emptyViewLayout.Children.Add(emptyViewLabel);
            ScanLogCollectionView.EmptyView = emptyViewLayout;

            scanLogRefreshView.Content = ScanLogCollectionView;
            mainGrid.Children.Add(scanLogRefreshView);

            // Counters
            var countersGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(0, 0),
                RowSpacing = 0,
                Padding = new Thickness(10, 5)
            };
            PlaceInGrid(countersGrid, 5, 0, 3);
            countersGrid.SetBinding(VisualElement.IsVisibleProperty,
                new Binding("TerminalTransaction.ShippingOrderID",
                    converter: (IValueConverter)Resources["IntToBoolConverter"]));
            countersGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            countersGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            countersGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            countersGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            countersGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            countersGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            countersGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            var packagesCaptionLabel = new Label
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                Text = "Packages:",
                FontSize = Device.GetNamedSize(NamedSize.Subtitle, typeof(Label))
            };
            Grid.SetColumn(packagesCaptionLabel, 0);
            Grid.SetRow(packagesCaptionLabel, 0);
            countersGrid.Children.Add(packagesCaptionLabel);

            var packagesMatchedLabel = new Label
            {
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label))
            };
            Grid.SetColumn(packagesMatchedLabel, 0);
            Grid.SetRow(packagesMatchedLabel, 1);
            packagesMatchedLabel.SetBinding(Label.TextProperty, "PackagesMatchedText");
            countersGrid.Children.Add(packagesMatchedLabel);

            var firstSeparator = new BoxView
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                HeightRequest = 46,
                WidthRequest = 1,
                Color = Color.DarkGray
            };
            Grid.SetColumn(firstSeparator, 1);
            Grid.SetRow(firstSeparator, 0);
            Grid.SetRowSpan(firstSeparator, 2);
            countersGrid.Children.Add(firstSeparator);

            var shipmentsCaptionLabel = new Label
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                Text = "Shipments:",
                FontSize = Device.GetNamedSize(NamedSize.Subtitle, typeof(Label))
            };
            Grid.SetColumn(shipmentsCaptionLabel, 2);
            Grid.SetRow(shipmentsCaptionLabel, 0);
            countersGrid.Children.Add(shipmentsCaptionLabel);

            var shipmentsMatchedLabel = new Label
            {
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label)),
                Margin = new Thickness(0),
                Padding = new Thickness(0)
            };
            Grid.SetColumn(shipmentsMatchedLabel, 2);
            Grid.SetRow(shipmentsMatchedLabel, 1);
            shipmentsMatchedLabel.SetBinding(Label.TextProperty, "ShipmentsMatchedText");
            countersGrid.Children.Add(shipmentsMatchedLabel);

            var secondSeparator = new BoxView
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                HeightRequest = 46,
                WidthRequest = 1,
                Color = Color.DarkGray
            };
            Grid.SetColumn(secondSeparator, 3);
            Grid.SetRowSpan(secondSeparator, 2);
            countersGrid.Children.Add(secondSeparator);

            var newCaptionLabel = new Label
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                Text = "New:",
                FontSize = Device.GetNamedSize(NamedSize.Subtitle, typeof(Label))
            };
            Grid.SetColumn(newCaptionLabel, 4);
            Grid.SetRow(newCaptionLabel, 0);
            countersGrid.Children.Add(newCaptionLabel);

            var newPackagesLabel = new Label
            {
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label))
            };
            Grid.SetColumn(newPackagesLabel, 4);
            Grid.SetRow(newPackagesLabel, 1);
            newPackagesLabel.SetBinding(Label.TextProperty, "NewPackagesText");
            countersGrid.Children.Add(newPackagesLabel);

            mainGrid.Children.Add(countersGrid);
            rootLayout.Children.Add(mainGrid);

            // Storage zone
            StorageZonePicker = new Picker
            {
                IsVisible = false,
                Title = "Scan or Select Zone",
                ItemDisplayBinding = new Binding("Name")
            };
            StorageZonePicker.SetBinding(Picker.ItemsSourceProperty, "TerminalStorageZoneList");
            StorageZonePicker.SetBinding(Picker.SelectedItemProperty, "SelectedStorageZone");
            rootLayout.Children.Add(StorageZonePicker);

            // Commit
            var commitButton = new Button
            {
                Margin = new Thickness(10, 10, 10, 10),
                Padding = new Thickness(0),
                IsVisible = true,
                TextTransform = TextTransform.Uppercase
            };
            commitButton.SetBinding(Button.TextProperty, "CommitButtonText");
            commitButton.Clicked += ShowCommitPageDialog;
            commitButton.SetBinding(VisualElement.IsEnabledProperty, "BufferCommandsEnabled");
            rootLayout.Children.Add(commitButton);

            Content = rootLayout;
        }
    }
}
