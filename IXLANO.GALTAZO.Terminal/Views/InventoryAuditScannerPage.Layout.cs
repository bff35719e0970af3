/*
 * Builds the audit scanner page in code: a barcode entry, the buffer buttons, buffer info and
 * error text, the pull-to-refresh scan log and a completion button. All of these are bound by
 * property name to the page's BindingContext.
 */
using IXLANO.GALTAZO.Shipper.Globals.Models;
using IXLANO.GALTAZO.Terminal.ViewModels;
using IXLANO.GALTAZO.Terminal.Views.Popups;
using System.ComponentModel;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace IXLANO.GALTAZO.Terminal.Views
{
    public partial class InventoryAuditScannerPage : ContentPage
    {
        private bool _isBusy;
        /// <summary>
        /// Assigned to this page itself when the layout is built, so bindings and item templates
        /// can refer back to the page.
        /// </summary>
        private InventoryAuditScannerPage AuditScannerRoot;
        private BackButtonBehavior BackButton;
        /// <summary>
        /// Its text is two-way bound to ScannedBarcode; pressing Enter raises Completed, which
        /// calls BarcodeEntry_Completed.
        /// </summary>
        private Entry barcodeEntry;
        /// <summary>
        /// Shows BarcodeBuffer through LoadScanLogItemTemplate, with a faded "No Records" view
        /// while no loading is in progress.
        /// </summary>
        private CollectionView ScanLogCollectionView;

        /// <summary>
        /// Builds the whole layout in code. Rows 0–2 and 4 size to their content, and row 3 takes
        /// the remaining height for the scan log.
        /// </summary>
        private void InitializeComponent()
        {
            AuditScannerRoot = this;
            INameScope nameScope = NameScope.GetNameScope(this) ?? new NameScope();
            NameScope.SetNameScope(this, nameScope);
            nameScope.RegisterName("AuditScannerRoot", this);

            Resources = new ResourceDictionary
            {
                { "InvertedToBooleanConverter", new Converters.InvertedToBooleanConverter() },
                { "ToBooleanConverter", new Converters.ToBooleanConverter() },
                { "IntToBoolConverter", new Converters.IntToBoolConverter() },
                { "DateTimeConverter", new Converters.DateTimeConverter() }
            };

            this.SetBinding(TitleProperty, "Title");
            Shell.SetNavBarIsVisible(this, true);
            Shell.SetTabBarIsVisible(this, false);

            BackButton = new BackButtonBehavior { IsEnabled = true };
            BackButton.SetBinding(BackButtonBehavior.CommandProperty, "GoBackCommand");
            Shell.SetBackButtonBehavior(this, BackButton);

            ToolbarItem createCargoItem = new ToolbarItem
            {
                IconImageSource = new FontImageSource
                {
                    FontFamily = Application.Current.Resources["FontAwesomeSolid"] as OnPlatform<string>,
                    Glyph = "\uF067",
                    Size = 20
                }
            };
            createCargoItem.SetBinding(MenuItem.CommandProperty, "NavigateToCreateCargoCommand");
            ToolbarItems.Add(createCargoItem);

            StackLayout rootLayout = new StackLayout();
            rootLayout.SetOnAppTheme<object>(VisualElement.BackgroundColorProperty,
                Application.Current.Resources["BackgroundColorLight"],
                Application.Current.Resources["BackgroundColorDark"]);
            rootLayout.Children.Add(new ConnectionView());

            Grid outerGrid = new Grid
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Margin = Device.RuntimePlatform == Device.iOS ? new Thickness(0, 20, 0, 0) : new Thickness(0, 0, 0, 0)
            };

            Grid contentGrid = new Grid
            {
                BackgroundColor = Color.Transparent,
                RowSpacing = 0
            };
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            contentGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            contentGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            contentGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            // Barcode input
            StackLayout entryLayout = new StackLayout();
            Grid.SetRow(entryLayout, 0);
            Grid.SetColumn(entryLayout, 0);
            Grid.SetColumnSpan(entryLayout, 3);
            entryLayout.SetBinding(VisualElement.IsVisibleProperty, "IsManualEntry");

            Label scanLabel = new Label
            {
                Text = "Scan Barcode",
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                FontSize = Device.GetNamedSize(NamedSize.Large, typeof(Label)),
                Margin = new Thickness(0, 10, 0, 0)
            };
            Grid.SetRow(scanLabel, 0);
            entryLayout.Children.Add(scanLabel);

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
            entryLayout.Children.Add(barcodeEntry);
            contentGrid.Children.Add(entryLayout);

            // Buffer commands
            StackLayout commandLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(0, 0),
                Padding = new Thickness(10, 0)
            };
            Grid.SetRow(commandLayout, 1);
            Grid.SetColumn(commandLayout, 0);
            Grid.SetColumnSpan(commandLayout, 3);

            Button clearBufferButton = new Button
            {
                IsVisible = false,
                Text = "Clear Buffer",
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            clearBufferButton.SetBinding(Button.CommandProperty, "ClearBarcodeBufferCommand");
            clearBufferButton.SetBinding(VisualElement.IsEnabledProperty, "BufferCommandsEnabled");
            commandLayout.Children.Add(clearBufferButton);

            Button removeLastButton = new Button
            {
                IsVisible = false,
                Text = "Remove Last",
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            removeLastButton.SetBinding(Button.CommandProperty, "RemoveLastBarcodeCommand");
            removeLastButton.SetBinding(VisualElement.IsEnabledProperty, "BufferCommandsEnabled");
            commandLayout.Children.Add(removeLastButton);

            Button simulateButton = new Button { Text = "Simulate" };
            simulateButton.SetBinding(Button.CommandProperty, "SimulateScanCommand");
            simulateButton.SetBinding(VisualElement.IsVisibleProperty, "IsSimulationCommandsVisible");
            commandLayout.Children.Add(simulateButton);
            contentGrid.Children.Add(commandLayout);

            // Buffer info and errors
            StackLayout infoLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(0, 0),
                Padding = new Thickness(10, 5)
            };
            Grid.SetRow(infoLayout, 2);
            Grid.SetColumn(infoLayout, 0);
            Grid.SetColumnSpan(infoLayout, 3);

            Label bufferInfoLabel = new Label
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                FontSize = Device.GetNamedSize(NamedSize.Title, typeof(Label)),
                Margin = new Thickness(0, 0, 0, 0)
            };
            bufferInfoLabel.SetBinding(Label.TextProperty, "BufferInfo");
            infoLayout.Children.Add(bufferInfoLabel);

            Label errorLabel = new Label
            {
                TextColor = Color.Red,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                FontSize = Device.GetNamedSize(NamedSize.Large, typeof(Label))
            };
            errorLabel.SetBinding(Label.TextProperty, "ErrorMessage");
            errorLabel.SetBinding(VisualElement.IsVisibleProperty, "IsErrorMessageVisible");
            infoLayout.Children.Add(errorLabel);
            contentGrid.Children.Add(infoLayout);

            // Scan log
            Frame listFrame = new Frame
            {
                Margin = new Thickness(0),
                CornerRadius = 0,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetRow(listFrame, 3);
            Grid.SetColumn(listFrame, 0);
            Grid.SetColumnSpan(listFrame, 3);
            contentGrid.Children.Add(listFrame);

            RefreshView refreshView = new RefreshView();
            Grid.SetRow(refreshView, 3);
            Grid.SetColumn(refreshView, 0);
            Grid.SetColumnSpan(refreshView, 3);
            refreshView.SetBinding(RefreshView.IsRefreshingProperty, "IsRefreshing", BindingMode.OneWay);
            refreshView.SetBinding(RefreshView.CommandProperty, "RefreshOrdersCommand");

            ScanLogCollectionView = new CollectionView
            {
                SelectionMode = SelectionMode.None,
                Margin = new Thickness(0),
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetRow(ScanLogCollectionView, 3);
            Grid.SetColumn(ScanLogCollectionView, 0);
            Grid.SetColumnSpan(ScanLogCollectionView, 3);
            ScanLogCollectionView.SetOnAppTheme<object>(VisualElement.BackgroundColorProperty,
                Application.Current.Resources["BackgroundColorLight"],
                Application.Current.Resources["BackgroundColorDark"]);
            ScanLogCollectionView.SetBinding(ItemsView.ItemsSourceProperty, "BarcodeBuffer");
            ScanLogCollectionView.ItemTemplate = new DataTemplate(LoadScanLogItemTemplate);

            StackLayout emptyLayout = new StackLayout
            {
                Opacity = 0.4,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            emptyLayout.SetBinding(VisualElement.IsVisibleProperty,
                new Binding("Progress.IsLoading", converter: (IValueConverter)Resources["InvertedToBooleanConverter"]));

            Label emptyLabel = new Label
            {
                Margin = new Thickness(10, 10, 10, 10),
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                TextColor = Color.LightGray,
                Text = "No Records"
            };
            emptyLabel.SetDynamicResource(VisualElement.StyleProperty, "TitleStyle");
            emptyLayout.Children.Add(emptyLabel);
            ScanLogCollectionView.EmptyView = emptyLayout;

            refreshView.Content = ScanLogCollectionView;
            contentGrid.Children.Add(refreshView);

            // Footer
            Frame footerFrame = new Frame
            {
                Margin = new Thickness(0),
                CornerRadius = 0,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetRow(footerFrame, 4);
            Grid.SetColumn(footerFrame, 0);
            Grid.SetColumnSpan(footerFrame, 3);
            footerFrame.SetOnAppTheme<object>(VisualElement.BackgroundColorProperty,
                Application.Current.Resources["BackgroundColorLight"],
                Application.Current.Resources["BackgroundColorDark"]);
            contentGrid.Children.Add(footerFrame);

            Button completeButton = new Button
            {
                Text = "Complete zone audit",
                Margin = new Thickness(10, 10, 10, 10),
                Padding = new Thickness(0)
            };
            Grid.SetRow(completeButton, 4);
            Grid.SetColumn(completeButton, 0);
            Grid.SetColumnSpan(completeButton, 3);
            completeButton.Clicked += ShowCommitPageDialog;
            completeButton.SetBinding(VisualElement.IsEnabledProperty, "BufferCommandsEnabled");
            contentGrid.Children.Add(completeButton);

            outerGrid.Children.Add(contentGrid);
            rootLayout.Children.Add(outerGrid);
            Content = rootLayout;
        }
    }
}
