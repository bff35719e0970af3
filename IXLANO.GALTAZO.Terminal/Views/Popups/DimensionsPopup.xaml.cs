/*
 * Shows a popup that edits a Dimensions value through a view model and returns the edited value on
 * a valid save, or null when closed.
 */
using System;
using IXLANO.GALTAZO.Terminal.Models;
using IXLANO.GALTAZO.Terminal.ViewModels;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Forms.Xaml;

namespace IXLANO.GALTAZO.Terminal.Views.Popups
{
[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class DimensionsPopup : Popup<Dimensions> {
	private DimensionsPopupViewModel m_ViewModel;
	public DimensionsPopup(Dimensions dimensions)
	{
		InitializeComponent();
		m_ViewModel = new DimensionsPopupViewModel();
		m_ViewModel.Dimensions = dimensions;
		m_ViewModel.SetUpValidations();
		BindingContext = m_ViewModel;
	}
	private void CloseButton_Clicked(object sender, EventArgs e)
	{
		// A null result lets the caller tell a cancel apart from a save.
		Dismiss(null);
	}
	private void SaveButton_Clicked(object sender, EventArgs e)
	{
		// If validation fails, the popup stays open.
		if(m_ViewModel.ValidateAndSave())
		{
			Dismiss(m_ViewModel.Dimensions);
		}
	}
}
}
