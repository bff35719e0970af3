/*
 * Builds in code the visual tree for one shipping order row on the departure page: a themed card
 * showing status, Id, company, vehicle, trailer, reference and shipment count, wrapped in a
 * SwipeView whose right-hand item opens the order's details. LoadShippingOrderTemplate assembles
 * the tree, using CreateInfoLabel for the uniform bound text cells, CreateSeparator for the card's
 * top and bottom rules, and FindResource for colors, fonts and converters. Labels bind to
 * properties of the row item, while the swipe command binds to the view model of the page element
 * named "DepartureRoot".
 */
using IXLANO.GALTAZO.Terminal.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace IXLANO.GALTAZO.Terminal.Views
{
    public partial class TerminalDepartureShippingOrderPage : ContentPage
    {
        /// <summary>
        /// Looks in the page's own Resources first and falls back to the application-wide
        /// dictionary, so a page-level key overrides an app-level key with the same name.
        /// </summary>
        private object FindResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;
            // The fallback uses the indexer rather than TryGetValue, so a key missing from both
            // dictionaries is not handled here.
            return Application.Current.Resources[key];
        }

        /// <summary>
        /// Creates a padded label bound to the row item's property at path and placed in row 0 at
        /// the given column. It uses the light and dark background resources so the cell follows
        /// the app theme.
        /// </summary>
        private Label CreateInfoLabel(string path, int column, Thickness margin)
        {
            var label = new Label
            {
                Padding = new Thickness(4, 2, 4, 2),
                Margin = margin
            };
            label.SetBinding(Label.TextProperty, new Binding(path));
            Grid.SetRow(label, 0);
            Grid.SetColumn(label, column);
            label.SetAppThemeColor(VisualElement.BackgroundColorProperty,
                (Color)FindResource("BackgroundColorLight"),
                (Color)FindResource("BackgroundColorDark"));
            return label;
        }

        /// <summary>
        /// Draws a 1-unit-high dark gray line. The wide WidthRequest makes it span the card, and
        /// each card gets one at its top and one at its bottom.
        /// </summary>
        private BoxView CreateSeparator()
        {
            return new BoxView
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                HeightRequest = 1,
                WidthRequest = 1000,
                Color = Color.DarkGray
            };
        }

        /// <summary>
        /// Each call builds a new tree, so no view instances are shared between rows. Its bindings
        /// resolve against whatever BindingContext the returned SwipeView receives.
        /// </summary>
        private object LoadShippingOrderTemplate()
        {
            var swipeView = new SwipeView();

            var listButton = new Button
            {
                Text = "\uF00B",
                FontFamily = FindResource("FontAwesomeSolid") as OnPlatform<string>,
                FontSize = 30,
                TextColor = (Color)FindResource("Primary"),
                WidthRequest = 60,
                BackgroundColor = Color.Transparent,
                Padding = new Thickness(0, 39, 0, 0)
            };

            // The glyph button and this caption share the default single cell of buttonGrid and
            // overlap. The button's top padding and the caption's leading newline stack them
            // vertically.
            var listLabel = new Label
            {
                Text = "\nShipments\nList",
                FontSize = 10,
                Margin = new Thickness(0, -2, 0, 0),
                FontAttributes = FontAttributes.Bold,
                TextColor = (Color)FindResource("Primary"),
                HorizontalTextAlignment = TextAlignment.Center
            };

            var buttonGrid = new Grid { Padding = new Thickness(0, 0, 0, 10) };
            buttonGrid.Children.Add(listButton);
            buttonGrid.Children.Add(listLabel);

            var buttonStack = new StackLayout { Padding = new Thickness(10, 5, 10, 10) };
            buttonStack.Children.Add(buttonGrid);

            var swipeItemView = new SwipeItemView
            {
                BackgroundColor = Color.Transparent,
                Content = buttonStack
            };
            // The row's own BindingContext is the order item, so the command is reached through
            // the named page element's BindingContext. FindByName runs when this method runs, so
            // that element must already exist.
            swipeItemView.SetBinding(SwipeItemView.CommandProperty,
                new Binding("BindingContext.OpenShippingOrderDetailsCommand", source: FindByName("DepartureRoot")));
            // Passes the row's Id to the command. For example, a row with Id 42 opens the details
            // of order 42.
            swipeItemView.SetBinding(SwipeItemView.CommandParameterProperty, new Binding("Id"));

            // Reveal leaves the swipe item showing after the swipe, so the command runs only when
            // the revealed item is tapped.
            var swipeItems = new SwipeItems { Mode = SwipeMode.Reveal };
            swipeItems.Add(swipeItemView);
            swipeView.RightItems = swipeItems;

            var content = new StackLayout { Spacing = 6 };
            content.SetAppThemeColor(VisualElement.BackgroundColorProperty,
                (Color)FindResource("BackgroundColorCardLight"),
                (Color)FindResource("BackgroundColorCardDark"));

            content.Children.Add(CreateSeparator());

            var headerGrid = new Grid { Margin = new Thickness(0, 1, 0, 0) };
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            // The status glyph column sizes to its content, Id gets a fixed 100 units, and Company
            // takes the remaining width.
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(100) });
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });

            var statusLabel = new Label
            {
                FontFamily = FindResource("FontAwesomeSolid") as OnPlatform<string>,
                Padding = new Thickness(4),
                Margin = new Thickness(4, 0, 0, 0)
            };
            // Both the glyph text and its color come from OpenTerminalTransactionID through
            // separate converters, so one value drives both.
            statusLabel.SetBinding(Label.TextProperty,
                new Binding("OpenTerminalTransactionID", converter: (IValueConverter)FindResource("IntToListInfoSymbolConverter")));
            Grid.SetRow(statusLabel, 0);
            Grid.SetColumn(statusLabel, 0);
            statusLabel.SetAppThemeColor(VisualElement.BackgroundColorProperty,
                (Color)FindResource("BackgroundColorLight"),
                (Color)FindResource("BackgroundColorDark"));
            statusLabel.SetBinding(Label.TextColorProperty,
                new Binding("OpenTerminalTransactionID", converter: (IValueConverter)FindResource("IntToListInfoBackgroundColorConverter")));
            headerGrid.Children.Add(statusLabel);

            var idLabel = CreateInfoLabel("Id", 1, new Thickness(0));
            idLabel.FontAttributes = FontAttributes.Bold;
            headerGrid.Children.Add(idLabel);

            var companyLabel = CreateInfoLabel("Company", 2, new Thickness(0, 0, 4, 0));
            companyLabel.FontAttributes = FontAttributes.Bold;
            headerGrid.Children.Add(companyLabel);

            content.Children.Add(headerGrid);

            var vehicleGrid = new Grid();
            vehicleGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            vehicleGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });

            var vehicleLabel = CreateInfoLabel("Vehicle", 0, new Thickness(4, 0, 0, 0));
            vehicleLabel.FontSize = 14;
            vehicleGrid.Children.Add(vehicleLabel);

            var trailerLabel = CreateInfoLabel("Trailer", 1, new Thickness(0, 0, 4, 0));
            trailerLabel.FontSize = 14;
            vehicleGrid.Children.Add(trailerLabel);

            content.Children.Add(vehicleGrid);

            var referenceGrid = new Grid { Padding = new Thickness(0, 0, 0, 1) };
            referenceGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            referenceGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(103) });

            var referenceLabel = CreateInfoLabel("Reference", 0, new Thickness(4, 0, 0, 0));
            referenceLabel.FontSize = 13;
            referenceGrid.Children.Add(referenceLabel);

            var countLabel = CreateInfoLabel("ActiveShipmentsCount", 1, new Thickness(0, 0, 4, 0));
            // This replaces the plain binding that CreateInfoLabel set on Text. An
            // ActiveShipmentsCount of 3 now displays as "Shipments: 3".
            countLabel.SetBinding(Label.TextProperty, new Binding("ActiveShipmentsCount", stringFormat: "Shipments: {0}"));
            countLabel.FontSize = 14;
            countLabel.FontAttributes = FontAttributes.Bold;
            countLabel.HorizontalOptions = LayoutOptions.End;
            countLabel.WidthRequest = 120;
            countLabel.HorizontalTextAlignment = TextAlignment.End;
            referenceGrid.Children.Add(countLabel);

            content.Children.Add(referenceGrid);

            content.Children.Add(CreateSeparator());

            // The card becomes the swipeable content. The swipe item stays hidden behind it until
            // the row is swiped.
            swipeView.Content = content;
            return swipeView;
        }
    }
}
