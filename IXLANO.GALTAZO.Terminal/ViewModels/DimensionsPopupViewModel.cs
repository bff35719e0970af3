/*
 * Holds one Dimensions object and edits its length, width and height as three string validatables,
 * copying them back as numbers only when all three pass. SetUpValidations must run before
 * ValidateAndSave: it creates the validatables, fills them from the current Dimensions and
 * attaches the non-negative rule, and ValidateAndSave uses them without null checks.
 */
using System;
using IXLANO.GALTAZO.Terminal.Models;
using IXLANO.GALTAZO.Terminal.Validations;

namespace IXLANO.GALTAZO.Terminal.ViewModels
{
    public class DimensionsPopupViewModel : BaseViewModel
    {
        /// <summary>
        /// Starts as a new Dimensions from the constructor, so assign Dimensions before
        /// SetUpValidations if the fields should start from another object's values.
        /// </summary>
        private Dimensions m_Dimensions;
        private ValidatableObject<string> m_LengthValidatable;
        private ValidatableObject<string> m_WidthValidatable;
        private ValidatableObject<string> m_HeightValidatable;

        #region Properties
        public Dimensions Dimensions
        {
            get { return m_Dimensions; }
            set { SetProperty(ref m_Dimensions, value); }
        }

        public ValidatableObject<string> LengthValidatable
        {
            get { return m_LengthValidatable; }
            set { SetProperty(ref m_LengthValidatable, value); }
        }

        public ValidatableObject<string> WidthValidatable
        {
            get { return m_WidthValidatable; }
            set { SetProperty(ref m_WidthValidatable, value); }
        }
        public ValidatableObject<string> HeightValidatable
        {
            get { return m_HeightValidatable; }
            set { SetProperty(ref m_HeightValidatable, value); }
        }

        #endregion
        public DimensionsPopupViewModel()
        {
            m_Dimensions = new Dimensions();
        }

        public void SetUpValidations()
        {
            // Each call replaces all three validatables, dropping earlier text and rules, so
            // calling it again does not stack duplicate rules.
            m_LengthValidatable = new ValidatableObject<string>();
            m_WidthValidatable = new ValidatableObject<string>();
            m_HeightValidatable = new ValidatableObject<string>();

            LengthValidatable.Value = m_Dimensions.Length.ToString();
            WidthValidatable.Value = m_Dimensions.Width.ToString();
            HeightValidatable.Value = m_Dimensions.Height.ToString();

            // This is the only rule on each field, and the three fields share one message text.
            m_LengthValidatable.Validations.Add(new IsGreaterEqualThanZero<string> { ValidationMessage = "Values cannot be less than 0." });
            m_WidthValidatable.Validations.Add(new IsGreaterEqualThanZero<string> { ValidationMessage = "Values cannot be less than 0." });
            m_HeightValidatable.Validations.Add(new IsGreaterEqualThanZero<string> { ValidationMessage = "Values cannot be less than 0." });
        }

        public bool ValidateAndSave()
        {
            if (IsBusy)
            {
                return false;
            }

            IsBusy = true;
            // All three are validated before the combined check, with no short-circuit, so each
            // field gets its own result even when an earlier one fails.
            bool isLengthValid = m_LengthValidatable.Validate();
            bool isWidthValid = m_WidthValidatable.Validate();
            bool isHeightValid = m_HeightValidatable.Validate();

            if (isLengthValid && isWidthValid && isHeightValid)
            {
                Dimensions.Length = Convert.ToDouble(m_LengthValidatable.Value);
                Dimensions.Width = Convert.ToDouble(m_WidthValidatable.Value);
                Dimensions.Height = Convert.ToDouble(m_HeightValidatable.Value);
                IsBusy = false;
                return true;
            }
            IsBusy = false;
            return false;
        }
    }
}
