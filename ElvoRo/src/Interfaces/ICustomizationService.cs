/*
 * Branding and feature-flag state that views read to adapt headers, the flyout logo, texts and the
 * set of available features. Most members are plain properties, some settable, grouped by the view
 * they serve, while the doctor-view header image and title vary with the DoctorType passed in.
 * SetBrandingAsync and SetBrandingFromSecureStorageAsync are the two asynchronous branding
 * setters; both return no result.
 */
using ElvoRo.Models.SubModels;

namespace ElvoRo.Interfaces;

public interface ICustomizationService
{
    bool GetIsAppReadonly();

	// -- Branch

	string? BranchName { get; set; }

	// -- Configuration

	bool IsAppReadonly { get; set; }

	// -- Header

	Color? HeaderColor { get; set; }

	Color? ButtonIconColor { get; set; }

	// -- Generic

	bool IsAppMeinHören { get; }

	bool IsAppMeinSehen { get; }

	// -- Flyoutmenu header

	double FlyoutMenuHeaderHeight { get; set; }

	/// <summary>
	/// The logo comes in SVG and PNG byte forms, each paired with its own visibility flag, so the
	/// two formats can be switched independently.
	/// </summary>
	byte[]? FlyoutMenuLogoSvg { get; set; }
	
	byte[]? FlyoutMenuLogoPng { get; set; }

	bool IsFlyoutMenuLogoSvgVisible { get; set; }

	bool IsFlyoutMenuLogoPngVisible { get; set; }

	string EnterTheReceivedPIN { get; }

	string PleaseScanQRCode { get; }

	string RegistrationText { get; }

	// -- Branch View

	string BranchViewHeaderImage { get; }

	string BranchViewHeaderPostTitle { get; }

	string BranchViewHeaderTitle { get; }

	// -- Doctor View

	string GetDoctorViewHeaderImage(DoctorType doctorType);

	string GetDoctorViewHeaderTitle(DoctorType doctorType);

	// -- Home View

	string HomeViewHeaderPostTitle { get; }

	string HomeViewHeaderTitle { get; }

	string HomeViewHeaderImage { get; }

	// -- Registration View

	string RegisterViewHeaderImage { get; }

	// -- Availables Features

	public bool IsFeatureFernbedienungAvailable { get; }

	public bool IsFeatureServiceheftAvailable { get; }

	public bool IsFeatureHNOArztAvailable { get; }

	public bool IsFeatureAugenarztAvailable { get; }

	public bool IsFeatureKontaktlinsenAvailable { get; }

	public bool IsFeatureHoervermoegenAvailable { get; }

	public bool IsFeatureAuftraegeAvailable { get; }

	public bool IsFeatureHoersystemeAvailable { get; }

	public bool IsFeatureBrillenAvailable { get; }

	public bool IsFeatureDocumentsAvailable { get; }

	Task SetBrandingAsync();

	Task SetBrandingFromSecureStorageAsync();
}
