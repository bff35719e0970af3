/*
 * Drives the page that creates a new cargo or edits an existing one. The constructor starts with a
 * default cargo, begins loading packaging units in the background and sets up five field
 * validators. A CargoID above zero marks editing: it picks the cancel prompt and lets
 * ExecuteLoadDataCommand fill the form. Save sends an update request for an existing cargo, while
 * create sends a new cargo and prints the returned barcode label; both copy the validated values
 * into the shared Cargo object, and UpdateDimensions fills the volume fields from measured sizes.
 */
using IXLANO.GALTAZO.Shipper.Globals;
using IXLANO.GALTAZO.Shipper.Globals.Models;
using TerminalStorageZone = IXLANO.GALTAZO.Shipper.Globals.Models.TerminalStorageZone;
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Xamarin.Forms;
using System.Linq;
using IXLANO.GALTAZO.Terminal.Validations;
using IXLANO.GALTAZO.Terminal.Interfaces;

namespace IXLANO.GALTAZO.Terminal.ViewModels
{
    public class CreateCargoViewModel : BaseViewModel
    {
        /// <summary>
        /// Ties a created cargo to its transaction, and is sent with an update only when above
        /// zero.
        /// </summary>
        private int m_TerminalTransactionID = 0;
        /// <summary>
        /// Zero means a new cargo; above zero, ExecuteGoBackCommand warns about losing edits and
        /// ExecuteLoadDataCommand asks for that cargo.
        /// </summary>
        private int m_CargoID = 0;
        private bool m_IsDamaged;
        /// <summary>
        /// The object both save paths fill and send; loading an existing cargo replaces it through
        /// the Cargo property.
        /// </summary>
        private Cargo m_Cargo;
        private ObservableCollection<PackagingUnit> m_PackagingUnits;
        private PackagingUnit m_SelectedPackagingUnit;
        private TerminalStorageZone m_SelectedStorageZone;
        /// <summary>
        /// The five validators hold the form's field values; both save paths copy from them into
        /// m_Cargo, not from the cargo's own fields.
        /// </summary>
        private ValidatableObject<int> m_NrOfPackagesValidatable;
        private ValidatableObject<string> m_GoodsDescriptionValidatable;
        private ValidatableObject<string> m_GoodsGrossWeightValidatable;
        private ValidatableObject<string> m_GoodsCBMValidatable;
        private ValidatableObject<string> m_GoodsLDMValidatable;

        #region Public members

        public int TerminalTransactionID 
        { 
            get => m_TerminalTransactionID; 
            set => SetProperty(ref m_TerminalTransactionID, value); 
        
        }
        public int CargoID
        {
            get => m_CargoID;
            set => SetProperty(ref m_CargoID, value);

        }
        public bool IsDamaged
        {
            get => m_IsDamaged;
            set => SetProperty(ref m_IsDamaged, value);

        }
        public Cargo Cargo
        {
            get => m_Cargo;
            set => SetProperty(ref m_Cargo, value);
        }
        public ObservableCollection<PackagingUnit> PackagingUnits
        {
            get => m_PackagingUnits;
            set => SetProperty(ref m_PackagingUnits, value);
        }
        /// <summary>
        /// The setter compares references and raises the change by hand; ExecuteLoadDataCommand and
        /// GetPackagingUnitsList bypass it and write the field directly.
        /// </summary>
        public PackagingUnit SelectedPackagingUnit 
        { 
            get => m_SelectedPackagingUnit; 
            set
            {
                if (m_SelectedPackagingUnit != value)
                {
                    m_SelectedPackagingUnit = value;
                    OnPropertyChanged("SelectedPackagingUnit");
                }
            } 
        }
        public ObservableCollection<TerminalStorageZone> TerminalStorageZoneList { get; } = new ObservableCollection<TerminalStorageZone>();
        public TerminalStorageZone SelectedStorageZone
        {
            get => m_SelectedStorageZone;
            // A null value is ignored, so clearing the picker keeps the last chosen zone.
            set
            {
                if (m_SelectedStorageZone != value)
                {
                    if (value != null)
                    {
                        SetProperty(ref m_SelectedStorageZone, value);
                    }
                }
            }
        }
        public ValidatableObject<int> NrOfPackagesValidatable
        {
            get => m_NrOfPackagesValidatable;
            set => SetProperty(ref m_NrOfPackagesValidatable, value);
        }
        public ValidatableObject<string> GoodsDescriptionValidatable
        {
            get => m_GoodsDescriptionValidatable;
            set => SetProperty(ref m_GoodsDescriptionValidatable, value);
        }
        public ValidatableObject<string> GoodsGrossWeightValidatable
        {
            get => m_GoodsGrossWeightValidatable;
            set => SetProperty(ref m_GoodsGrossWeightValidatable, value);
        }
        public ValidatableObject<string> GoodsCBMValidatable
        {
            get => m_GoodsCBMValidatable;
            set => SetProperty(ref m_GoodsCBMValidatable, value);
        }
        public ValidatableObject<string> GoodsLDMValidatable
        {
            get => m_GoodsLDMValidatable;
            set => SetProperty(ref m_GoodsLDMValidatable, value);
        }

        #endregion
        #region Commands

        public System.Windows.Input.ICommand GoBackCommand { get; }
        public System.Windows.Input.ICommand CreateNewCargoAndGenerateBarcodeCommand { get; }
        public System.Windows.Input.ICommand LoadDataCommand { get; }
        public System.Windows.Input.ICommand SaveCargoCommand { get; }
        #endregion

        public CreateCargoViewModel()
        {
            Title = "Create Cargo";

            m_TerminalTransactionID = 0;
            m_CargoID = 0;
            // Create and save overwrite both values from the validators, whose description starts
            // empty.
            m_Cargo = new Cargo()
            {
                GoodsDescription = "Unknown Cargo",
                NrOfPackages = 1
            };
            m_PackagingUnits = new ObservableCollection<PackagingUnit>();
            // GetPackagingUnitsList is async void and not awaited, so the constructor returns
            // before the list arrives and ExecuteLoadDataCommand may run before or after it.
            GetPackagingUnitsList();
            // The validators must exist before ExecuteLoadDataCommand or the save paths touch
            // them, since those read and write their Value directly.
            SetUpValidations();

            GoBackCommand = new Command(async () => await ExecuteGoBackCommand());
            CreateNewCargoAndGenerateBarcodeCommand = new Command(async () => await ExecuteCreateNewCargoAndGenerateBarcodeCommand());
            LoadDataCommand = new Command(async () => await ExecuteLoadDataCommand());
            SaveCargoCommand = new Command(async () => await ExecuteSaveCargoCommand());
        }

        private void SetUpValidations()
        {
            m_GoodsDescriptionValidatable = new ValidatableObject<string>();
            m_NrOfPackagesValidatable = new ValidatableObject<int>();
            m_NrOfPackagesValidatable.Value = 1;
            m_GoodsGrossWeightValidatable = new ValidatableObject<string>();
            m_GoodsCBMValidatable = new ValidatableObject<string>();
            m_GoodsLDMValidatable = new ValidatableObject<string>();

            m_GoodsDescriptionValidatable.Validations.Add(new IsNotNullOrEmptyRule<string> { ValidationMessage = "Description field cannot be empty." });
            m_NrOfPackagesValidatable.Validations.Add(new IsGreaterEqualThanOne<int> { ValidationMessage = "Nr of Packages cannot be empty or less than 1." });
            m_GoodsGrossWeightValidatable.Validations.Add(new IsGreaterEqualThanZero<string> { ValidationMessage = "Gross weight cannot be empty or less than 0." });
            m_GoodsCBMValidatable.Validations.Add(new IsGreaterEqualThanZero<string> { ValidationMessage = "CBM cannot be empty or less than 0." });
            m_GoodsLDMValidatable.Validations.Add(new IsGreaterEqualThanZero<string> { ValidationMessage = "LDM cannot be empty or less than 0." });
        }

        async Task ExecuteGoBackCommand()
        {
            if (IsBusy)
                return;

            IsBusy = true;

            var title = "";
            // The prompt depends on the mode, with a CargoID above zero warning that edits will be
            // lost; the page is popped only on Yes.
            if (m_CargoID > 0)
            {
                title = "Cancel editing and return?\nAll unsaved changes will be lost!";
            }
            else
            {
                title = "Cancel creating new cargo and return to transaction?";
            }

            var answer = await Application.Current.MainPage.DisplayAlert("Cancel",title, "Yes", "No");
            if (answer == true)
            {
                await Shell.Current.Navigation.PopAsync();
            }
            IsBusy = false;
        }

        public async Task ExecuteLoadDataCommand()
        {
            if (IsBusy)
                return;

            IsBusy = true;

            // With no cargo found, a null result or an ID of zero, nothing on the form changes and
            // the new-cargo defaults stay.
            var result = await DataStore.GetCargoDetailsByIDAsync(m_CargoID);
            if (result?.ID > 0)
            {
                Cargo = result;
                Title = $"Edit Cargo {result.ID}";
                GoodsDescriptionValidatable.Value = result.GoodsDescription;
                NrOfPackagesValidatable.Value = result.NrOfPackages;
                GoodsGrossWeightValidatable.Value = result.GrossWeightKG.ToString();
                GoodsCBMValidatable.Value = result.VolumeCBM.ToString();
                GoodsLDMValidatable.Value = result.VolumeLDM.ToString();
                // Only Damaged maps to true; any other condition shows as not damaged.
                IsDamaged = result.CargoCondition == IXLANO.GALTAZO.Shipper.Globals.CargoCondition.Damaged;
                // The backing field is set and the change is raised by hand; if the unit list has
                // not loaded yet, the selection stays null until the list selects this unit.
                m_SelectedPackagingUnit = m_PackagingUnits.FirstOrDefault(X => X.Id == result.PackagingUnitID);
                OnPropertyChanged("SelectedPackagingUnit");
            }

            IsBusy = false;
        }

        private async void GetPackagingUnitsList()
        {
            var packagingUnitsList = new ObservableCollection<PackagingUnit>();
            var packagingUnits = await DataStore.GetPackagingUnitsAsync(false);
            foreach (var row in packagingUnits)
            {
                packagingUnitsList.Add(row); 
            }
            m_PackagingUnits = packagingUnitsList;
            OnPropertyChanged("PackagingUnits");
            // The cargo's own unit is selected: ID 1 (the Cargo default) for new cargo, and the
            // loaded unit when the cargo details arrived first.
            m_SelectedPackagingUnit = m_PackagingUnits.FirstOrDefault(X => X.Id == m_Cargo.PackagingUnitID);
            OnPropertyChanged("SelectedPackagingUnit");
        }

        public async void LoadTerminalStorageZones()
        {
            // Zones come from the cached global state, not from the data store; a null cache
            // leaves only the added entry.
            var terminalStorageZones = App.GlobalState.CurrentTerminalStorageZones;
            // Clearing first lets the method run again without duplicating entries.
            TerminalStorageZoneList.Clear();
            if(terminalStorageZones != null) 
            { 
                foreach (var storageZone in terminalStorageZones)
                {
                    TerminalStorageZoneList.Add(storageZone);
                }
            }
            // Make sure there is a dummy zone named nonde there
            var noZone = new TerminalStorageZone() { ID = 1, Name = "(none)" };
            // This entry is always added last, and ID 1 is the zone that create assigns to every
            // new cargo.
            TerminalStorageZoneList.Add(noZone);
        }

        /// <summary>
        /// Each validator is called into its own variable instead of being chained with &amp;&amp;,
        /// so every field runs its rules and gets its message even when an earlier field fails.
        /// </summary>
        private bool Validate()
        {
            bool isDescriptionValid = m_GoodsDescriptionValidatable.Validate();
            bool isNrOfPackagesValid = m_NrOfPackagesValidatable.Validate();
            bool isGrossWeightValid = m_GoodsGrossWeightValidatable.Validate();
            bool isCBMValid = m_GoodsCBMValidatable.Validate();
            bool isLDMValid = m_GoodsLDMValidatable.Validate();

            return isDescriptionValid && isNrOfPackagesValid && isGrossWeightValid && isCBMValid && isLDMValid;
        }

        public async Task ExecuteSaveCargoCommand()
        {
            if (IsBusy) { return; }
            IsBusy = true;
            // On failed validation nothing is sent and the page stays, with the validators'
            // messages left for the user.
            if(Validate() == true)
            {
                m_Cargo.GoodsDescription = m_GoodsDescriptionValidatable.Value;
                m_Cargo.NrOfPackages = m_NrOfPackagesValidatable.Value;
                m_Cargo.GrossWeightKG = Convert.ToDouble(m_GoodsGrossWeightValidatable.Value);
                m_Cargo.VolumeCBM = Convert.ToDouble(m_GoodsCBMValidatable.Value);
                m_Cargo.VolumeLDM = Convert.ToDouble(m_GoodsLDMValidatable.Value);

                // Allow for only changing damaged/OK status here
                m_Cargo.CargoCondition = m_IsDamaged ? CargoCondition.Damaged : CargoCondition.OK;
                // With no unit selected (the list not loaded yet), the cargo keeps its own unit.
                m_Cargo.PackagingUnitID = SelectedPackagingUnit?.Id ?? m_Cargo.PackagingUnitID;
                

                var request = new CargoUpdateRequest();  
                request.Cargo = m_Cargo;
                // A transaction ID of zero is not sent, leaving the request's own default.
                if (m_TerminalTransactionID > 0)
                {
                    request.TerminalTransactionID = m_TerminalTransactionID;
                }

                // On success the page is popped before the alert; on failure the alert is shown
                // and the edited values stay on the form.
                if (await DataStore.PostUpdateCargo(request) == true)
                {
                    await Shell.Current.Navigation.PopAsync();
                    await Application.Current.MainPage.DisplayAlert("Success", $"Cargo saved successfully!", "OK");
                }
                else
                {
                    await Application.Current.MainPage.DisplayAlert("Error", "Error occured saving cargo!", "OK");
                }
            }
            IsBusy = false;
        }

        public async Task ExecuteCreateNewCargoAndGenerateBarcodeCommand()
        {
            if (IsBusy) { return; }

            IsBusy = true;

            if (Validate() == true)
            {
                var newCreateCargoRequest = new CargoCreateRequest();

                m_Cargo.GoodsDescription = m_GoodsDescriptionValidatable.Value;
                m_Cargo.NrOfPackages = m_NrOfPackagesValidatable.Value;
                m_Cargo.GrossWeightKG = Convert.ToDouble(m_GoodsGrossWeightValidatable.Value);
                m_Cargo.VolumeCBM = Convert.ToDouble(m_GoodsCBMValidatable.Value);
                m_Cargo.VolumeLDM = Convert.ToDouble(m_GoodsLDMValidatable.Value);
                // Create also sets the transaction, the terminal, status New and storage zone 1,
                // the ID that LoadTerminalStorageZones gives its (none) entry.
                m_Cargo.CreatedInTerminalTransactionID = m_TerminalTransactionID;
                m_Cargo.PackagingUnitID = SelectedPackagingUnit?.Id ?? m_Cargo.PackagingUnitID;
                m_Cargo.TerminalID = App.GlobalState.CurrentTerminalID;
                m_Cargo.CargoStatus = CargoStatus.New;
                m_Cargo.TerminalStorageZoneID = 1;


                newCreateCargoRequest.NewCargo = m_Cargo;
                // The label PDF is requested along with the creation, so it can be printed here
                // without a second call.
                newCreateCargoRequest.ReturnCargoLabelPDF = true;

                var result = await DataStore.CreateNewCargoAndGenerateBarcode(newCreateCargoRequest);
                // An ID above zero means the cargo was created; zero shows an error and keeps the
                // page open for another try.
                if (result.Cargo.ID > 0)
                {
                    if (result.CargoLabelPDF != null)
                    {
                        // The PDF bytes are wrapped in a memory stream that is disposed once Print
                        // returns.
                        using (var pdfStream = new System.IO.MemoryStream(result.CargoLabelPDF))
                        {
                            if(pdfStream != null)
                            {
                                try
                                {
                                    // Printing goes through the platform's IPrintService from
                                    // DependencyService; if it throws, the error is shown and the
                                    // page stays open even though the cargo exists.
                                    var printService = DependencyService.Get<IPrintService>();
                                    printService.Print(pdfStream, "label.pdf");
                                    // After printing, the page is popped and the user is asked to
                                    // scan the new label.
                                    await Shell.Current.Navigation.PopAsync();
                                    await Application.Current.MainPage.DisplayAlert("Scan printed barcode", "Please scan the barcode from the printed label!", "OK");
                                }
                                catch (Exception e)
                                {
                                    await Application.Current.MainPage.DisplayAlert("Error", e.Message, "OK");
                                }
                            }
                        }
                    }
                    else
                    {
                        // Without a label the cargo still exists, so the page is closed after the
                        // error.
                        await Application.Current.MainPage.DisplayAlert("Error", "Failed to retrieve label from server!", "OK");
                        await Shell.Current.Navigation.PopAsync();
                    }
                }
                else
                {
                    await Application.Current.MainPage.DisplayAlert("Error", "Unable to create cargo!", "OK");
                }
            }
            IsBusy = false;
        }

        public async Task UpdateDimensions(Terminal.Models.Dimensions dimensions)
        {
            // Sizes are divided by 100 into the meter fields, so the input is taken as
            // centimeters.
            Cargo.LengthMeters = dimensions.Length / 100d; 
            Cargo.WidthMeters = dimensions.Width / 100d;
            Cargo.HeigthMeters = dimensions.Height / 100d;
            // CBM is length × width × height × packages, rounded to 4 places: 120×80×100 cm with 2
            // packages gives 1.2 × 0.8 × 1.0 × 2 = 1.92.
            GoodsCBMValidatable.Value = Math.Round((Cargo.LengthMeters * Cargo.WidthMeters * Cargo.HeigthMeters * m_NrOfPackagesValidatable.Value), 4).ToString();
            // LDM is packages × width × length ÷ 2.4, rounded to 4 places: the same 2 packages
            // give 2 × 0.96 ÷ 2.4 = 0.8.
            GoodsLDMValidatable.Value = Math.Round(( m_NrOfPackagesValidatable.Value * ( Cargo.WidthMeters * Cargo.LengthMeters ) / 2.4 ), 4).ToString(); 
            // Cargo is raised by name because its size fields changed in place on the same object.
            OnPropertyChanged("Cargo");
        }
    }
}
