/*
 * Checks the validation rules of the dimensions popup and the create-cargo form by setting
 * validatable values and calling the view models' own validate and save paths, with no UI shown.
 * The dimension tests call SetUpValidations before touching values; the cargo tests go through
 * NewCargoForm, which registers a store with DependencyService before building the view model. The
 * base class supplies the Forms platform services those constructors reach and a fresh preferences
 * folder.
 */
using System;
using System.Globalization;
using System.Threading.Tasks;
using IXLANO.GALTAZO.Terminal.Models;
using IXLANO.GALTAZO.Terminal.Services;
using IXLANO.GALTAZO.Terminal.Validations;
using IXLANO.GALTAZO.Terminal.ViewModels;
using Xamarin.Forms;
using Xunit;

namespace IXLANO.GALTAZO.Terminal.Tests
{
    /// <summary>
    /// Job 13's input rules: the dimensions popup and the cargo form, through their view models.
    /// </summary>
    public class ValidationRuleTests : TestDevice
    {
        [Fact]
        public void ValidatableObject_CollectsEveryFailingMessage_AndClearsThemWhenValid()
        {
            // Two rules on one value; Errors is expected to hold one message per failing rule, in
            // the order the rules were added.
            ValidatableObject<string> packages = new ValidatableObject<string>();
            packages.Validations.Add(new IsNotNullOrEmptyRule<string> { ValidationMessage = "empty" });
            packages.Validations.Add(new IsGreaterEqualThanOne<string> { ValidationMessage = "less than 1" });

            // A single space fails both rules.
            packages.Value = " ";
            Assert.False(packages.Validate());
            Assert.Equal(new[] { "empty", "less than 1" }, packages.Errors);
            Assert.False(packages.IsValid);

            // A valid value clears the earlier messages instead of keeping them.
            packages.Value = "1";
            Assert.True(packages.Validate());
            Assert.Empty(packages.Errors);
        }

        [Fact]
        public void DimensionsPopup_RefusesNegativeOrNonNumeric_KeepsOldDimensions()
        {
            // SetUpValidations copies the existing dimensions into the text fields, as the "120"
            // shows.
            DimensionsPopupViewModel viewModel = new DimensionsPopupViewModel { Dimensions = new Dimensions { Length = 120, Width = 80, Height = 100 } };
            viewModel.SetUpValidations();
            Assert.Equal("120", viewModel.LengthValidatable.Value);

            viewModel.LengthValidatable.Value = "-1";
            viewModel.WidthValidatable.Value = "abc";
            viewModel.HeightValidatable.Value = "50";

            // Both -1 and the non-numeric "abc" give the same below-zero message, height passes,
            // and the refused save leaves the stored dimensions untouched.
            Assert.False(viewModel.ValidateAndSave());
            Assert.Equal(new[] { "Values cannot be less than 0." }, viewModel.LengthValidatable.Errors);
            Assert.Equal(new[] { "Values cannot be less than 0." }, viewModel.WidthValidatable.Errors);
            Assert.Empty(viewModel.HeightValidatable.Errors);
            Assert.Equal(120, viewModel.Dimensions.Length);
            Assert.Equal(100, viewModel.Dimensions.Height);
        }

        [Fact]
        public void DimensionsPopup_AcceptsZero_AndSavesAllThree()
        {
            // Zero is accepted for a dimension, unlike the package count on the cargo form.
            DimensionsPopupViewModel viewModel = new DimensionsPopupViewModel();
            viewModel.SetUpValidations();
            viewModel.LengthValidatable.Value = "0";
            viewModel.WidthValidatable.Value = "80";
            viewModel.HeightValidatable.Value = "100";

            Assert.True(viewModel.ValidateAndSave());
            Assert.Equal(0, viewModel.Dimensions.Length);
            Assert.Equal(80, viewModel.Dimensions.Width);
            Assert.Equal(100, viewModel.Dimensions.Height);
        }

        /// <summary>
        /// The form as it opens: no description, weight or volumes, one package.
        /// </summary>
        private static CreateCargoViewModel NewCargoForm()
        {
            MockDataStore store = new MockDataStore();
            // The store is registered as the IDataStore singleton before the view model is built,
            // so its constructor can resolve it.
            DependencyService.RegisterSingleton<IDataStore>(store);
            return new CreateCargoViewModel();
        }

        [Fact]
        public async Task CreateCargo_SaveWithEmptyForm_ShowsEveryFieldsMessage_AndSendsNothing()
        {
            CreateCargoViewModel viewModel = NewCargoForm();
            // Zero packages fails the at-least-one rule; every other field is left as the form
            // opens.
            viewModel.NrOfPackagesValidatable.Value = 0;

            // A valid form would reach the store and the navigation, which are not set up here.
            await viewModel.ExecuteSaveCargoCommand();

            Assert.Equal(new[] { "Description field cannot be empty." }, viewModel.GoodsDescriptionValidatable.Errors);
            Assert.Equal(new[] { "Nr of Packages cannot be empty or less than 1." }, viewModel.NrOfPackagesValidatable.Errors);
            Assert.Equal(new[] { "Gross weight cannot be empty or less than 0." }, viewModel.GoodsGrossWeightValidatable.Errors);
            Assert.Equal(new[] { "CBM cannot be empty or less than 0." }, viewModel.GoodsCBMValidatable.Errors);
            Assert.Equal(new[] { "LDM cannot be empty or less than 0." }, viewModel.GoodsLDMValidatable.Errors);
            // After the refused save the form is not left busy.
            Assert.False(viewModel.IsBusy);
        }

        [Fact]
        public async Task CreateCargo_Dimensions_GiveCbmAndLdmPerPackageCount()
        {
            CreateCargoViewModel viewModel = NewCargoForm();
            // Two packages of 120 x 80 x 100 cm: length 1.2 m, CBM 1.2 x 0.8 x 1.0 x 2 = 1.92, and
            // LDM 1.2 x 0.8 / 2.4 x 2 = 0.8, consistent with the loading-metre formula.
            viewModel.NrOfPackagesValidatable.Value = 2;

            await viewModel.UpdateDimensions(new Dimensions { Length = 120, Width = 80, Height = 100 });

            Assert.Equal(1.2, viewModel.Cargo.LengthMeters, 6);
            // The fields hold text in the current culture, so they are parsed with it and compared
            // to six places.
            Assert.Equal(1.92, double.Parse(viewModel.GoodsCBMValidatable.Value, CultureInfo.CurrentCulture), 6);
            Assert.Equal(0.8, double.Parse(viewModel.GoodsLDMValidatable.Value, CultureInfo.CurrentCulture), 6);
            Assert.True(viewModel.GoodsCBMValidatable.Validate());
        }
    }
}
