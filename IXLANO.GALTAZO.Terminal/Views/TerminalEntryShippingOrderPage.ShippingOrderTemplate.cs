/*
 * Builds, in code, the visual tree for one shipping-order row: a card of bound labels wrapped in a
 * SwipeView whose right-side swipe item runs a command on the page's view model. Each label binds
 * to a property of whatever binding context the returned view receives, such as Id, Company or
 * ActiveShipmentsCount. FindResource supplies value converters, looking in the page's resources
 * before the application's. SetThemeBackground gives each label and the card a light and a dark
 * background colour taken from application resources.
 */
using Xamarin.Forms;

namespace IXLANO.GALTAZO.Terminal.Views
{
    public partial class TerminalEntryShippingOrderPage : ContentPage
    {
        /// <summary>
        /// Each call creates a new, independent tree of views, so no two rows share controls. The
        /// result is returned as object and the caller decides how it is used.
        /// </summary>
        object LoadShippingOrderTemplate()
        {
            // The swipe item's content is a grid that stacks a glyph button and a caption in the
            // same cell. The caption's leading newline and negative top margin, together with the
            // button's top padding, position the two against each other.
            var swipeItem = new SwipeItemView
            {
                BackgroundColor = Color.Transparent,
                Content = new StackLayout
                {
                    Padding = new Thickness(10, 5, 10, 10),
                    Children =
                    {
                        new Grid
                        {
                            Padding = new Thickness(0, 0, 0, 10),
                            Children =
                            {
                                new Button
                                {
                                    Text = "\uF00B",
                                    FontFamily = Application.Current.Resources["FontAwesomeSolid"] as OnPlatform<string>,
                                    FontSize = 30,
                                    TextColor = (Color)Application.Current.Resources["Primary"],
                                    WidthRequest = 60,
                                    BackgroundColor = Color.Transparent,
                                    Padding = new Thickness(0, 39, 0, 0)
                                },
                                new Label
                                {
                                    Text = "\nShipments\nList",
                                    FontSize = 10,
                                    Margin = new Thickness(0, -2, 0, 0),
                                    FontAttributes = FontAttributes.Bold,
                                    TextColor = (Color)Application.Current.Resources["Primary"],
                                    HorizontalTextAlignment = TextAlignment.Center,
                                }
                            }
                        }
                    }
                }
            };
            // The command path is resolved against the element named EntryRoot rather than the
            // row's own binding context. This is how a row reaches the page-level
            // OpenShippingOrderDetailsCommand while every other binding here reads the item.
            swipeItem.SetBinding(SwipeItemView.CommandProperty, new Binding("BindingContext.OpenShippingOrderDetailsCommand", source: FindByName("EntryRoot")));
            // Uses the row's Id as the command parameter, so the command receives the identifier
            // of the order that was swiped.
            swipeItem.SetBinding(SwipeItemView.CommandParameterProperty, new Binding("Id"));

            var swipeItems = new SwipeItems { swipeItem };
            // Reveal mode leaves the item visible after the swipe, so the user still has to tap it
            // to run the command.
            swipeItems.Mode = SwipeMode.Reveal;

            var statusLabel = new Label
            {
                FontFamily = Application.Current.Resources["FontAwesomeSolid"] as OnPlatform<string>,
                Padding = 4,
                Margin = new Thickness(4, 0, 0, 0),
            };
            // The symbol and its colour both come from the same OpenTerminalTransactionID value
            // through two different converters. If either converter key is missing from both
            // dictionaries, the application lookup inside FindResource throws. If the resource is
            // not an IValueConverter, the cast throws.
            statusLabel.SetBinding(Label.TextProperty, new Binding("OpenTerminalTransactionID", converter: (IValueConverter)FindResource("IntToListInfoSymbolConverter")));
            statusLabel.SetBinding(Label.TextColorProperty, new Binding("OpenTerminalTransactionID", converter: (IValueConverter)FindResource("IntToListInfoBackgroundColorConverter")));
            // The dark key is passed first and the light key second, matching the helper's
            // parameter order rather than SetAppThemeColor's.
            SetThemeBackground(statusLabel, "BackgroundColorDark", "BackgroundColorLight");

            var idLabel = new Label
            {
                FontAttributes = FontAttributes.Bold,
                Padding = new Thickness(4, 2, 4, 2),
                Margin = new Thickness(0, 0, 0, 0),
            };
            idLabel.SetBinding(Label.TextProperty, new Binding("Id"));
            SetThemeBackground(idLabel, "BackgroundColorDark", "BackgroundColorLight");

            var companyLabel = new Label
            {
                FontAttributes = FontAttributes.Bold,
                Padding = new Thickness(4, 2, 4, 2),
                Margin = new Thickness(0, 0, 4, 0),
            };
            companyLabel.SetBinding(Label.TextProperty, new Binding("Company"));
            SetThemeBackground(companyLabel, "BackgroundColorDark", "BackgroundColorLight");

            var vehicleLabel = new Label
            {
                FontSize = 14,
                Padding = new Thickness(4, 2, 4, 2),
                Margin = new Thickness(4, 0, 0, 0),
            };
            vehicleLabel.SetBinding(Label.TextProperty, new Binding("Vehicle"));
            SetThemeBackground(vehicleLabel, "BackgroundColorDark", "BackgroundColorLight");

            var trailerLabel = new Label
            {
                FontSize = 14,
                Padding = new Thickness(4, 2, 4, 2),
                Margin = new Thickness(0, 0, 4, 0),
            };
            trailerLabel.SetBinding(Label.TextProperty, new Binding("Trailer"));
            SetThemeBackground(trailerLabel, "BackgroundColorDark", "BackgroundColorLight");

            var referenceLabel = new Label
            {
                FontSize = 13,
                Padding = new Thickness(4, 2, 4, 2),
                Margin = new Thickness(4, 0, 0, 0),
            };
            referenceLabel.SetBinding(Label.TextProperty, new Binding("Reference"));
            SetThemeBackground(referenceLabel, "BackgroundColorDark", "BackgroundColorLight");

            var shipmentsLabel = new Label
            {
                FontAttributes = FontAttributes.Bold,
                FontSize = 14,
                HorizontalOptions = LayoutOptions.End,
                WidthRequest = 120,
                HorizontalTextAlignment = TextAlignment.End,
                Padding = new Thickness(4, 2, 4, 2),
                Margin = new Thickness(0, 0, 4, 0),
            };
            // The count is formatted into the text, so a value of 3 shows as "Shipments: 3".
            shipmentsLabel.SetBinding(Label.TextProperty, new Binding("ActiveShipmentsCount", stringFormat: "Shipments: {0}"));
            SetThemeBackground(shipmentsLabel, "BackgroundColorDark", "BackgroundColorLight");

            var card = new StackLayout
            {
                Spacing = 6,
                Children =
                {
                    new BoxView
                    {
                        // Thin full-width rules, one above and one below the grid rows, mark the
                        // card's edges.
                        Color = Color.DarkGray,
                        HeightRequest = 1,
                        WidthRequest = 1000,
                        HorizontalOptions = LayoutOptions.Center,
                        VerticalOptions = LayoutOptions.Center
                    },
                    new Grid
                    {
                        Margin = new Thickness(0, 1, 0, 0),
                        ColumnDefinitions =
                        {
                            new ColumnDefinition{ Width = GridLength.Auto },
                            new ColumnDefinition{ Width = new GridLength(100, GridUnitType.Absolute) },
                            new ColumnDefinition{ Width = new GridLength(1, GridUnitType.Star) },
                        },
                        Children =
                        {
                            { statusLabel, 0, 0 },
                            { idLabel, 1, 0 },
                            { companyLabel, 2, 0 },
                        }
                    },
                    new Grid
                    {
                        ColumnDefinitions =
                        {
                            new ColumnDefinition{ Width = new GridLength(1, GridUnitType.Star) },
                            new ColumnDefinition{ Width = new GridLength(1, GridUnitType.Star) },
                        },
                        Children =
                        {
                            { vehicleLabel, 0, 0 },
                            { trailerLabel, 1, 0 },
                        }
                    },
                    new Grid
                    {
                        Padding = new Thickness(0,0,0,1),
                        ColumnDefinitions =
                        {
                            new ColumnDefinition{ Width = new GridLength(1, GridUnitType.Star) },
                            new ColumnDefinition{ Width = new GridLength(103, GridUnitType.Absolute) },
                        },
                        Children =
                        {
                            { referenceLabel, 0, 0 },
                            { shipmentsLabel, 1, 0 },
                        }
                    },
                    new BoxView
                    {
                        Color = Color.DarkGray,
                        HeightRequest = 1,
                        WidthRequest = 1000,
                        HorizontalOptions = LayoutOptions.Center,
                        VerticalOptions = LayoutOptions.Center
                    },
                }
            };
            // The card has its own pair of theme colours, separate from the ones used by the
            // labels on top of it.
            SetThemeBackground(card, "BackgroundColorCardDark", "BackgroundColorCardLight");

            // The actions sit on the right, so they are revealed by swiping the card leftwards.
            return new SwipeView
            {
                RightItems = swipeItems,
                Content = card
            };
        }

        /// <summary>
        /// Returns a resource by key, preferring an entry in the page's own dictionary so a page
        /// can override an application-wide resource. The null check covers a page that has no
        /// Resources dictionary. When the page has no entry, the application dictionary's indexer
        /// is used, and it throws for an absent key instead of returning null.
        /// </summary>
        object FindResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;
            return Application.Current.Resources[key];
        }

        static void SetThemeBackground(VisualElement element, string darkKey, string lightKey)
        {
            // SetAppThemeColor takes the light value before the dark one, so the keys are swapped
            // into that order here. Each key must name a Color in the application resources,
            // because the casts throw on any other type.
            element.SetAppThemeColor(VisualElement.BackgroundColorProperty, (Color)Application.Current.Resources[lightKey], (Color)Application.Current.Resources[darkKey]);
        }
    }
}
