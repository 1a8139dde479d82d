using Microsoft.Extensions.Logging;
using ZXing.Net.Maui;

namespace ElvoRo.Views;

using ElvoRo.ViewModels;

/// <summary>
/// Seite zum Registrieren eines neuen Benutzers.
/// </summary>
public partial class RegisterUserPage : BaseContentPage<RegisterUserViewModel>
{
	/// <summary>
	/// Konstruktor für die 'RegisterUserPage'-Klasse.
	/// </summary>
	public RegisterUserPage()
	{
		InitializeComponent();
        this.InitializeBarCodeScanner();
	}
    
    /// <summary>
    /// Initialisiert den BarCodeScanner.
    /// </summary>
    private void InitializeBarCodeScanner()
    {
        try
        {
            //Kamera-Höhe je nach Bildschirm anpassen
            double viewPortHeight = (DeviceDisplay.MainDisplayInfo.Height / DeviceDisplay.MainDisplayInfo.Density) - 260;
            double viewPortWidth = DeviceDisplay.MainDisplayInfo.Width / DeviceDisplay.MainDisplayInfo.Density;
            int overlapBarcodeFrameWidth = 40; //In DPs. Der Rand um den "Barcode Frame" herum um den Barcode zu verdecken.

            // The viewport is the smaller of usable height (display height minus 260 DP) and
            // width, less 40 DP on each side. Example: 411x891 DP gives min(631, 411) - 80 = 331.
            double viewPortMin = Math.Min(viewPortHeight, viewPortWidth) - overlapBarcodeFrameWidth * 2;

            //Verdeckung des Barcode-Bereichs mit halb-transparenter Grafik.
            this.scannerGrid.RowDefinitions[0].Height = new GridLength(viewPortMin * 0.2);
            // The middle row and column match the camera size, so the square camera view sits
            // centred, with cover rows of 20 % of that size above and below.
            this.scannerGrid.RowDefinitions[1].Height = new GridLength(viewPortMin);
            this.scannerGrid.RowDefinitions[2].Height = new GridLength(viewPortMin * 0.2);
            
            this.scannerGrid.ColumnDefinitions[1].Width = new GridLength(viewPortMin); 
            
            this.cameraView.HeightRequest = viewPortMin;
            this.cameraView.WidthRequest = viewPortMin;
            
            //BarCodeFrame: nach überschüssigem Bereich die Max-Size aufrufen.
            int overlapFrame = 40;
            // The frame is 40 DP larger than the camera, so its stroke lies outside the picture;
            // the covers are 20 DP smaller, so they mask the edges inside the frame.
            this.borderOverall.HeightRequest = viewPortMin + overlapFrame;  
            this.borderOverall.WidthRequest = viewPortMin + overlapFrame;

            this.borderCoverTop.WidthRequest = viewPortMin - overlapFrame/2; 
            this.borderCoverBottom.WidthRequest = viewPortMin - overlapFrame/2;
            this.borderCoverLeft.HeightRequest = viewPortMin - overlapFrame/2;
            this.borderCoverRight.HeightRequest = viewPortMin - overlapFrame/2;

        }
        catch (Exception e)
        {
            // Layout failures are only logged; the XAML default sizes (200/230/185) then stay in
            // effect.
            var log = App.GetService<ILogger<App>>();
            log?.LogError(e, "Error in 'Barcode-Scanner Resizing'.");
        }
    }
    
    /// <inheritdoc />
    protected override void OnAppearing()
    {
        base.OnAppearing();
        this.InitializeCamera();
    }
    
    /// <summary>
    /// Initialisiert die Kamera.
    /// </summary>
    private void InitializeCamera()
    {
        if( DeviceInfo.DeviceType == DeviceType.Virtual )
        {
            string stubNotWorking = "ipnqrcode877lkg=9445Ak.9>lc2Bl6<6lc>?8f>>@:i@oqOuMU;\x7FkIXr6o6NhS9s`gP9\x0080L0SW,zT}lmljX\\uQptF";
            // On an emulator the fixed test code stands in for a camera scan and goes to the view
            // model on every appearance; no camera setup follows for that case.
            this._viewModel.ReadScanResult(stubNotWorking);
            return;
        }
    }

    /// <summary>
    /// Event, das bei der Erkennung eines Barcodes ausgeführt wird.
    /// </summary>
    /// <param name="sender">Das Objekt, welches das Event auslöst.</param>
    /// <param name="e">Anstehende Parameter.</param>
    private void CameraBarcodeReaderView_BarcodesDetected(object? sender, BarcodeDetectionEventArgs e)
    {
        // Ignore frames with zero or several codes, so only an unambiguous single result is passed
        // on.
        if( e.Results.Length != 1)
            return;
        
        this._viewModel.ReadScanResult(e.Results[0].Value);

    }
}
