/*
 * Builds the cargo details page in code, binding its value labels to CargoDetails properties and
 * the history list to History.
 */
using Xamarin.Forms;

namespace IXLANO.GALTAZO.Terminal.Views {
    public partial class TerminalCargoDetailsPage : ContentPage {

        private void InitializeComponent() {
            double mediumSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label));
            double smallSize = Device.GetNamedSize(NamedSize.Small, typeof(Label));
            double captionSize = Device.GetNamedSize(NamedSize.Caption, typeof(Label));

            var resources = new ResourceDictionary();
            this.Resources = resources;
            resources.Add("TerminalTransactionCategoryConverter", new Converters.TerminalTransactionCategoryConverter());
            this.SetBinding(Page.TitleProperty, new Binding("Title"));
            Shell.SetNavBarIsVisible(this, true);
            Shell.SetTabBarIsVisible(this, false);

            var contentView = new ContentView();
            contentView.SetOnAppTheme<object>(VisualElement.BackgroundColorProperty,
                Application.Current.Resources["BackgroundColorLight"],
                Application.Current.Resources["BackgroundColorDark"]);

            var scrollView = new ScrollView();
            var rootStack = new StackLayout { Spacing = 0d };

            rootStack.Children.Add(new ConnectionView());

            var zoneStack = new StackLayout { Orientation = StackOrientation.Horizontal };
            zoneStack.Children.Add(new Label {
                Text = "Zone:",
                FontAttributes = FontAttributes.Bold,
                HorizontalOptions = LayoutOptions.Start,
                FontSize = mediumSize,
                Margin = new Thickness(5d)
            });
            var zoneValue = new Label { HorizontalOptions = LayoutOptions.Start, FontSize = mediumSize, Margin = new Thickness(5d) };
            zoneValue.SetBinding(Label.TextProperty, new Binding("CargoDetails.TerminalStorageZoneName"));
            zoneStack.Children.Add(zoneValue);
            rootStack.Children.Add(zoneStack);

            var statusStack = new StackLayout { Orientation = StackOrientation.Horizontal };
            statusStack.Children.Add(new Label {
                Text = "Status:",
                Padding = new Thickness(0d),
                FontAttributes = FontAttributes.Bold,
                HorizontalOptions = LayoutOptions.Start,
                FontSize = mediumSize,
                Margin = new Thickness(5d)
            });
            var statusValue = new Label { HorizontalOptions = LayoutOptions.Start, FontSize = mediumSize, Margin = new Thickness(5d) };
            statusValue.SetBinding(Label.TextProperty, new Binding("CargoDetails.CargoStatus"));
            statusStack.Children.Add(statusValue);
            rootStack.Children.Add(statusStack);

            var conditionStack = new StackLayout { Orientation = StackOrientation.Horizontal };
            conditionStack.Children.Add(new Label {
                Text = "Condition:",
                Padding = new Thickness(0d),
                FontAttributes = FontAttributes.Bold,
                HorizontalOptions = LayoutOptions.Start,
                FontSize = mediumSize,
                Margin = new Thickness(5d)
            });
            var conditionValue = new Label { HorizontalOptions = LayoutOptions.Start, FontSize = mediumSize, Margin = new Thickness(5d) };
            conditionValue.SetBinding(Label.TextProperty, new Binding("CargoDetails.CargoCondition"));
            conditionStack.Children.Add(conditionValue);
            rootStack.Children.Add(conditionStack);

            var createdStack = new StackLayout { Orientation = StackOrientation.Horizontal };
            createdStack.Children.Add(new Label {
                Text = "Created:",
                FontAttributes = FontAttributes.Bold,
                HorizontalOptions = LayoutOptions.Start,
                FontSize = mediumSize,
                Margin = new Thickness(5d)
            });
            var createdValue = new Label { HorizontalOptions = LayoutOptions.Start, FontSize = mediumSize, Margin = new Thickness(5d) };
            createdValue.SetBinding(Label.TextProperty, new Binding("CargoDetails.CreatedDateTime"));
            createdStack.Children.Add(createdValue);
            rootStack.Children.Add(createdStack);

            var transactionStack = new StackLayout { Orientation = StackOrientation.Horizontal };
            transactionStack.Children.Add(new Label {
                Text = "Terminal Transcation ID:",
                FontAttributes = FontAttributes.Bold,
                HorizontalOptions = LayoutOptions.Start,
                FontSize = mediumSize,
                Margin = new Thickness(5d)
            });
            var transactionValue = new Label { HorizontalOptions = LayoutOptions.Start, FontSize = mediumSize, Margin = new Thickness(5d) };
            transactionValue.SetBinding(Label.TextProperty, new Binding("CargoDetails.CreatedInTerminalTransactionID"));
            transactionStack.Children.Add(transactionValue);
            rootStack.Children.Add(transactionStack);

            var shipmentStack = new StackLayout { Orientation = StackOrientation.Horizontal };
            shipmentStack.Children.Add(new Label {
                Text = "Original Shipment ID:",
                FontAttributes = FontAttributes.Bold,
                HorizontalOptions = LayoutOptions.Start,
                FontSize = mediumSize,
                Margin = new Thickness(5d)
            });
            var shipmentValue = new Label { HorizontalOptions = LayoutOptions.Start, FontSize = mediumSize, Margin = new Thickness(5d) };
            shipmentValue.SetBinding(Label.TextProperty, new Binding("CargoDetails.OriginalShipmentID"));
            shipmentStack.Children.Add(shipmentValue);
            rootStack.Children.Add(shipmentStack);

            rootStack.Children.Add(new Label {
                Text = "Goods",
                FontSize = captionSize,
                Margin = new Thickness(5d, 20d, 0d, 0d)
            });
            rootStack.Children.Add(new BoxView {
                Margin = new Thickness(0d, 0d, 0d, 5d),
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                HeightRequest = 1d,
                WidthRequest = 600d,
                Color = Color.DarkGray
            });

            var descriptionGrid = new Grid();
            descriptionGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            descriptionGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            descriptionGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            var descriptionLabel = new Label {
                Text = "Description:",
                FontAttributes = FontAttributes.Bold,
                HorizontalOptions = LayoutOptions.Start,
                FontSize = mediumSize,
                Margin = new Thickness(5d),
                LineBreakMode = LineBreakMode.NoWrap
            };
            Grid.SetRow(descriptionLabel, 0);
            descriptionGrid.Children.Add(descriptionLabel);
            var descriptionValue = new Label { HorizontalOptions = LayoutOptions.Start, FontSize = mediumSize, Margin = new Thickness(5d) };
            Grid.SetColumn(descriptionValue, 1);
            descriptionValue.SetBinding(Label.TextProperty, new Binding("CargoDetails.GoodsDescription"));
            descriptionGrid.Children.Add(descriptionValue);
            rootStack.Children.Add(descriptionGrid);

            var packagesStack = new StackLayout { Orientation = StackOrientation.Horizontal };
            var packagesLabel = new Label {
                Text = "Nr. of Packages:",
                FontAttributes = FontAttributes.Bold,
                Margin = new Thickness(5d),
                FontSize = mediumSize
            };
            Grid.SetColumn(packagesLabel, 0);
            Grid.SetRow(packagesLabel, 0);
            packagesStack.Children.Add(packagesLabel);
            var packagesValue = new Label {
                Margin = new Thickness(5d),
                FontSize = mediumSize,
                VerticalOptions = LayoutOptions.StartAndExpand
            };
            Grid.SetColumn(packagesValue, 0);
            Grid.SetRow(packagesValue, 1);
            packagesValue.SetBinding(Label.TextProperty, new MultiBinding {
                StringFormat = "{0} ({1})",
                Bindings = {
                    new Binding("CargoDetails.NrOfPackages"),
                    new Binding("CargoDetails.PackagingUnit")
                }
            });
            packagesStack.Children.Add(packagesValue);
            rootStack.Children.Add(packagesStack);

            var measuresStack = new StackLayout();
            var measuresGrid = new Grid { RowSpacing = 0d };
            measuresGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            measuresGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            measuresGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            measuresGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            measuresGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

            var weightLabel = new Label {
                Text = "Weight",
                FontAttributes = FontAttributes.Bold,
                FontSize = mediumSize,
                Margin = new Thickness(5d, 10d, 0d, 0d)
            };
            Grid.SetColumn(weightLabel, 0);
            Grid.SetRow(weightLabel, 0);
            measuresGrid.Children.Add(weightLabel);
            var weightValue = new Label {
                Margin = new Thickness(5d, 0d, 0d, 0d),
                FontSize = smallSize,
                VerticalOptions = LayoutOptions.StartAndExpand
            };
            weightValue.SetBinding(Label.TextProperty, new Binding("CargoDetails.GrossWeightKG", stringFormat: "{0} (kg)"));
            Grid.SetColumn(weightValue, 0);
            Grid.SetRow(weightValue, 1);
            measuresGrid.Children.Add(weightValue);

            var cbmLabel = new Label {
                Text = "CBM",
                FontAttributes = FontAttributes.Bold,
                FontSize = mediumSize,
                Margin = new Thickness(0d, 10d, 0d, 0d)
            };
            Grid.SetColumn(cbmLabel, 1);
            Grid.SetRow(cbmLabel, 0);
            measuresGrid.Children.Add(cbmLabel);
            var cbmValue = new Label {
                FontSize = smallSize,
                VerticalOptions = LayoutOptions.StartAndExpand
            };
            cbmValue.SetBinding(Label.TextProperty, new Binding("CargoDetails.VolumeCBM", stringFormat: "{0} (m³)"));
            Grid.SetColumn(cbmValue, 1);
            Grid.SetRow(cbmValue, 1);
            measuresGrid.Children.Add(cbmValue);

            var ldmLabel = new Label {
                Text = "LDM",
                FontAttributes = FontAttributes.Bold,
                FontSize = mediumSize,
                Margin = new Thickness(0d, 10d, 0d, 0d)
            };
            Grid.SetColumn(ldmLabel, 2);
            Grid.SetRow(ldmLabel, 0);
            measuresGrid.Children.Add(ldmLabel);
            var ldmValue = new Label {
                FontSize = smallSize,
                VerticalOptions = LayoutOptions.StartAndExpand
            };
            ldmValue.SetBinding(Label.TextProperty, new Binding("CargoDetails.VolumeLDM", stringFormat: "{0} (ldm)"));
            Grid.SetColumn(ldmValue, 2);
            Grid.SetRow(ldmValue, 1);
            measuresGrid.Children.Add(ldmValue);

            measuresStack.Children.Add(measuresGrid);
            rootStack.Children.Add(measuresStack);

            var marksStack = new StackLayout { Orientation = StackOrientation.Horizontal };
            marksStack.Children.Add(new Label {
                Text = "Marks:",
                FontAttributes = FontAttributes.Bold,
                HorizontalOptions = LayoutOptions.Start,
                FontSize = mediumSize,
                Margin = new Thickness(5d, 15d, 5d, 5d)
            });
            var marksValue = new Label { HorizontalOptions = LayoutOptions.Start, FontSize = mediumSize, Margin = new Thickness(5d, 15d, 5d, 5d) };
            marksValue.SetBinding(Label.TextProperty, new Binding("CargoDetails.Marks"));
            marksStack.Children.Add(marksValue);
            rootStack.Children.Add(marksStack);

            var tagStack = new StackLayout { Orientation = StackOrientation.Horizontal };
            tagStack.Children.Add(new Label {
                Text = "Tag:",
                FontAttributes = FontAttributes.Bold,
                HorizontalOptions = LayoutOptions.Start,
                FontSize = mediumSize,
                Margin = new Thickness(5d, 10d, 5d, 5d),
                WidthRequest = 40d
            });
            var tagValue = new Label { HorizontalOptions = LayoutOptions.Start, FontSize = mediumSize, Margin = new Thickness(5d, 10d, 5d, 5d) };
            tagValue.SetBinding(Label.TextProperty, new Binding("CargoDetails.Tag"));
            tagStack.Children.Add(tagValue);
            rootStack.Children.Add(tagStack);

            rootStack.Children.Add(new Label {
                Text = "History",
                FontSize = captionSize,
                Margin = new Thickness(5d, 20d, 0d, 0d)
            });
            rootStack.Children.Add(new BoxView {
                Margin = new Thickness(0d, 0d, 0d, 5d),
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                HeightRequest = 1d,
                WidthRequest = 600d,
                Color = Color.DarkGray
            });

            var historyStack = new StackLayout();
            historyStack.SetBinding(BindableLayout.ItemsSourceProperty, new Binding("History"));
            BindableLayout.SetItemTemplate(historyStack, new DataTemplate(LoadTransactionTemplate));
            rootStack.Children.Add(historyStack);

            rootStack.Children.Add(new Label {
                Text = "Comments",
                FontSize = captionSize,
                Margin = new Thickness(5d, 20d, 0d, 0d)
            });
            rootStack.Children.Add(new BoxView {
                Margin = new Thickness(0d, 0d, 0d, 5d),
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                HeightRequest = 1d,
                WidthRequest = 600d,
                Color = Color.DarkGray
            });
            var commentsValue = new Label { HorizontalOptions = LayoutOptions.Start, FontSize = mediumSize, Margin = new Thickness(5d) };
            commentsValue.SetBinding(Label.TextProperty, new Binding("CargoDetails.Comments"));
            rootStack.Children.Add(commentsValue);

            scrollView.Content = rootStack;
            contentView.Content = scrollView;
            this.Content = contentView;
        }
    }
}
