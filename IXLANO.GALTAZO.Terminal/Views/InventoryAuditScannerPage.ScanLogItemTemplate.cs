/*
 * Builds in code the row template for the scan log: a SwipeView whose right-hand swipe reveals
 * remove and edit actions over a grid that shows the barcode, the scan time, a photo button and an
 * attachment-count badge. Row actions bind to commands on the BindingContext of the page element
 * named AuditScannerRoot, while their parameters and the row's texts bind to the row's own item.
 * Icon font, colour and converter come from FindStaticResource, which checks the page's resources
 * before the application's.
 */
using IXLANO.GALTAZO.Terminal.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace IXLANO.GALTAZO.Terminal.Views
{
    public partial class InventoryAuditScannerPage : ContentPage
    {
        /// <summary>
        /// The page dictionary is checked first, so a page entry shadows an application entry with
        /// the same key. When neither has the key it returns null, so callers test the result with
        /// as or is.
        /// </summary>
        private object FindStaticResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;
            if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
                return value;
            return null;
        }

        /// <summary>
        /// Each call builds a new element tree, so every row gets its own controls.
        /// </summary>
        private object LoadScanLogItemTemplate()
        {
            // Inside a row the BindingContext is the item, so commands are reached through the
            // named root element with paths of the form BindingContext.CommandName.
            var auditScannerRoot = this.FindByName<object>("AuditScannerRoot");
            // OnPlatform<string> converts implicitly to the value for the running platform.
            string iconFont = FindStaticResource("FontAwesomeSolid") as OnPlatform<string>;

            var swipeView = new SwipeView();
            // In Reveal mode the swipe only uncovers the items; the command runs when an item is
            // tapped.
            var swipeItems = new SwipeItems { Mode = SwipeMode.Reveal };

            // Remove entry
            var removeItem = new SwipeItemView { BackgroundColor = Color.Transparent };
            removeItem.SetBinding(SwipeItemView.CommandProperty, new Binding("BindingContext.RemoveScanLogEntryCommand", source: auditScannerRoot));
            // The path "." passes the whole row item to the remove command, whereas edit passes
            // only its CargoID.
            removeItem.SetBinding(SwipeItemView.CommandParameterProperty, new Binding("."));
            var removeLayout = new StackLayout { Padding = new Thickness(0, 10, 10, 10) };
            Grid.SetColumn(removeLayout, 3);
            removeLayout.Children.Add(new Button
            {
                Text = "\uF1F8",
                FontFamily = iconFont,
                FontSize = 30,
                TextColor = Color.Red,
                WidthRequest = 60,
                BackgroundColor = Color.Transparent
            });
            removeItem.Content = removeLayout;
            swipeItems.Add(removeItem);

            // Edit cargo
            var editItem = new SwipeItemView { BackgroundColor = Color.Transparent };
            editItem.SetBinding(SwipeItemView.CommandProperty, new Binding("BindingContext.EditCargoCommand", source: auditScannerRoot));
            editItem.SetBinding(SwipeItemView.CommandParameterProperty, new Binding("CargoID"));
            var editLayout = new StackLayout { Padding = new Thickness(10, 10, 0, 10) };
            Grid.SetColumn(editLayout, 1);
            editLayout.Children.Add(new Button
            {
                Text = "\uF044",
                FontFamily = iconFont,
                FontSize = 30,
                TextColor = Color.LimeGreen,
                WidthRequest = 60,
                BackgroundColor = Color.Transparent
            });
            editItem.Content = editLayout;
            swipeItems.Add(editItem);

            // Both actions sit in RightItems, so they are uncovered from the row's right edge.
            swipeView.RightItems = swipeItems;

            var grid = new Grid();
            // The star column gives the text all width left over once the auto column has been
            // sized to fit the photo button.
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

            // Barcode and scan time
            var textLayout = new StackLayout { Padding = new Thickness(10) };
            Grid.SetColumn(textLayout, 0);
            var barcodeLabel = new Label { LineBreakMode = LineBreakMode.NoWrap };
            barcodeLabel.SetBinding(Label.TextProperty, new Binding("Barcode"));
            barcodeLabel.SetDynamicResource(VisualElement.StyleProperty, "ListItemTextStyle");
            barcodeLabel.FontSize = 16;
            textLayout.Children.Add(barcodeLabel);
            var scanTimeLabel = new Label { LineBreakMode = LineBreakMode.NoWrap };
            // No StringFormat is set, so the scan time shows as the bound value's default text.
            scanTimeLabel.SetBinding(Label.TextProperty, new Binding("dttmScan"));
            scanTimeLabel.SetDynamicResource(VisualElement.StyleProperty, "ListItemDetailTextStyle");
            scanTimeLabel.FontSize = 13;
            textLayout.Children.Add(scanTimeLabel);
            grid.Children.Add(textLayout);

            // Photo attachment
            var photoLayout = new StackLayout { Padding = new Thickness(0, 10, 0, 10) };
            Grid.SetColumn(photoLayout, 1);
            var photoButton = new Button
            {
                Text = "\uF030",
                FontFamily = iconFont,
                FontSize = 30,
                WidthRequest = 55,
                BackgroundColor = Color.Transparent
            };
            // The primary colour is applied only when the resource exists and is a Color;
            // otherwise the button keeps its default text colour.
            if (FindStaticResource("Primary") is Color primaryColor)
                photoButton.TextColor = primaryColor;
            photoButton.SetBinding(Button.CommandProperty, new Binding("BindingContext.ScanLogAttachementPhotoCommand", source: auditScannerRoot));
            // The photo command gets the entry's ID, not its CargoID.
            photoButton.SetBinding(Button.CommandParameterProperty, new Binding("ID"));
            photoLayout.Children.Add(photoButton);
            grid.Children.Add(photoLayout);

            // Attachment count badge
            var badgeFrame = new Frame
            {
                Padding = new Thickness(0),
                Margin = new Thickness(32, 38, 4, 14),
                BackgroundColor = Color.FromRgb(0, 187, 0),
                HasShadow = false,
                BorderColor = Color.DarkBlue,
                CornerRadius = 50
            };
            // The badge shares column 1 with the photo button and is added after it, so it is
            // drawn on top; its margin places it over the button's lower right.
            Grid.SetColumn(badgeFrame, 1);
            // Visibility follows AttachmentCount through the IntToBoolConverter resource, and the
            // label below shows the same count.
            badgeFrame.SetBinding(VisualElement.IsVisibleProperty, new Binding("AttachmentCount", converter: FindStaticResource("IntToBoolConverter") as IValueConverter));
            var badgeLabel = new Label
            {
                Margin = new Thickness(0, -1, 0, 0),
                FontSize = 12,
                TextColor = Color.White,
                FontAttributes = FontAttributes.Bold,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center
            };
            badgeLabel.SetBinding(Label.TextProperty, new Binding("AttachmentCount"));
            badgeFrame.Content = badgeLabel;
            grid.Children.Add(badgeFrame);

            // The grid becomes the swipe content, and the SwipeView is returned as the template's
            // root.
            swipeView.Content = grid;
            return swipeView;
        }
    }
}
