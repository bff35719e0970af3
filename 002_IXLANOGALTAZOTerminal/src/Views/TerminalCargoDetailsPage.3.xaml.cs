using System;
using System.ComponentModel;
using IXLANO.GALTAZO.Shipper.Globals.Models.ViewModels;
using IXLANO.GALTAZO.Terminal.ViewModels;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace IXLANO.GALTAZO.Terminal.Views {    
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [QueryProperty(nameof(CargoID), "cargoid")]    
    public partial class TerminalCargoDetailsPage : ContentPage {        
        public TerminalCargoDetailsPage() {
            InitializeComponent();
            BindingContext = this;

            // The handlers are stored in bindable properties because BindingContext is the page
            // itself. XAML can then bind gesture or event targets to these names without
            // code-behind wiring per row.
            PickOps = new EventHandler(AddSelectedCargo);
            UnPickOps = new EventHandler(RemoveSelectedCargo);
            SaveSelectOps = new EventHandler(SaveCargoSelection);
            CancelSelectOps = new EventHandler(CancelCargoSelection);

            PickAllOps = new EventHandler(AddSelectedCargos);
            UnPickAllOps = new EventHandler(RemoveSelectedCargos);
        }

        public string CargoID { get; set; }

        /// <summary>
        /// Each handler property is registered as attached with a default of null. Until the
        /// constructor assigns it, a binding to it yields no handler.
        /// </summary>
        public static readonly BindableProperty PickOpsProperty = BindableProperty.CreateAttached(
            propertyName: "PickOps",
            returnType: typeof(EventHandler),
            declaringType: typeof(TerminalCargoDetailsPage),
            defaultValue: default);

        public EventHandler PickOps {
            get { return (EventHandler)GetValue(PickOpsProperty); }
            set { SetValue(PickOpsProperty, value); }
        }

        public static readonly BindableProperty UnPickOpsProperty = BindableProperty.CreateAttached(
            propertyName: "UnPickOps",
            returnType: typeof(EventHandler),
            declaringType: typeof(TerminalCargoDetailsPage),
            defaultValue: default);

        public EventHandler UnPickOps {
            get { return (EventHandler)GetValue(UnPickOpsProperty); }
            set { SetValue(UnPickOpsProperty, value); }
        }

        public static readonly BindableProperty SaveSelectOpsProperty = BindableProperty.CreateAttached(
            propertyName: "SaveSelectOps",
            returnType: typeof(EventHandler),
            declaringType: typeof(TerminalCargoDetailsPage),
            defaultValue: default);

        public EventHandler SaveSelectOps {
            get { return (EventHandler)GetValue(SaveSelectOpsProperty); }
            set { SetValue(SaveSelectOpsProperty, value); }
        }

        public static readonly BindableProperty CancelSelectOpsProperty = BindableProperty.CreateAttached(
            propertyName: "CancelSelectOps",
            returnType: typeof(EventHandler),
            declaringType: typeof(TerminalCargoDetailsPage),
            defaultValue: default);

        public EventHandler CancelSelectOps {
            get { return (EventHandler)GetValue(CancelSelectOpsProperty); }
            set { SetValue(CancelSelectOpsProperty, value); }
        }

        public static readonly BindableProperty PickAllOpsProperty = BindableProperty.CreateAttached(
            propertyName: "PickAllOps",
            returnType: typeof(EventHandler),
            declaringType: typeof(TerminalCargoDetailsPage),
            defaultValue: default);

        public EventHandler PickAllOps {
            get { return (EventHandler)GetValue(PickAllOpsProperty); }
            set { SetValue(PickAllOpsProperty, value); }
        }

        public static readonly BindableProperty UnPickAllOpsProperty = BindableProperty.CreateAttached(
            propertyName: "UnPickAllOps",
            returnType: typeof(EventHandler),
            declaringType: typeof(TerminalCargoDetailsPage),
            defaultValue: default);

        public EventHandler UnPickAllOps {
            get { return (EventHandler)GetValue(UnPickAllOpsProperty); }
            set { SetValue(UnPickAllOpsProperty, value); }
        }

        /// <summary>
        /// The handlers take their targets from a fixed child order in the sender's parent Grid
        /// (index 0 is the ImageButton, index 2 the remark Entry). Reordering children in the XAML
        /// breaks these casts at runtime with InvalidCastException or ArgumentOutOfRangeException.
        /// </summary>
        private void AddSelectedCargo(object sender, EventArgs e) {
            var img = (Image)sender;
            var parent = (Grid)img.Parent;
            var pickOpsButton = (ImageButton)parent.Children[0];
            var cargoRemarkEntry = (Entry)parent.Children[2];

            // Picking shows the remark entry and swaps the pick image for the ImageButton, so the
            // user can enter a remark and then act on the selection.
            cargoRemarkEntry.IsVisible = true;
            pickOpsButton.IsVisible = true;
            img.IsVisible = false;
        }

        /// <summary>
        /// Reverses AddSelectedCargo: it hides the remark and restores the pick image at index 1.
        /// The sender is hidden as well, so the user sees only the pick image again.
        /// </summary>
        private void RemoveSelectedCargo(object sender, EventArgs e) {
            var img = (Image)sender;
            var parent = (Grid)img.Parent;
            var pickOpsImage = (Image)parent.Children[1];
            var cargoRemarkEntry = (Entry)parent.Children[2];

            cargoRemarkEntry.IsVisible = false;
            pickOpsImage.IsVisible = true;
            img.IsVisible = false;
        }

        /// <summary>
        /// Save differs from Pick and Unpick in layout: the pick button sits at index 1 and the
        /// remark entry at index 3 of the same Grid, so this row has one more leading child than
        /// the rows handled above.
        /// </summary>
        private async void SaveCargoSelection(object sender, EventArgs e) {
            var img = (Image)sender;
            var parent = (Grid)img.Parent;
            var pickOpsButton = (ImageButton)parent.Children[1];

            var cargoRemarkEntry = (Entry)parent.Children[3];
            cargoRemarkEntry.IsVisible = false;

            // Casts BindingContext to TerminalCargoDetailsViewModel, so the cast only succeeds
            // once BindingContext holds that type; the picklist call then gets the CargoVM from
            // the button's CommandParameter.
            var context = (TerminalCargoDetailsViewModel)(this.BindingContext);
            var cargoRef = (CargoVM)pickOpsButton.CommandParameter;
            // The button and image stay visible until the download task completes, and an
            // exception here is raised on the UI context because the handler is async void.
            await context.DownloadCargoOpsPicklist(cargoRef);

            pickOpsButton.IsVisible = false;
            img.IsVisible = false;
        }

        private void CancelCargoSelection(object sender, EventArgs e) {
            var img = (Image)sender;
            var parent = (Grid)img.Parent;
            var pickOpsButton = (ImageButton)parent.Children[1];

            var cargoRemarkEntry = (Entry)parent.Children[3];
            cargoRemarkEntry.IsVisible = false;

            pickOpsButton.IsVisible = false;
            img.IsVisible = false;
        }

        /// <summary>
        /// Scans only direct children of the sender's Grid and matches the exact type Expander, so
        /// a subclass or a nested Expander is skipped. Inside each one, the content must be a Frame
        /// holding a StackLayout, otherwise the casts throw.
        /// </summary>
        private async void AddSelectedCargos(object sender, EventArgs e) {
            var img = (Image)sender;
            var parent = (Grid)img.Parent;
            var imageButton = (ImageButton)parent.Children[3];

            foreach(var child in parent.Children) {
                if (child.GetType() == typeof(Expander)) {
                    var expanderChild = (Expander)child;
                    var detailsFrame = (Frame)(expanderChild.Content);
                    var detailsStack = (StackLayout)(detailsFrame.Content);
                    foreach(var lv1Child in detailsStack.Children) {
                        // Only Grid rows inside the stack count as cargo rows. Labels or other
                        // views in the stack are passed over.
                        if (lv1Child.GetType() == typeof(Grid)) {
                            var grid = (Grid)lv1Child;
                            // In each row this reads index 2 as the Image and index 0 as the
                            // ImageButton, the reverse of RemoveSelectedCargos. Each row must keep
                            // this child order for both handlers to work.
                            var imgPick = (Image)grid.Children[2];
                            var imgBtnUnpick = (ImageButton)grid.Children[0];
                            imgPick.IsVisible = false;
                            imgBtnUnpick.IsVisible = true;
                        }
                    }
                }
            }

            imageButton.IsVisible = true;
            img.IsVisible = false;
        }

        /// <summary>
        /// Walks the same tree as AddSelectedCargos, but here the sender image stays visible at the
        /// end, so pick-all can be used again.
        /// </summary>
        private async void RemoveSelectedCargos(object sender, EventArgs e) {
            var img = (Image)sender;
            var parent = (Grid)img.Parent;
            var imageBtn = (ImageButton)parent.Children[2];
            foreach (var child in parent.Children) {
                if (child.GetType() == typeof(Expander)) {
                    var expanderChild = (Expander)child;
                    var detailsFrame = (Frame)(expanderChild.Content);
                    var detailsStack = (StackLayout)(detailsFrame.Content);
                    foreach (var lv1Child in detailsStack.Children) {
                        if (lv1Child.GetType() == typeof(Grid)) {
                            var grid = (Grid)lv1Child;
                            var imgPick = (Image)grid.Children[0];
                            var imgBtnUnpick = (ImageButton)grid.Children[2];
                            imgPick.IsVisible = true;
                            imgBtnUnpick.IsVisible = false;
                        }
                    }
                }
            }

            imageBtn.IsVisible = false;
            img.IsVisible = true;
        }

        /// <summary>
        /// Builds one transaction card in code: the Expander header shows ID, category and creation
        /// time, and the body shows status, terminal, zone and a full-width description row.
        /// </summary>
        private View LoadTransactionTemplate() {
            var cardStack = new StackLayout { Spacing = 6 };
            cardStack.SetOnAppTheme(VisualElement.BackgroundColorProperty,
                FindResource("BackgroundColorCardLight"),
                FindResource("BackgroundColorCardDark"));

            var headerGrid = new Grid();
            headerGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            headerGrid.Children.Add(CreateTemplateLabel(new Binding("ID"), 0, 0, LayoutOptions.Start));
            // The category converter comes from FindResource. If no dictionary defines it, the
            // cast yields null and the raw value is shown.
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
            // The description spans all three columns of the body so long text is not squeezed
            // into the Auto-width first column.
            Grid.SetColumnSpan(descriptionLabel, 3);
            detailsGrid.Children.Add(descriptionLabel);

            var expander = new Expander {
                Header = headerGrid,
                Content = detailsGrid
            };
            cardStack.Children.Add(expander);

            return cardStack;
        }

        /// <summary>
        /// Every card label uses the same body font size and a 5-unit margin, so header and body
        /// line up across columns.
        /// </summary>
        private static Label CreateTemplateLabel(BindingBase textBinding, int row, int column, LayoutOptions horizontalOptions) {
            var label = new Label {
                HorizontalOptions = horizontalOptions,
                FontSize = Device.GetNamedSize(NamedSize.Body, typeof(Label)),
                Margin = new Thickness(5)
            };
            label.SetBinding(Label.TextProperty, textBinding);
            Grid.SetRow(label, row);
            Grid.SetColumn(label, column);
            return label;
        }

        /// <summary>
        /// A key in the page dictionary takes precedence over the application dictionary. A key
        /// that is missing from both returns null instead of throwing, so callers must handle null.
        /// </summary>
        private object FindResource(string key) {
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
