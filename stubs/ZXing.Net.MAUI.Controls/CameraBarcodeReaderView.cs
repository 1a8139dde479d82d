// Stand-in for ZXing.Net.MAUI.Controls (not served here): the camera view that reports the
// barcodes it sees. The platform's camera hands it frames; ZXing.Net decodes them.
namespace ZXing.Net.Maui.Controls
{
    public class CameraBarcodeReaderView : View
    {
        public static readonly BindableProperty IsDetectingProperty =
            BindableProperty.Create(nameof(IsDetecting), typeof(bool), typeof(CameraBarcodeReaderView), true);

        // QR codes only, the codes the app scans: with every format on, about one valid QR frame
        // in a hundred decodes to nothing.
        private readonly BarcodeReaderGeneric _reader = new() { Options = { PossibleFormats = [BarcodeFormat.QR_CODE] } };

        public event EventHandler<BarcodeDetectionEventArgs>? BarcodesDetected;

        public bool IsDetecting
        {
            get => (bool)GetValue(IsDetectingProperty);
            set => SetValue(IsDetectingProperty, value);
        }

        /// <summary>
        /// Reads the barcodes in one camera frame, given as its luminance (one byte a pixel, row by
        /// row), and raises BarcodesDetected when there are any and detection is on.
        /// </summary>
        public void ProcessFrame(byte[] luminance, int width, int height)
        {
            if (!IsDetecting)
            {
                return;
            }

            var found = _reader.DecodeMultiple(new PlanarYUVLuminanceSource(luminance, width, height, 0, 0, width, height, false));
            if (found is { Length: > 0 })
            {
                BarcodesDetected?.Invoke(this, new BarcodeDetectionEventArgs(
                    found.Select(r => new BarcodeResult(r.Text, r.BarcodeFormat)).ToArray()));
            }
        }
    }

    public static class CameraViewExtensions
    {
        /// <summary>
        /// The camera view needs no handler here, so there is nothing to register.
        /// </summary>
        public static MauiAppBuilder UseBarcodeReader(this MauiAppBuilder builder) => builder;
    }
}

namespace ZXing.Net.Maui
{
    public class BarcodeResult(string value, ZXing.BarcodeFormat format)
    {
        public string Value { get; } = value;

        public ZXing.BarcodeFormat Format { get; } = format;
    }

    public class BarcodeDetectionEventArgs(BarcodeResult[] results) : EventArgs
    {
        public BarcodeResult[] Results { get; } = results;
    }
}
