using IXLANO.GALTAZO.Terminal.Services;
using IXLANO.GALTAZO.Shipper.Globals;
using IXLANO.GALTAZO.Terminal.ViewModels;
using Newtonsoft.Json;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace IXLANO.GALTAZO.Terminal.Views {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [QueryProperty(nameof(TransactionID), "transactionid")]
    [QueryProperty(nameof(CargoID), "cargoid")]
    public partial class CreateCargoPage: ContentPage {
        public CreateCargoPage() {
            InitializeComponent();
            // Picker index is cast straight back to CargoUnit on save, so this list must stay in
            // enum declaration order and the enum must have default sequential values.
            UnitsPicker.ItemsSource = Enum.GetNames(typeof(CargoUnit));
        }

        private async void Page_Appearing(System.Object sender, System.EventArgs e) { await APIGateway.EnsureLoginAsync(this); }

        public string TransactionID { get; set; }
        public string CargoID { get; set; }
        /// <summary>
        /// Throws if the transactionid query value is missing or not a Guid; Shell sets it from
        /// navigation, so read it only after the page has been navigated to.
        /// </summary>
        private Guid TransactionUniqueID { get { return Guid.Parse(TransactionID); } }
        private Guid CargoUniqueID => Guid.Parse(CargoID);

        private async void CreateButton_Clicked(System.Object sender, System.EventArgs e) {
            if (!await APIGateway.EnsureLoginAsync(this))
                return;
            // The new item's number and quantity come from the server copy of the transaction, not
            // from the page. Example: CargoCount 3 gives CargoID 4.
            var Transaction = await APIGateway.GetObjectAsync<Transactions>(TransactionUniqueID.ToString());
            Cargos NewCargo = new Cargos () {
                CargoUniqueID = Guid.NewGuid(),
                TransactionUniqueID = Transaction.TransactionUniqueID,
                CargoID = Transaction.CargoCount + 1,
                CargoQty = Transaction.ReservedCargoCount,
                CargoUnit = (CargoUnit)UnitsPicker.SelectedIndex,
                DeliveryAddressID = Globals.UniqueID,
                UserUniqueID = Globals.UniqueID,
                OwnerUniqueID = Globals.UniqueID
            };

            // A null result is the only failure signal checked here; any non-null result counts as
            // created.
            if (await APIGateway.PostObjectAsync(NewCargo) == null) {
                await DisplayAlert("❌ Error", "Unable to Create Cargo", "OK");
            } else {
                await Shell.Current.GoToAsync($"{nameof(InboundPage)}?transactionid={Transaction.TransactionUniqueID}&cargoid={NewCargo.CargoUniqueID}");
            }
        }

        private async void SaveButton_Clicked(System.Object sender, EventArgs e) {
            if (!await APIGateway.EnsureLoginAsync(this))
                return;
            Cargos UpdateCargo = new Cargos() {
                CargoUniqueID = CargoUniqueID,
                CargoQty = decimal.Parse(CargoQuantityEntry.Text),
                CargoUnit = (CargoUnit)UnitsPicker.SelectedIndex,
                UserUniqueID = Globals.UniqueID,
                OwnerUniqueID = Globals.UniqueID,
            };

            if (await APIGateway.PostObjectAsync(UpdateCargo) == null) {
                await DisplayAlert("❌ Error", "Unable to Update Cargo", "OK");
            } else {
                await DisplayAlert("✅ Saved", "Cargo Saved Successfully", "OK");
                // Pops back to the page that opened this one.
                await Shell.Current.GoToAsync($"../");
            }
        }
    }
}
