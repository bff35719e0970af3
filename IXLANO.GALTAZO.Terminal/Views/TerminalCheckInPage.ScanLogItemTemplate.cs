/*
 * Builds, in code, the row view for each scan-log entry on the check-in page: a swipeable grid
 * showing the entry's barcode and storage zone, a zone-transfer tap target, a photo button and an
 * attachment-count badge. Shared resources are looked up first on the page and then on the
 * application. Bindings whose source is the page reach commands and state on the page's view
 * model, while the other bindings read the row's own item. Each call returns a fresh SwipeView, so
 * rows never share controls.
 */
using IXLANO.GALTAZO.Terminal.Models;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace IXLANO.GALTAZO.Terminal.Views
{
    public partial class TerminalCheckInPage : ContentPage
    {
        #region ItemTemplate
        /// <summary>
        /// Looks up a resource, with a page-level entry winning over an application-level entry
        /// under the same key.
        /// </summary>
        private object FindTemplateResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out object value))
                return value;
            return Application.Current.Resources[key];
        }

        /// <summary>
        /// Returns object, which matches the factory delegate a DataTemplate can be built from, so
        /// each invocation yields one independent row.
        /// </summary>
        private object LoadScanLogItemTemplate()
        {
            // The OnPlatform<string> value converts implicitly to string, taking the value for the
            // running platform.
            string iconFont = FindTemplateResource("FontAwesomeSolid") as OnPlatform<string>;
            // A hard unboxing cast, so the "Primary" resource must hold a Color.
            Color primary = (Color)FindTemplateResource("Primary");

            // Swipe actions: remove and edit
            var removeButton = new Button
            {
                Text = "\uF1F8",
                FontFamily = iconFont,
                FontSize = 30,
                TextColor = Color.Red,
                WidthRequest = 60,
                BackgroundColor = Color.Transparent
            };
            var removeLayout = new StackLayout { Padding = new Thickness(0, 10, 10, 10) };
            Grid.SetColumn(removeLayout, 3);
            removeLayout.Children.Add(removeButton);
            var removeItem = new SwipeItemView { BackgroundColor = Color.Transparent, Content = removeLayout };
            // Source is the page, so the path climbs to the page's BindingContext rather than the
            // row item's.
            removeItem.SetBinding(SwipeItemView.CommandProperty, new Binding("BindingContext.RemoveScanLogEntryCommand", source: this));
            // The path "." passes the whole row item to the remove command.
            removeItem.SetBinding(SwipeItemView.CommandParameterProperty, new Binding("."));

            var editButton = new Button
            {
                Text = "\uF044",
                FontFamily = iconFont,
                FontSize = 30,
                TextColor = Color.LimeGreen,
                WidthRequest = 60,
                BackgroundColor = Color.Transparent
            };
            var editLayout = new StackLayout { Padding = new Thickness(10, 10, 0, 10) };
            Grid.SetColumn(editLayout, 1);
            editLayout.Children.Add(editButton);
            var editItem = new SwipeItemView { BackgroundColor = Color.Transparent, Content = editLayout };
            editItem.SetBinding(SwipeItemView.CommandProperty, new Binding("BindingContext.EditCargoCommand", source: this));
            // Unlike remove, edit receives only the item's CargoID.
            editItem.SetBinding(SwipeItemView.CommandParameterProperty, new Binding("CargoID"));

            // Reveal mode leaves the actions showing after the swipe until the row is closed.
            var swipeItems = new SwipeItems { Mode = SwipeMode.Reveal };
            swipeItems.Add(removeItem);
            swipeItems.Add(editItem);

            // Content grid
            var grid = new Grid { ColumnSpacing = 0 };
            // Column 0 takes the remaining width for text, while columns 1 and 2 size to the zone
            // and photo controls.
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

            var textLayout = new StackLayout { Padding = new Thickness(10) };
            Grid.SetColumn(textLayout, 0);

            var barcodeLabel = new Label { LineBreakMode = LineBreakMode.NoWrap };
            barcodeLabel.SetBinding(Label.TextProperty, new Binding("Barcode"));
            barcodeLabel.SetDynamicResource(VisualElement.StyleProperty, "ListItemTextStyle");
            barcodeLabel.FontSize = 16;
            // The barcode colour depends on both ShipmentID and ShipmentPackageID, combined by the
            // converter resource.
            var barcodeColorBinding = new MultiBinding
            {
                Converter = (IMultiValueConverter)FindTemplateResource("AllEqualZeroToColorConverter")
            };
            barcodeColorBinding.Bindings.Add(new Binding("ShipmentID"));
            barcodeColorBinding.Bindings.Add(new Binding("ShipmentPackageID"));
            barcodeLabel.SetBinding(Label.TextColorProperty, barcodeColorBinding);
            textLayout.Children.Add(barcodeLabel);

            var zoneLabel = new Label();
            // With TerminalStorageZone "B4", the label reads "Zone: B4".
            zoneLabel.SetBinding(Label.TextProperty, new Binding("TerminalStorageZone", stringFormat: "Zone: {0}"));
            // The label's visibility follows the converter's result for the same zone value.
            zoneLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("TerminalStorageZone", converter: (IValueConverter)FindTemplateResource("ToBooleanConverter")));
            zoneLabel.LineBreakMode = LineBreakMode.NoWrap;
            zoneLabel.SetDynamicResource(VisualElement.StyleProperty, "ListItemDetailTextStyle");
            zoneLabel.FontSize = 13;
            textLayout.Children.Add(zoneLabel);
            grid.Children.Add(textLayout);

            // Zone transfer
            var zoneGrid = new Grid { Padding = new Thickness(0, 10, 0, 10) };
            Grid.SetColumn(zoneGrid, 1);
            // Visibility depends on the page's transaction category, not on the row, so every row
            // shows or hides this control together.
            zoneGrid.SetBinding(VisualElement.IsVisibleProperty, new Binding(
                "BindingContext.TerminalTransaction.TerminalTransactionCategory",
                converter: (IValueConverter)FindTemplateResource("TerminalTransactionCategoryToVisibilityConverter"),
                source: this));
            var zoneTap = new TapGestureRecognizer();
            // A Tapped handler is used instead of a Command; the handler can read the bound ID
            // from the event arguments' Parameter.
            zoneTap.Tapped += ZoneTransferButton_Clicked;
            zoneTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("ID"));
            zoneGrid.GestureRecognizers.Add(zoneTap);

            var zoneButton = new Button
            {
                Text = "\uF362",
                FontFamily = iconFont,
                FontSize = 30,
                TextColor = primary,
                WidthRequest = 55,
                BackgroundColor = Color.Transparent,
                // The icon only shows; a tap on it passes through to zoneGrid's recogniser.
                InputTransparent = true
            };
            Grid.SetColumn(zoneButton, 0);
            zoneGrid.Children.Add(zoneButton);

            // The caption shares column 0 with the button inside zoneGrid, and its margin sets it
            // over the button's top-left area.
            var zoneCaption = new Label
            {
                Text = "Zone",
                FontSize = 8,
                Margin = new Thickness(13, 7, 0, 0),
                FontAttributes = FontAttributes.Bold,
                TextColor = primary
            };
            Grid.SetColumn(zoneCaption, 0);
            zoneGrid.Children.Add(zoneCaption);
            grid.Children.Add(zoneGrid);

            // Photo attachment
            var photoLayout = new StackLayout { Padding = new Thickness(0, 10, 0, 10) };
            Grid.SetColumn(photoLayout, 2);
            var photoButton = new Button
            {
                Text = "\uF030",
                FontFamily = iconFont,
                FontSize = 30,
                TextColor = primary,
                WidthRequest = 55,
                BackgroundColor = Color.Transparent
            };
            // Goes through the page's view model like the swipe actions, but passes the row's ID.
            photoButton.SetBinding(Button.CommandProperty, new Binding("BindingContext.ScanLogAttachementPhotoCommand", source: this));
            photoButton.SetBinding(Button.CommandParameterProperty, new Binding("ID"));
            photoLayout.Children.Add(photoButton);
            grid.Children.Add(photoLayout);

            // The badge shares column 2 with the photo button, and its margins shrink it into the
            // lower-right area of that cell, over the button.
            var attachmentBadge = new Frame
            {
                Padding = new Thickness(0),
                Margin = new Thickness(32, 38, 4, 14),
                BackgroundColor = Color.FromRgb(0, 187, 0),
                HasShadow = false,
                BorderColor = Color.DarkBlue,
                CornerRadius = 50f
            };
            Grid.SetColumn(attachmentBadge, 2);
            // The badge is shown or hidden by IntToBoolConverter applied to AttachmentCount.
            attachmentBadge.SetBinding(VisualElement.IsVisibleProperty, new Binding("AttachmentCount", converter: (IValueConverter)FindTemplateResource("IntToBoolConverter")));
            var attachmentCountLabel = new Label
            {
                Margin = new Thickness(0, -1, 0, 0),
                FontSize = 12,
                TextColor = Color.White,
                FontAttributes = FontAttributes.Bold,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center
            };
            // The badge text is the raw AttachmentCount.
            attachmentCountLabel.SetBinding(Label.TextProperty, new Binding("AttachmentCount"));
            attachmentBadge.Content = attachmentCountLabel;
            grid.Children.Add(attachmentBadge);

            // The swipe actions sit in RightItems, so they are revealed from the row's right edge,
            // with the grid as the row's visible content.
            return new SwipeView
            {
                RightItems = swipeItems,
                Content = grid
            };
        }
        #endregion
    }
}
