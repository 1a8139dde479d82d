/*
 * Holds the app's branding and feature switches: header and button colours, the flyout logo, the
 * header images and labels of each app variant, and which feature areas are shown. Branding
 * arrives as an Enterprise object. SetBrandingAsync fetches it through the enterprise service and
 * serializes it into secure storage, while SetBrandingFromSecureStorageAsync reads a stored copy
 * back. Both paths end in SetBranding, which applies the logo, header colour, button colour and
 * feature list in that order. Most image and label properties are switch expressions over
 * ConfigurationService.AppKind that throw NotImplementedException for a kind with no arm, so a new
 * variant needs an arm in each of them.
 */
using System.Diagnostics;
using System.Runtime.CompilerServices;

using ElvoRo.AppVersionManagement;
using ElvoRo.Interfaces;
using ElvoRo.Models;
using ElvoRo.Models.SubModels;
using ElvoRo.Utils;

using Microsoft.Extensions.Logging;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Storage;

using SyncServer.Contracts.Interfaces;

// Das Customization Model wird vom Syncserver an App geschickt. (AKA Branding)
namespace ElvoRo.Services.Core;

/// <summary>
/// The AppKind-dependent properties are computed on every read and not cached, so each read
/// evaluates ConfigurationService.AppKind again. The colour, logo, feature and read-only properties
/// store their values in the fields below and are changed through the base class's SetProperty.
/// </summary>
public class CustomizationService : NotifyPropertyChangedBase, ICustomizationService
{
    /// <summary>
    /// This value has two roles. It is the header colour used before the constructor runs, and it
    /// is the marker that TrySetHeaderColor compares against to swap in the variant's own colour.
    /// It has eight hex digits after '#', which Color.FromRgba reads as red, green, blue and alpha.
    /// </summary>
    public const string DEFAULT_HEADER_COLOR = "#007FC5A6";
    /// <summary>
    /// This is the button counterpart of DEFAULT_HEADER_COLOR: the initial value and the marker
    /// that TrySetButtonIconColor swaps for GetDefaultButtonColor(). It has only six hex digits, so
    /// it carries no alpha part.
    /// </summary>
    public const string DEFAULT_BUTTON_COLOR = "#007FC5";
    
    /// <summary>
    /// This is the secure-storage key under which SetBrandingAsync writes the serialized
    /// Enterprise, and under which SetBrandingFromSecureStorageAsync looks it up.
    /// </summary>
    private const string _enterpriseKey = "enterprise";
    
    private bool _isAppReadonly = false;

    /// <summary>
    /// These logo bytes are shown only while the matching visibility flag is true. TrySetLogo hides
    /// a logo by clearing its flag, so bytes from an earlier branding stay in the field after the
    /// logo is hidden.
    /// </summary>
    private byte[] _flyoutMenuLogoSvg;
    private bool _isFlyoutMenuLogoSvgVisible = false;

    private bool _isFlyoutMenuLogoPngVisible = false;
    private byte[] _flyoutMenuLogoPng;

    /// <summary>
    /// These are the backing fields of the IsFeature… properties. They start false and are filled
    /// by TrySetFeatures, either from the server's feature list or through SetDefautFeatures.
    /// </summary>
    private bool _isFeatureFernbedienungAvailable;
    private bool _isFeatureAugenarztAvailable;
    private bool _isFeatureHNOArztAvailable;
    private bool _isFeatureKontaktlinsenAvailable;
    private bool _isFeatureServiceheftAvailable;
    private bool _isFeatureHoervermoegenAvailable;
    private bool _isFeatureAuftraegeAvailable;
    private bool _isFeatureHoersystemeAvailable;
    private bool _isFeatureBrillenAvailable;

    /// <summary>
    /// A null or empty value means "not fetched yet". The BranchName getter fetches the name in
    /// that case.
    /// </summary>
    private string _branchName = null;
    
    private bool _isFeatureDocumentsAvailable;
    private readonly ILogger<CustomizationService>               _logger;
    private readonly ISerializationService                       _serializationService;
    /// <summary>
    /// Both services are held as factories and called at each use, in SetBrandingAsync and in the
    /// BranchName getter. They are not resolved once in the constructor.
    /// </summary>
    private readonly Func<IEnterpriseService>                    _enterpriseServiceFactory;
    private readonly Func<IBranchService>                        _branchServiceFactory;
    private readonly ISecureStorage                              _secureStorage;
    private readonly IResourcesWrapper                           _resourcesWrapper;

    /// <summary>
    /// The two colours are parsed differently. The header colour uses FromRgba because its hex
    /// strings end with an alpha pair. The button colour uses FromArgb on a six-digit string. The
    /// constructor replaces both with the variant's colours right away.
    /// </summary>
    private Color _headerColor = Color.FromRgba(DEFAULT_HEADER_COLOR);
    private Color _buttonIconColor = Color.FromArgb(DEFAULT_BUTTON_COLOR);
    /// <summary>
    /// The height is 90 only until TrySetLogo runs for the first time. After that, the logo
    /// visibility setters only ever set it to 40 or 130.
    /// </summary>
    private double _flyoutMenuHeaderHeight = 90;

    public CustomizationService(ILogger<CustomizationService> logger, 
                                ISerializationService         serializationService,
                                Func<IEnterpriseService>      enterpriseServiceFactory, 
                                Func<IBranchService>          branchServiceFactory,
                                ISecureStorage                secureStorage,
                                IResourcesWrapper             resourcesWrapper)
    {
        _logger                   = logger;
        _serializationService     = serializationService;
        _enterpriseServiceFactory = enterpriseServiceFactory;
        _branchServiceFactory     = branchServiceFactory;
        _secureStorage            = secureStorage;
        _resourcesWrapper         = resourcesWrapper;

        // Passing the marker values maps each colour to the running variant's default through
        // GetDefaultHeaderColor and GetDefaultButtonColor. The button call also writes that colour
        // into the application and Shell resources. An AppKind with no arm in those switches makes
        // the constructor throw NotImplementedException.
        TrySetHeaderColor(DEFAULT_HEADER_COLOR);
        TrySetButtonIconColor(DEFAULT_BUTTON_COLOR);
    }



    public string BranchName
    {
        get
        {
            // An empty string counts as missing, just like null. If the branch service returns ""
            // or null, every later read calls it again.
            if (string.IsNullOrEmpty(_branchName))
            {
                // The async fetch runs on a thread-pool task, and .Result blocks the calling
                // thread until it finishes. A failure in GetBranchNameAsync therefore surfaces at
                // this property read, wrapped in an AggregateException.
                _branchName = Task.Run(async () => await _branchServiceFactory().GetBranchNameAsync()).Result;
            }
            
            return _branchName;
        }
        
        set
        {
            // The setter stores the value without notifying. Setting null or "" makes the next
            // read fetch the name again.
            _branchName = value;
        }
    }

    /// <summary>
    /// Prüft ob die App Readonly ist
    /// </summary>
    /// <returns>True wenn Read-Only False wenn Read_Write</returns>
    public bool GetIsAppReadonly()
    {
        return IsAppReadonly;
    }

    public bool IsAppReadonly
    {
        set => SetProperty(ref _isAppReadonly, value);
        get => _isAppReadonly;
    }

    public Color HeaderColor
    {
        get => _headerColor;
        set => SetProperty(ref _headerColor, value);
    }
    
    public Color ButtonIconColor
    {
        get => _buttonIconColor;
        set => SetProperty(ref _buttonIconColor, value);
    }

    public bool IsAppMeinHören
    {
        // Exactly one of IsAppMeinHören and IsAppMeinSehen is true. Every kind other than
        // MeinSehen, including MeinHörenUndSehen and all branded variants, counts as MeinHören
        // here and in the feature defaults.
        get => ConfigurationService.AppKind != AppKind.MeinSehen;
    }
    
    public bool IsAppMeinSehen
    {
        get => ConfigurationService.AppKind == AppKind.MeinSehen;
    }

    public double FlyoutMenuHeaderHeight
    {
        get => _flyoutMenuHeaderHeight;
        set => SetProperty(ref _flyoutMenuHeaderHeight, value);
    }

    public byte[] FlyoutMenuLogoSvg
    {
        get => _flyoutMenuLogoSvg;
        set => SetProperty(ref _flyoutMenuLogoSvg, value);
    }
    
    public byte[] FlyoutMenuLogoPng
    {
        get => _flyoutMenuLogoPng;
        set => SetProperty(ref _flyoutMenuLogoPng, value);
    }

    public bool IsFlyoutMenuLogoSvgVisible
    {
        get => _isFlyoutMenuLogoSvgVisible;
        set
        {
            SetProperty(ref _isFlyoutMenuLogoSvgVisible, value);
            // Each change of this flag also sets FlyoutMenuHeaderHeight: 130 when shown and 40
            // when hidden. Because the SVG and PNG setters both write the same height, whichever
            // flag is assigned last decides the height. TrySetLogo depends on that order.
            FlyoutMenuHeaderHeight = value ? 130 : 40;
        }
    }

    public bool IsFlyoutMenuLogoPngVisible
    {
        get => _isFlyoutMenuLogoPngVisible;
        set
        {
            SetProperty(ref _isFlyoutMenuLogoPngVisible, value);
            // This works the same way as the SVG setter. Assigning false here after the SVG flag
            // was set true would drop the height back to 40.
            FlyoutMenuHeaderHeight = value ? 130 : 40;
        }
    }

    public string EnterTheReceivedPIN
    {
        get
        {
        // Since the two app-kind flags are complements, the MeinHören label is returned for every
        // kind except MeinSehen. MeinSehen gets the _MeinSehen label.
        return IsAppMeinHören ? Resources.Labels.EnterTheReceivedPIN : 
            IsAppMeinSehen ? Resources.Labels.EnterTheReceivedPIN_MeinSehen : throw new NotImplementedException();
        }
    }

    public string PleaseScanQRCode
    {
        get
        {
            // This uses the same two-way choice as EnterTheReceivedPIN: MeinSehen gets the
            // _MeinSehen text, and every other kind gets the plain label.
            return IsAppMeinHören ? Resources.Labels.PleaseScanQRCode : 
                IsAppMeinSehen ? Resources.Labels.PleaseScanQRCode_MeinSehen : throw new NotImplementedException();
        }
    }

    public string RegistrationText
    {
        get
        {
            // This selects the label the same way as the two properties above, based only on
            // whether the kind is MeinSehen.
            return IsAppMeinHören ? Resources.Labels.RegistrationText : 
                IsAppMeinSehen ? Resources.Labels.RegistrationText_MeinSehen : throw new NotImplementedException();
        }
    }
    
    public string BranchViewHeaderImage
    {
        get
        {
            // Seven variants have a contact header image of their own, and the rest share
            // "header_kontakt.jpg". The file names must match image resources exactly.
            return ConfigurationService.AppKind switch
            {
                AppKind.Valdator          => "header_kontakt_valdator.jpg",
                AppKind.MyJalbeza          => "header_kontakt_jalbeza.jpg",
                AppKind.Brameza             => "header_kontakt_brameza.jpg",
                AppKind.Talleto                 => "header_kontakt_talleto.jpg",
                AppKind.Cyveria               => "header_kontakt_cyveria.jpg",
                AppKind.Evnotix              => "header_kontakt_evnotix.jpg",
                AppKind.SYVENEX                  => "header_kontakt_syvenex.jpg",
                AppKind.MeinHören            => "header_kontakt.jpg",
                AppKind.MeinSehen            => "header_kontakt.jpg",
                AppKind.Sydevel              => "header_kontakt.jpg",
                AppKind.Melvinor              => "header_kontakt.jpg",
                AppKind.Torvorio             => "header_kontakt.jpg",
                AppKind.Cydebex           => "header_kontakt.jpg",
                AppKind.EvreTro    => "header_kontakt.jpg",
                AppKind.Menge                => "header_kontakt.jpg",
                AppKind.Lanmerel              => "header_kontakt.jpg",
                AppKind.Belnetor               => "header_kontakt.jpg",
                AppKind.Dalvemex             => "header_kontakt.jpg",
                AppKind.Lanmeno          => "header_kontakt.jpg",
                AppKind.Privenex                => "header_kontakt.jpg",
                AppKind.Zenlalio               => "header_kontakt.jpg",
                AppKind.Langer               => "header_kontakt.jpg",
                AppKind.MeinHörenUndSehen    => "header_kontakt.jpg",
                _                                => throw new NotImplementedException()
            };
        }
    }

    public string BranchViewHeaderTitle
    {
        get
        {
            // Every listed kind returns Contact2. The switch still throws NotImplementedException
            // for an AppKind value with no arm, so a new variant must be added here as well.
            return ConfigurationService.AppKind switch
                   {
                       AppKind.Valdator       => Resources.Labels.Contact2,
                       AppKind.MyJalbeza       => Resources.Labels.Contact2,
                       AppKind.Brameza          => Resources.Labels.Contact2,
                       AppKind.Talleto              => Resources.Labels.Contact2,
                       AppKind.Cyveria            => Resources.Labels.Contact2,
                       AppKind.Evnotix           => Resources.Labels.Contact2,
                       AppKind.SYVENEX               => Resources.Labels.Contact2,
                       AppKind.MeinHören         => Resources.Labels.Contact2,
                       AppKind.MeinSehen         => Resources.Labels.Contact2,
                       AppKind.Sydevel           => Resources.Labels.Contact2,
                       AppKind.Melvinor           => Resources.Labels.Contact2,
                       AppKind.Torvorio          => Resources.Labels.Contact2,
                       AppKind.Cydebex        => Resources.Labels.Contact2,
                       AppKind.EvreTro => Resources.Labels.Contact2,
                       AppKind.Menge             => Resources.Labels.Contact2,
                       AppKind.Lanmerel           => Resources.Labels.Contact2,
                       AppKind.Belnetor            => Resources.Labels.Contact2,
                       AppKind.Dalvemex          => Resources.Labels.Contact2,
                       AppKind.Lanmeno       => Resources.Labels.Contact2,
                       AppKind.Privenex             => Resources.Labels.Contact2,
                       AppKind.Zenlalio            => Resources.Labels.Contact2,
                       AppKind.Langer            => Resources.Labels.Contact2,
                       AppKind.MeinHörenUndSehen => Resources.Labels.Contact2,
                       _                         => throw new NotImplementedException(),
                   };
        }
    }

    public string BranchViewHeaderPostTitle
    {
        get
        {
            // Every listed kind currently returns an empty post title. As with the title, an
            // unlisted AppKind throws.
            return ConfigurationService.AppKind switch
            {
                AppKind.Valdator          => "",
                AppKind.MyJalbeza          => "",
                AppKind.Brameza             => "",
                AppKind.Talleto                 => "",
                AppKind.Cyveria               => "",
                AppKind.Evnotix              => "",
                AppKind.SYVENEX                  => "",
                AppKind.MeinHören            => "",
                AppKind.MeinSehen            => "",
                AppKind.Sydevel              => "",
                AppKind.Melvinor              => "",
                AppKind.Torvorio             => "",
                AppKind.Cydebex           => "",
                AppKind.EvreTro    => "",
                AppKind.Menge                => "",
                AppKind.Lanmerel              => "",
                AppKind.Belnetor               => "",
                AppKind.Dalvemex             => "",
                AppKind.Lanmeno          => "",
                AppKind.Privenex                => "",
                AppKind.Zenlalio               => "",
                AppKind.Langer               => "",
                AppKind.MeinHörenUndSehen    => "",
                _                                => throw new NotImplementedException()
            };
        }
    }

    public string GetDoctorViewHeaderTitle(DoctorType doctorType)
    {
        // Every variant maps the same way: EarDoctor gives MyHNODoctor and EyeDoctor gives
        // MyEyeDoctor. Any other DoctorType value throws NotImplementedException, as does an
        // AppKind with no arm.
        return ConfigurationService.AppKind switch
               {
                   AppKind.Valdator          => doctorType == DoctorType.EarDoctor ? Resources.Labels.MyHNODoctor : doctorType == DoctorType.EyeDoctor ? Resources.Labels.MyEyeDoctor : throw new NotImplementedException(),
                   AppKind.MyJalbeza          => doctorType == DoctorType.EarDoctor ? Resources.Labels.MyHNODoctor : doctorType == DoctorType.EyeDoctor ? Resources.Labels.MyEyeDoctor : throw new NotImplementedException(),
                   AppKind.Brameza             => doctorType == DoctorType.EarDoctor ? Resources.Labels.MyHNODoctor : doctorType == DoctorType.EyeDoctor ? Resources.Labels.MyEyeDoctor : throw new NotImplementedException(),
                   AppKind.Talleto                 => doctorType == DoctorType.EarDoctor ? Resources.Labels.MyHNODoctor : doctorType == DoctorType.EyeDoctor ? Resources.Labels.MyEyeDoctor : throw new NotImplementedException(),
                   AppKind.Cyveria               => doctorType == DoctorType.EarDoctor ? Resources.Labels.MyHNODoctor : doctorType == DoctorType.EyeDoctor ? Resources.Labels.MyEyeDoctor : throw new NotImplementedException(),
                   AppKind.Evnotix              => doctorType == DoctorType.EarDoctor ? Resources.Labels.MyHNODoctor : doctorType == DoctorType.EyeDoctor ? Resources.Labels.MyEyeDoctor : throw new NotImplementedException(),
                   AppKind.SYVENEX                  => doctorType == DoctorType.EarDoctor ? Resources.Labels.MyHNODoctor : doctorType == DoctorType.EyeDoctor ? Resources.Labels.MyEyeDoctor : throw new NotImplementedException(),
                   AppKind.MeinHören            => doctorType == DoctorType.EarDoctor ? Resources.Labels.MyHNODoctor : doctorType == DoctorType.EyeDoctor ? Resources.Labels.MyEyeDoctor : throw new NotImplementedException(),
                   AppKind.MeinSehen            => doctorType == DoctorType.EarDoctor ? Resources.Labels.MyHNODoctor : doctorType == DoctorType.EyeDoctor ? Resources.Labels.MyEyeDoctor : throw new NotImplementedException(),
                   AppKind.Sydevel              => doctorType == DoctorType.EarDoctor ? Resources.Labels.MyHNODoctor : doctorType == DoctorType.EyeDoctor ? Resources.Labels.MyEyeDoctor : throw new NotImplementedException(),
                   AppKind.Melvinor              => doctorType == DoctorType.EarDoctor ? Resources.Labels.MyHNODoctor : doctorType == DoctorType.EyeDoctor ? Resources.Labels.MyEyeDoctor : throw new NotImplementedException(),
                   AppKind.Torvorio             => doctorType == DoctorType.EarDoctor ? Resources.Labels.MyHNODoctor : doctorType == DoctorType.EyeDoctor ? Resources.Labels.MyEyeDoctor : throw new NotImplementedException(),
                   AppKind.Cydebex           => doctorType == DoctorType.EarDoctor ? Resources.Labels.MyHNODoctor : doctorType == DoctorType.EyeDoctor ? Resources.Labels.MyEyeDoctor : throw new NotImplementedException(),
                   AppKind.EvreTro    => doctorType == DoctorType.EarDoctor ? Resources.Labels.MyHNODoctor : doctorType == DoctorType.EyeDoctor ? Resources.Labels.MyEyeDoctor : throw new NotImplementedException(),
                   AppKind.Menge                => doctorType == DoctorType.EarDoctor ? Resources.Labels.MyHNODoctor : doctorType == DoctorType.EyeDoctor ? Resources.Labels.MyEyeDoctor : throw new NotImplementedException(),
                   AppKind.Lanmerel              => doctorType == DoctorType.EarDoctor ? Resources.Labels.MyHNODoctor : doctorType == DoctorType.EyeDoctor ? Resources.Labels.MyEyeDoctor : throw new NotImplementedException(),
                   AppKind.Belnetor               => doctorType == DoctorType.EarDoctor ? Resources.Labels.MyHNODoctor : doctorType == DoctorType.EyeDoctor ? Resources.Labels.MyEyeDoctor : throw new NotImplementedException(),
                   AppKind.Dalvemex             => doctorType == DoctorType.EarDoctor ? Resources.Labels.MyHNODoctor : doctorType == DoctorType.EyeDoctor ? Resources.Labels.MyEyeDoctor : throw new NotImplementedException(),
                   AppKind.Lanmeno          => doctorType == DoctorType.EarDoctor ? Resources.Labels.MyHNODoctor : doctorType == DoctorType.EyeDoctor ? Resources.Labels.MyEyeDoctor : throw new NotImplementedException(),
                   AppKind.Privenex                => doctorType == DoctorType.EarDoctor ? Resources.Labels.MyHNODoctor : doctorType == DoctorType.EyeDoctor ? Resources.Labels.MyEyeDoctor : throw new NotImplementedException(),
                   AppKind.Zenlalio               => doctorType == DoctorType.EarDoctor ? Resources.Labels.MyHNODoctor : doctorType == DoctorType.EyeDoctor ? Resources.Labels.MyEyeDoctor : throw new NotImplementedException(),
                   AppKind.Langer               => doctorType == DoctorType.EarDoctor ? Resources.Labels.MyHNODoctor : doctorType == DoctorType.EyeDoctor ? Resources.Labels.MyEyeDoctor : throw new NotImplementedException(),
                   AppKind.MeinHörenUndSehen    => doctorType == DoctorType.EarDoctor ? Resources.Labels.MyHNODoctor : doctorType == DoctorType.EyeDoctor ? Resources.Labels.MyEyeDoctor : throw new NotImplementedException(),
                   _                                => throw new NotImplementedException()
               };
    }
    
    public string GetDoctorViewHeaderImage(DoctorType doctorType)
    {
        // The image file depends only on the doctor type: "header_meinarzt.jpg" for EarDoctor and
        // "header_meinaugenarzt.jpg" for EyeDoctor, for every listed variant. Any other DoctorType
        // throws.
        return ConfigurationService.AppKind switch
               {
                   AppKind.Valdator          => doctorType == DoctorType.EarDoctor ? "header_meinarzt.jpg" : doctorType == DoctorType.EyeDoctor           ? "header_meinaugenarzt.jpg" : throw new NotImplementedException(),
                   AppKind.MyJalbeza          => doctorType == DoctorType.EarDoctor ? "header_meinarzt.jpg" : doctorType == DoctorType.EyeDoctor           ? "header_meinaugenarzt.jpg" : throw new NotImplementedException(),
                   AppKind.Brameza             => doctorType == DoctorType.EarDoctor ? "header_meinarzt.jpg" : doctorType == DoctorType.EyeDoctor           ? "header_meinaugenarzt.jpg" : throw new NotImplementedException(),
                   AppKind.Talleto                 => doctorType == DoctorType.EarDoctor ? "header_meinarzt.jpg" : doctorType == DoctorType.EyeDoctor           ? "header_meinaugenarzt.jpg" : throw new NotImplementedException(),
                   AppKind.Cyveria               => doctorType == DoctorType.EarDoctor ? "header_meinarzt.jpg" : doctorType == DoctorType.EyeDoctor           ? "header_meinaugenarzt.jpg" : throw new NotImplementedException(),
                   AppKind.Evnotix              => doctorType == DoctorType.EarDoctor ? "header_meinarzt.jpg" : doctorType == DoctorType.EyeDoctor           ? "header_meinaugenarzt.jpg" : throw new NotImplementedException(),
                   AppKind.SYVENEX                  => doctorType == DoctorType.EarDoctor ? "header_meinarzt.jpg" : doctorType == DoctorType.EyeDoctor           ? "header_meinaugenarzt.jpg" : throw new NotImplementedException(),
                   AppKind.MeinHören            => doctorType == DoctorType.EarDoctor ? "header_meinarzt.jpg" : doctorType == DoctorType.EyeDoctor           ? "header_meinaugenarzt.jpg" : throw new NotImplementedException(),
                   AppKind.MeinSehen            => doctorType == DoctorType.EarDoctor ? "header_meinarzt.jpg" : doctorType == DoctorType.EyeDoctor           ? "header_meinaugenarzt.jpg" : throw new NotImplementedException(),
                   AppKind.Sydevel              => doctorType == DoctorType.EarDoctor ? "header_meinarzt.jpg" : doctorType == DoctorType.EyeDoctor           ? "header_meinaugenarzt.jpg" : throw new NotImplementedException(),
                   AppKind.Melvinor              => doctorType == DoctorType.EarDoctor ? "header_meinarzt.jpg" : doctorType == DoctorType.EyeDoctor           ? "header_meinaugenarzt.jpg" : throw new NotImplementedException(),
                   AppKind.Torvorio             => doctorType == DoctorType.EarDoctor ? "header_meinarzt.jpg" : doctorType == DoctorType.EyeDoctor           ? "header_meinaugenarzt.jpg" : throw new NotImplementedException(),
                   AppKind.Cydebex           => doctorType == DoctorType.EarDoctor ? "header_meinarzt.jpg" : doctorType == DoctorType.EyeDoctor           ? "header_meinaugenarzt.jpg" : throw new NotImplementedException(),
                   AppKind.EvreTro    => doctorType == DoctorType.EarDoctor ? "header_meinarzt.jpg" : doctorType == DoctorType.EyeDoctor           ? "header_meinaugenarzt.jpg" : throw new NotImplementedException(),
                   AppKind.Menge                => doctorType == DoctorType.EarDoctor ? "header_meinarzt.jpg" : doctorType == DoctorType.EyeDoctor           ? "header_meinaugenarzt.jpg" : throw new NotImplementedException(),
                   AppKind.Lanmerel              => doctorType == DoctorType.EarDoctor ? "header_meinarzt.jpg" : doctorType == DoctorType.EyeDoctor           ? "header_meinaugenarzt.jpg" : throw new NotImplementedException(),
                   AppKind.Belnetor               => doctorType == DoctorType.EarDoctor ? "header_meinarzt.jpg" : doctorType == DoctorType.EyeDoctor           ? "header_meinaugenarzt.jpg" : throw new NotImplementedException(),
                   AppKind.Dalvemex             => doctorType == DoctorType.EarDoctor ? "header_meinarzt.jpg" : doctorType == DoctorType.EyeDoctor           ? "header_meinaugenarzt.jpg" : throw new NotImplementedException(),
                   AppKind.Lanmeno          => doctorType == DoctorType.EarDoctor ? "header_meinarzt.jpg" : doctorType == DoctorType.EyeDoctor           ? "header_meinaugenarzt.jpg" : throw new NotImplementedException(),
                   AppKind.Privenex                => doctorType == DoctorType.EarDoctor ? "header_meinarzt.jpg" : doctorType == DoctorType.EyeDoctor           ? "header_meinaugenarzt.jpg" : throw new NotImplementedException(),
                   AppKind.Zenlalio               => doctorType == DoctorType.EarDoctor ? "header_meinarzt.jpg" : doctorType == DoctorType.EyeDoctor           ? "header_meinaugenarzt.jpg" : throw new NotImplementedException(),
                   AppKind.Langer               => doctorType == DoctorType.EarDoctor ? "header_meinarzt.jpg" : doctorType == DoctorType.EyeDoctor           ? "header_meinaugenarzt.jpg" : throw new NotImplementedException(),
                   AppKind.MeinHörenUndSehen    => doctorType == DoctorType.EarDoctor ? "header_meinarzt.jpg" : doctorType == DoctorType.EyeDoctor           ? "header_meinaugenarzt.jpg" : throw new NotImplementedException(),
                   _                                => throw new NotImplementedException()
               };
    }
    
    public string HomeViewHeaderImage
    {
        get
        {
            // The first seven variants have their own overview image. The remaining arms choose by
            // app kind. For example, with AppKind.MeinSehen, IsAppMeinHören is false and
            // IsAppMeinSehen is true, which gives "header_uebersicht_optik.jpg". Every other kind
            // in that group gets "header_uebersicht.jpg".
            return ConfigurationService.AppKind switch
            {
                AppKind.Valdator          => "header_uebersicht_valdator.jpg",
                AppKind.MyJalbeza          => "header_uebersicht_jalbeza.jpg",
                AppKind.Brameza             => "header_uebersicht_brameza.jpg",
                AppKind.Talleto                 => "header_uebersicht_talleto.jpg",
                AppKind.Cyveria               => "header_uebersicht_cyveria.jpg",
                AppKind.Evnotix              => "header_uebersicht_evnotix.jpg",
                AppKind.SYVENEX                  => "header_uebersicht_syvenex.jpg",
                AppKind.MeinHören            => IsAppMeinHören ? "header_uebersicht.jpg" : IsAppMeinSehen ? "header_uebersicht_optik.jpg" : throw new NotImplementedException(),
                AppKind.MeinSehen            => IsAppMeinHören ? "header_uebersicht.jpg" : IsAppMeinSehen ? "header_uebersicht_optik.jpg" : throw new NotImplementedException(),
                AppKind.Sydevel              => IsAppMeinHören ? "header_uebersicht.jpg" : IsAppMeinSehen ? "header_uebersicht_optik.jpg" : throw new NotImplementedException(),
                AppKind.Melvinor              => IsAppMeinHören ? "header_uebersicht.jpg" : IsAppMeinSehen ? "header_uebersicht_optik.jpg" : throw new NotImplementedException(),
                AppKind.Torvorio             => IsAppMeinHören ? "header_uebersicht.jpg" : IsAppMeinSehen ? "header_uebersicht_optik.jpg" : throw new NotImplementedException(),
                AppKind.Cydebex           => IsAppMeinHören ? "header_uebersicht.jpg" : IsAppMeinSehen ? "header_uebersicht_optik.jpg" : throw new NotImplementedException(),
                AppKind.EvreTro    => IsAppMeinHören ? "header_uebersicht.jpg" : IsAppMeinSehen ? "header_uebersicht_optik.jpg" : throw new NotImplementedException(),
                AppKind.Menge                => IsAppMeinHören ? "header_uebersicht.jpg" : IsAppMeinSehen ? "header_uebersicht_optik.jpg" : throw new NotImplementedException(),
                AppKind.Lanmerel              => IsAppMeinHören ? "header_uebersicht.jpg" : IsAppMeinSehen ? "header_uebersicht_optik.jpg" : throw new NotImplementedException(),
                AppKind.Belnetor               => IsAppMeinHören ? "header_uebersicht.jpg" : IsAppMeinSehen ? "header_uebersicht_optik.jpg" : throw new NotImplementedException(),
                AppKind.Dalvemex             => IsAppMeinHören ? "header_uebersicht.jpg" : IsAppMeinSehen ? "header_uebersicht_optik.jpg" : throw new NotImplementedException(),
                AppKind.Lanmeno          => IsAppMeinHören ? "header_uebersicht.jpg" : IsAppMeinSehen ? "header_uebersicht_optik.jpg" : throw new NotImplementedException(),
                AppKind.Privenex                => IsAppMeinHören ? "header_uebersicht.jpg" : IsAppMeinSehen ? "header_uebersicht_optik.jpg" : throw new NotImplementedException(),
                AppKind.Zenlalio               => IsAppMeinHören ? "header_uebersicht.jpg" : IsAppMeinSehen ? "header_uebersicht_optik.jpg" : throw new NotImplementedException(),
                AppKind.Langer               => IsAppMeinHören ? "header_uebersicht.jpg" : IsAppMeinSehen ? "header_uebersicht_optik.jpg" : throw new NotImplementedException(),
                AppKind.MeinHörenUndSehen    => IsAppMeinHören ? "header_uebersicht.jpg" : IsAppMeinSehen ? "header_uebersicht_optik.jpg" : throw new NotImplementedException(),
                _                                => throw new NotImplementedException()
            };
        }
    }
    
    public string HomeViewHeaderPostTitle
    {
            get
            {
                // Only Valdator, Sydevel and Cyveria have a post title. Every other listed variant
                // returns an empty string.
                return ConfigurationService.AppKind switch
                       {
                           AppKind.Valdator          => Resources.Labels.ValdatorOverviewPostTitle,
                           AppKind.Sydevel              => Resources.Labels.SydevelOverviewPostTitle,
                           AppKind.Cyveria               => Resources.Labels.CyveriaOverviewPostTitle,
                           AppKind.MeinHören            => "",
                           AppKind.MeinSehen            => "",
                           AppKind.Melvinor              => "",
                           AppKind.Torvorio             => "",
                           AppKind.Cydebex           => "",
                           AppKind.Evnotix              => "",
                           AppKind.EvreTro    => "",
                           AppKind.Talleto                 => "",
                           AppKind.Menge                => "",
                           AppKind.Lanmerel              => "",
                           AppKind.Belnetor               => "",
                           AppKind.Dalvemex             => "",
                           AppKind.Lanmeno          => "",
                           AppKind.Privenex                => "",
                           AppKind.Zenlalio               => "",
                           AppKind.Langer               => "",
                           AppKind.MeinHörenUndSehen    => "",
                           AppKind.SYVENEX                  => "",
                           AppKind.MyJalbeza          => "",
                           AppKind.Brameza             => "",
                           _                                => throw new NotImplementedException()
                       };
            }
        }
    
    public string HomeViewHeaderTitle
    {
        get
        {
            // For Sydevel the title is BranchName, so reading it can block while the branch name
            // is fetched.
            return ConfigurationService.AppKind switch
                   {
                       AppKind.Valdator          => Resources.Labels.ValdatorOverviewHeaderTitle,
                       AppKind.Cyveria               => Resources.Labels.CyveriaOverviewHeaderTitle,
                       AppKind.Sydevel              => BranchName,
                       AppKind.MeinHören            => Resources.Labels.Overview,
                       AppKind.MeinSehen            => Resources.Labels.Overview,
                       AppKind.Melvinor              => Resources.Labels.Overview,
                       AppKind.Torvorio             => Resources.Labels.Overview,
                       AppKind.Cydebex           => Resources.Labels.Overview,
                       AppKind.Evnotix              => Resources.Labels.Overview,
                       AppKind.EvreTro    => Resources.Labels.Overview,
                       AppKind.Talleto                 => Resources.Labels.Overview,
                       AppKind.Menge                => Resources.Labels.Overview,
                       AppKind.Lanmerel              => Resources.Labels.Overview,
                       AppKind.Belnetor               => Resources.Labels.Overview,
                       AppKind.Dalvemex             => Resources.Labels.Overview,
                       AppKind.Lanmeno          => Resources.Labels.Overview,
                       AppKind.Privenex                => Resources.Labels.Overview,
                       AppKind.Zenlalio               => Resources.Labels.Overview,
                       AppKind.Langer               => Resources.Labels.Overview,
                       AppKind.MeinHörenUndSehen    => Resources.Labels.Overview,
                       AppKind.SYVENEX                  => Resources.Labels.Overview,
                       AppKind.MyJalbeza          => Resources.Labels.Overview,
                       AppKind.Brameza             => Resources.Labels.Overview,
                       _                                => throw new NotImplementedException()
                   };
        }
    }

    /// <summary>
    /// Dalvemex has its own registration image even though it shares the common contact and
    /// overview images. The per-variant image sets therefore differ from property to property.
    /// </summary>
    public string RegisterViewHeaderImage
    {
        get
        {
            // The file names do not follow one pattern: Brameza and Talleto use
            // "header_registration_", the others use "header_register_". They must match the image
            // resources exactly.
            return ConfigurationService.AppKind switch
            {
                AppKind.Valdator          => "header_register_valdator.jpg",
                AppKind.MyJalbeza          => "header_register_jalbeza.jpg",
                AppKind.Brameza             => "header_registration_brameza.jpg",
                AppKind.Talleto                 => "header_registration_talleto.jpg",
                AppKind.Cyveria               => "header_register_cyveria.jpg",
                AppKind.Dalvemex             => "header_register_dalvemex.jpg",
                AppKind.Evnotix              => "header_register_evnotix.jpg",
                AppKind.SYVENEX                  => "header_register_syvenex.jpg",
                AppKind.MeinHören            => "header_register.jpg",
                AppKind.MeinSehen            => "header_register.jpg",
                AppKind.Sydevel              => "header_register.jpg",
                AppKind.Melvinor              => "header_register.jpg",
                AppKind.Torvorio             => "header_register.jpg",
                AppKind.Cydebex           => "header_register.jpg",
                AppKind.EvreTro    => "header_register.jpg",
                AppKind.Menge                => "header_register.jpg",
                AppKind.Lanmerel              => "header_register.jpg",
                AppKind.Belnetor               => "header_register.jpg",
                AppKind.Lanmeno          => "header_register.jpg",
                AppKind.Privenex                => "header_register.jpg",
                AppKind.Zenlalio               => "header_register.jpg",
                AppKind.Langer               => "header_register.jpg",
                AppKind.MeinHörenUndSehen    => "header_register.jpg",
                _                                => throw new NotImplementedException()
            };
        }
    }
    
    public static string GetDefaultHeaderColor()
    {
        // This static switch gives the variant's header colour in the same nine-character "#" plus
        // eight hex digit form as DEFAULT_HEADER_COLOR, which TrySetHeaderColor passes to
        // Color.FromRgba. Variants mapped to DEFAULT_HEADER_COLOR return the marker itself, which
        // is then used as a literal colour without further lookup.
        return ConfigurationService.AppKind switch
               {
                   AppKind.Sydevel              => DEFAULT_HEADER_COLOR,
                   AppKind.MeinHören            => DEFAULT_HEADER_COLOR,
                   AppKind.MeinHörenUndSehen    => DEFAULT_HEADER_COLOR,
                   AppKind.Cyveria               => "#003780bf",
                   AppKind.Melvinor              => "#c42147a1",
                   AppKind.EvreTro    => "#1269b0b3",
                   AppKind.Cydebex           => "#cf5f59b0",
                   AppKind.Evnotix              => "#0080c9b5",
                   AppKind.Valdator          => "#c2000a9e",
                   AppKind.Talleto                 => "#3b3b39b3",
                   AppKind.Torvorio             => "#e30715bd",
                   AppKind.Dalvemex             => "#97ad24b8",
                   AppKind.Belnetor               => "#94197f9c",
                   AppKind.Lanmeno          => "#7abfb5ba",
                   AppKind.Menge                => "#7f8a20b3",
                   AppKind.MeinSehen            => DEFAULT_HEADER_COLOR,
                   AppKind.Lanmerel              => "#2e180d9c",
                   AppKind.Zenlalio               => "#bf1319a6",
                   AppKind.Privenex                => DEFAULT_HEADER_COLOR,
                   AppKind.Langer               => "#00805ec4",
                   AppKind.SYVENEX                  => "#0099d1c2",
                   AppKind.MyJalbeza          => "#bf0606b5",
                   AppKind.Brameza             => "#00000087",
                   _                                => throw new NotImplementedException()
               };
    }
    
    public static string GetDefaultButtonColor()
    {
        // The button defaults are six-digit hex strings in mixed case, which makes no difference
        // to Color.FromArgb. Case matters only in the marker comparison in TrySetButtonIconColor.
        // Privenex keeps the default header colour but has a button colour of its own.
        return ConfigurationService.AppKind switch
               {
                   AppKind.Sydevel              => DEFAULT_BUTTON_COLOR,
                   AppKind.MeinHören            => DEFAULT_BUTTON_COLOR,
                   AppKind.MeinHörenUndSehen    => DEFAULT_BUTTON_COLOR,
                   AppKind.Cyveria               => "#00367f",
                   AppKind.Melvinor              => "#C42249",
                   AppKind.EvreTro    => "#1269B0",
                   AppKind.Cydebex           => "#CE5E58",
                   AppKind.Evnotix              => "#0080c9",
                   AppKind.Valdator          => "#c2000b",
                   AppKind.Talleto                 => "#ccbba1",
                   AppKind.Torvorio             => "#80df79",
                   AppKind.Dalvemex             => "#96AD24",
                   AppKind.Belnetor               => "#951981",
                   AppKind.Lanmeno          => "#7abfb5",
                   AppKind.Menge                => "#808A20",
                   AppKind.MeinSehen            => DEFAULT_BUTTON_COLOR,
                   AppKind.Lanmerel              => "#2d170d",
                   AppKind.Zenlalio               => "#BF141B",
                   AppKind.Privenex                => "#3a43ab",
                   AppKind.Langer               => "#007F5D",
                   AppKind.SYVENEX                  => "#009AD0",
                   AppKind.MyJalbeza          => "#be0607",
                   AppKind.Brameza             => "#FF9F00",
                   _                                => throw new NotImplementedException()
               };
    }
    
    public bool IsFeatureFernbedienungAvailable
    {
        get => _isFeatureFernbedienungAvailable;
        // Only Fernbedienung and Serviceheft have public setters. All other feature flags below
        // are private, so outside this class only these two can be switched directly.
        set => SetProperty(ref _isFeatureFernbedienungAvailable, value);
    }
    public bool IsFeatureServiceheftAvailable
    {
        get => _isFeatureServiceheftAvailable;
        set => SetProperty(ref _isFeatureServiceheftAvailable, value);
    }
    public bool IsFeatureHNOArztAvailable
    {
        get => _isFeatureHNOArztAvailable;
        private set => SetProperty(ref _isFeatureHNOArztAvailable, value);
    }
    public bool IsFeatureAugenarztAvailable
    {
        get => _isFeatureAugenarztAvailable;
        private set => SetProperty(ref _isFeatureAugenarztAvailable, value);
    }
    public bool IsFeatureKontaktlinsenAvailable
    {
        get => _isFeatureKontaktlinsenAvailable;
        private set => SetProperty(ref _isFeatureKontaktlinsenAvailable, value);
    }
    public bool IsFeatureHoervermoegenAvailable
    {
        get => _isFeatureHoervermoegenAvailable;
        private set => SetProperty(ref _isFeatureHoervermoegenAvailable, value);
    }
    public bool IsFeatureAuftraegeAvailable
    {
        get => _isFeatureAuftraegeAvailable;
        private set => SetProperty(ref _isFeatureAuftraegeAvailable, value);
    }
    public bool IsFeatureHoersystemeAvailable
    {
        get => _isFeatureHoersystemeAvailable;
        private set => SetProperty(ref _isFeatureHoersystemeAvailable, value);
    }

    public bool IsFeatureBrillenAvailable
    {
        get => _isFeatureBrillenAvailable;
        private set => SetProperty(ref _isFeatureBrillenAvailable, value);
    }

    public bool IsFeatureDocumentsAvailable
    {
        get => _isFeatureDocumentsAvailable;
        private set => SetProperty(ref _isFeatureDocumentsAvailable, value);
    }

    /// <summary>
    /// Lädt die Servernamenspezifisches Branding vom Syncserver und ruft interne  
    /// Methoden um anschließend das Branding in der gesamten Anwendung Anzuwenden.
    /// </summary>
    public async Task SetBrandingAsync()
    {
        try
        {
            // The factory is called on every branding refresh, so a new service is requested each
            // time rather than one held by this class.
            var enterpiseService = _enterpriseServiceFactory();
            var enterprise       = await enterpiseService.GetEnterpriseAsync();
            
            // A null enterprise returns before anything is written. Both the stored copy and the
            // currently applied branding stay as they were.
            if (enterprise is null)
            {
                return;
            }

            // The serialized enterprise is stored before it is applied. If storing throws,
            // SetBranding is skipped. If applying throws later, the stored copy is already
            // written.
            await _secureStorage.SetAsync(_enterpriseKey, _serializationService.SerializeChanges(enterprise));

            SetBranding(enterprise);
        }
        catch (Exception e)
        {
            // Every failure, whether from fetching, storing or applying, is logged and swallowed
            // here, so callers cannot tell a failed refresh from a successful one.
            _logger?.LogError(e, "Fehler bei SetBranding.");
        }
    }



    /// <summary>
    /// Sets the Branding from local Secure Storage.
    /// </summary>
    public async Task SetBrandingFromSecureStorageAsync()
    {
        try
        {
            // The value is read through the static SecureStorageService under _enterpriseKey, not
            // through the injected _secureStorage used for writing.
            var enterpriseJson = await SecureStorageService.GetStringAsync(_enterpriseKey);
            
            // A missing or whitespace entry, for example on a first start before any successful
            // SetBrandingAsync, leaves the current branding untouched.
            if (string.IsNullOrWhiteSpace(enterpriseJson))
            {
                return;
            }

            // If deserialization returns null, the method returns without changes. If it throws,
            // the exception goes to the catch below and is only logged.
            var enterprise = _serializationService.DeserializeChanges<Enterprise>(enterpriseJson);
            
            if (enterprise is null)
            {
                return;
            }

            SetBranding(enterprise);
        }
        catch (Exception e)
        {
            _logger?.LogError(e, "Fehler bei SetBranding.");
        }
    }



    /// <summary>
    /// Applies the Enterprise Branding
    /// </summary>
    /// <param name="enterprise">Enterprise branding containing headercolor, buttoncolor and logo</param>
    private void SetBranding(Enterprise enterprise)
    {
        // The four steps run in this fixed order. An exception in one step skips the later ones,
        // because the callers catch it. For example, a colour string that fails to parse leaves
        // the features as they were.
        TrySetLogo(enterprise);
        // A null or whitespace colour code from the server keeps the current header colour,
        // because TrySetHeaderColor returns early for such values.
        TrySetHeaderColor(enterprise.HeaderTitleBackgroundColorCode);
        TrySetButtonIconColor(enterprise.ButtonAndIconColorCode);
        TrySetFeatures(enterprise.AvailableFeatures);
    }

    private void TrySetFeatures(List<AvailableFeature>? availableFeatures)
    {
        // A null or empty list does not mean "no features". It falls back to SetDefautFeatures,
        // which depends on the app version.
        if (availableFeatures is null || availableFeatures.Count == 0)
        {
            SetDefautFeatures();

            return;
        }

        // Each flag is set from list membership, so every feature missing from the list is
        // switched off and duplicates have no effect. For example, [Brillen, Augenarzt] turns on
        // only those two flags and sets the other eight to false.
        IsFeatureServiceheftAvailable     = availableFeatures.Contains(AvailableFeature.Serviceheft);
        IsFeatureFernbedienungAvailable   = availableFeatures.Contains(AvailableFeature.Fernbedienung);
        IsFeatureKontaktlinsenAvailable   = availableFeatures.Contains(AvailableFeature.Kontaktlinsen);
        IsFeatureHoervermoegenAvailable   = availableFeatures.Contains(AvailableFeature.Hoervermoegen);
        IsFeatureAuftraegeAvailable       = availableFeatures.Contains(AvailableFeature.Auftraege);
        IsFeatureAugenarztAvailable       = availableFeatures.Contains(AvailableFeature.Augenarzt);
        IsFeatureBrillenAvailable         = availableFeatures.Contains(AvailableFeature.Brillen);
        IsFeatureHNOArztAvailable         = availableFeatures.Contains(AvailableFeature.HNOArzt);
        IsFeatureHoersystemeAvailable     = availableFeatures.Contains(AvailableFeature.Hoersysteme);
        IsFeatureDocumentsAvailable       = availableFeatures.Contains(AvailableFeature.Dokumente);
    }

    private void ActivateAllFeaturesWhenDebuggerIsAttached()
    {
        if (!Debugger.IsAttached)
        {
            return;
        }

        IsFeatureServiceheftAvailable     = true;
        IsFeatureFernbedienungAvailable   = true;
        IsFeatureKontaktlinsenAvailable   = true;
        IsFeatureHoervermoegenAvailable   = true;
        IsFeatureAuftraegeAvailable       = true;
        IsFeatureAugenarztAvailable       = true;
        IsFeatureBrillenAvailable         = true;
        IsFeatureHNOArztAvailable         = true;        
        IsFeatureHoersystemeAvailable     = true;
        IsFeatureDocumentsAvailable       = true;
    }
    
    private void SetDefautFeatures()
    {
        // In V1 the defaults come from the app kind. For MeinSehen, Kontaktlinsen, Augenarzt and
        // Brillen are on. For every other kind, Hoervermoegen, HNOArzt and Hoersysteme are on.
        // Serviceheft, Fernbedienung, Auftraege and Dokumente stay off either way.
        if (ServiceCollectionExtensions.AppVersion == AppVersion.V1)
        {
            IsFeatureServiceheftAvailable     = false;
            IsFeatureFernbedienungAvailable   = false;
            IsFeatureKontaktlinsenAvailable   = IsAppMeinSehen;
            IsFeatureHoervermoegenAvailable   = IsAppMeinHören;
            IsFeatureAuftraegeAvailable       = false;
            IsFeatureAugenarztAvailable       = IsAppMeinSehen;
            IsFeatureBrillenAvailable         = IsAppMeinSehen;
            IsFeatureHNOArztAvailable         = IsAppMeinHören;
            IsFeatureHoersystemeAvailable     = IsAppMeinHören;
            IsFeatureDocumentsAvailable       = false;

            return;
        }

        // Outside V1, an empty or missing feature list turns every feature off.
        IsFeatureServiceheftAvailable     = false;
        IsFeatureFernbedienungAvailable   = false;
        IsFeatureKontaktlinsenAvailable   = false;
        IsFeatureHoervermoegenAvailable   = false;
        IsFeatureAuftraegeAvailable       = false;
        IsFeatureAugenarztAvailable       = false;
        IsFeatureBrillenAvailable         = false;
        IsFeatureHNOArztAvailable         = false;
        IsFeatureHoersystemeAvailable     = false;
        IsFeatureDocumentsAvailable       = false;
    }

    /// <summary>
    /// Setzt die HeaderColor
    /// Falls colorHex leer ist, bleibt die bisherige Farbe erhalten
    /// Beim Default-Wert wird die Farbe der jeweiligen App-Variante verwendet
    /// </summary>
    /// <param name="colorHex"></param>
    protected virtual void TrySetHeaderColor(string colorHex)
    {
        // Null, empty or whitespace input leaves HeaderColor unchanged, so a server without a
        // header colour does not reset the current one.
        if (string.IsNullOrWhiteSpace(colorHex))
        {
            return;
        }
        
        // The server sends DEFAULT_HEADER_COLOR as a marker meaning "no colour of its own". That
        // marker is swapped for the colour of the running app variant. The comparison is ordinal
        // and case-sensitive, so "#007FC5A6" maps to GetDefaultHeaderColor() (for Melvinor,
        // "#c42147a1"), while "#007fc5a6" is used literally as the colour.
        var phc = colorHex.Equals(DEFAULT_HEADER_COLOR) ? GetDefaultHeaderColor() : colorHex;

        // The header colour keeps its alpha pair, because Color.FromRgba reads the last two hex
        // digits as alpha. No alpha stripping is applied here.
        HeaderColor = Color.FromRgba(phc);
    }

    /// <summary>
    /// Setzt die ButtonColor ohne Alphakanal
    /// Falls colorHex leer ist, bleibt die bisherige Farbe erhalten
    /// Beim Default-Wert wird die Farbe der jeweiligen App-Variante verwendet
    /// </summary>
    /// <param name="colorHex"></param>
    protected virtual void TrySetButtonIconColor(string colorHex)
    {
        // Null, empty or whitespace input returns early. In that case neither ButtonIconColor nor
        // the application and Shell resources are touched.
        if (string.IsNullOrWhiteSpace(colorHex))
        {
            return;
        }
        
        // As with the header colour, the comparison is ordinal and case-sensitive. Only the exact
        // string "#007FC5" is swapped for the variant's default.
        var pbc = colorHex.Equals(DEFAULT_BUTTON_COLOR) ? GetDefaultButtonColor() : colorHex;
        
        // Any alpha pair is cut off before parsing, so the button colour is always built from at
        // most "#RRGGBB". For example, a server value "#0080c9b5" becomes "#0080c9" and then an
        // opaque colour.
        ButtonIconColor = Color.FromArgb(RemoveAlphaChannel(pbc));

        // The wrapper receives the value just stored in ButtonIconColor, so ButtonIconColor must
        // be set first. The same colour goes into the "Primary" application resource and three
        // Shell properties on every call, including the call from the constructor.
        _resourcesWrapper.SetApplicationProperty("Primary",                ButtonIconColor);
        _resourcesWrapper.SetShellProperty("Shell.BackgroundColor",        ButtonIconColor);
        _resourcesWrapper.SetShellProperty("Shell.TabBarForegroundColor",  ButtonIconColor);
        _resourcesWrapper.SetShellProperty("Shell.TabBarTitleColor",       ButtonIconColor);
    }

    /// <summary>
    /// Übernimmt das Firmenlogo und verändert die Logovariablen in dieser Klasse
    /// Über den ImageType wird bestimmt, ob es ein SVG- oder PNG-Bild ist.
    /// </summary>
    /// <param name="enterprise"></param>
    private void TrySetLogo(Enterprise enterprise)
    {
        //Behavior bei fehlendHem Logo
        IsFlyoutMenuLogoSvgVisible = false;
        // Both flags are first set to false, giving a height of 40, and then at most one is set
        // back to true, giving 130. For example, a PNG logo runs SVG false (40), PNG false (40),
        // then PNG true (130). With a PNG logo, reversing the last step's order against the resets
        // would leave the height at 40.
        IsFlyoutMenuLogoPngVisible = false;

        // Without image bytes, both logos stay hidden and the header height stays at 40, whatever
        // ImageType says.
        if (enterprise.Image is null)
        {
            return;
        }

        // Only Svg and Png have an arm. Any other ImageType leaves both logos hidden, although the
        // image bytes are present.
        switch (enterprise.ImageType)
        {
            case ImageType.Svg:
                IsFlyoutMenuLogoSvgVisible = true;
                FlyoutMenuLogoSvg          = enterprise.Image;
                break;

            case ImageType.Png:
                IsFlyoutMenuLogoPngVisible = true;
                FlyoutMenuLogoPng          = enterprise.Image;
                break;
        }
    }
    
    public static string? RemoveAlphaChannel(string? colorHex)
    {
        // Null is returned as is. A string of seven characters or fewer, such as "#007FC5" or
        // "#abc", is also returned unchanged, because it has no alpha pair to remove.
        if (colorHex == null || colorHex.Length <= 7)
        {
            return colorHex;
        }
        
        // The first seven characters are kept, which is '#' plus six hex digits. For example,
        // "#c42147a1" becomes "#c42147". The cut is by position only and does not check what the
        // characters are.
        return colorHex[..7];
    }
}
