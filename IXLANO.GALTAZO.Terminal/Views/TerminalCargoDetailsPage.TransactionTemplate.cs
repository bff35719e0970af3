/*
 * Builds the visual tree for one transaction card: a themed stack holding an expander whose header
 * shows ID, category and creation time, and whose expanded content shows status, terminal, storage
 * zone and a full-width description. Every text cell comes from CreateTemplateLabel, which sets
 * its binding and grid cell. FindResource supplies the theme colors and the category converter,
 * checking page resources before application resources.
 */
using System;
using System.ComponentModel;
using IXLANO.GALTAZO.Terminal.ViewModels;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace IXLANO.GALTAZO.Terminal.Views {    
    public partial class TerminalCargoDetailsPage : ContentPage {        
        /// <summary>
        /// Each call builds a new, unshared tree whose bindings resolve against the BindingContext
        /// the card later receives.
        /// </summary>
        private View LoadTransactionTemplate() {
            var cardStack = new StackLayout { Spacing = 6 };
            // The background follows the app theme; if a color key is missing, FindResource yields
            // null for that theme.
            cardStack.SetOnAppTheme(VisualElement.BackgroundColorProperty,
                FindResource("BackgroundColorCardLight"),
                FindResource("BackgroundColorCardDark"));

            var headerGrid = new Grid();
            headerGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            // The Star column takes the width left after the two Auto columns, so the date label
            // can sit at the far end.
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            headerGrid.Children.Add(CreateTemplateLabel(new Binding("ID"), 0, 0, LayoutOptions.Start));
            // If the converter key is absent, the cast of null leaves the binding without a
            // converter.
            headerGrid.Children.Add(CreateTemplateLabel(
                new Binding("TerminalTransactionCategory", converter: (IValueConverter)FindResource("TerminalTransactionCategoryConverter")),
                0, 1, LayoutOptions.CenterAndExpand));
            headerGrid.Children.Add(CreateTemplateLabel(new Binding("CreatedDateTime"), 0, 2, LayoutOptions.End));

            var detailsGrid = new Grid();
            detailsGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            detailsGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            detailsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            detailsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            detailsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

            detailsGrid.Children.Add(CreateTemplateLabel(new Binding("TerminalTransactionStatus"), 0, 0, LayoutOptions.Start));
            detailsGrid.Children.Add(CreateTemplateLabel(new Binding("TerminalName"), 0, 1, LayoutOptions.CenterAndExpand));
            detailsGrid.Children.Add(CreateTemplateLabel(new Binding("TerminalStorageZoneName"), 0, 2, LayoutOptions.End));

            var descriptionLabel = CreateTemplateLabel(new Binding("Description"), 1, 0, LayoutOptions.Start);
            // The description spans all three columns, so it uses the full card width below the
            // status row.
            Grid.SetColumnSpan(descriptionLabel, 3);
            detailsGrid.Children.Add(descriptionLabel);

            // The details grid is shown only while the expander is expanded.
            var expander = new Expander {
                Header = headerGrid,
                Content = detailsGrid
            };
            cardStack.Children.Add(expander);

            return cardStack;
        }

        private static Label CreateTemplateLabel(BindingBase textBinding, int row, int column, LayoutOptions horizontalOptions) {
            var label = new Label {
                HorizontalOptions = horizontalOptions,
                FontSize = Device.GetNamedSize(NamedSize.Body, typeof(Label)),
                Margin = new Thickness(5)
            };
            label.SetBinding(Label.TextProperty, textBinding);
            // Row and column are attached properties, so the parent grid honors them when the
            // label is added.
            Grid.SetRow(label, row);
            Grid.SetColumn(label, column);
            return label;
        }

        private object FindResource(string key) {
            // A page-level entry wins over an application entry with the same key, and null comes
            // back when neither has it.
            if (Resources != null && Resources.TryGetValue(key, out var value)) {
                return value;
            }
            if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out value)) {
                return value;
            }
            return null;
        }
    }
}
