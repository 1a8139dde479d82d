/*
 * Holds the app's active culture, which is limited to German, English and Dutch. It applies that
 * culture to the generated Labels resources, to the default cultures for new threads and to the
 * current thread. It persists the choice as a culture name in a text file in the documents folder.
 * A change made through CurrentCulture only takes effect while IsLanguageChoiceAvailable is true,
 * and each accepted set writes the file again.
 */
using System.Globalization;
using ElvoRo.Interfaces;
using ElvoRo.Resources;

namespace ElvoRo.Services.Core
{
    public class LocalisationService : ILocalisationService
    {
        /// <summary>
        /// Plain text file that holds only a culture name such as "en"; SaveCurrentCulture writes
        /// it and the constructor reads it once.
        /// </summary>
        private static readonly string _meinHörenLanguagePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "MeinHörenLanguage.txt");

        private CultureInfo _currentCulture;

        public bool IsLanguageChoiceAvailable { get; set; }
        
        /// <summary>
        /// Culture is applied as "de" first. A saved culture is then restored directly; the
        /// installed culture goes through the CurrentCulture setter, which does nothing while
        /// IsLanguageChoiceAvailable is false, so without a saved one the culture stays "de".
        /// </summary>
        public LocalisationService()
        {
            AvailableCultures = new()
            {
                new CultureInfo("de"),
                new CultureInfo("en"),
                new CultureInfo("nl"),
            };

            ChangeCurrentCultureInfo(new CultureInfo("de"));

            TryLoadCulture();
        }

        public List<CultureInfo> AvailableCultures { get; }
        
        public CultureInfo CurrentCulture
        {
            get => _currentCulture;
            // While language choice is unavailable, every set is ignored. Otherwise the culture is
            // applied and then saved; if ChangeCurrentCultureInfo rejects it, the file is written
            // with the culture that is still active.
            set
            {
                if (!IsLanguageChoiceAvailable)
                {
                    return;
                }
                
                ChangeCurrentCultureInfo(value);

                SaveCurrentCulture();
            }
        }

        public object LocalizationResourceManager { get; private set; }

        private void ChangeCurrentCultureInfo(CultureInfo cultureInfo)
        {
            // Matching uses only the two-letter language, so "en-GB" is accepted and kept with its
            // region, while "fr" is ignored and the previous culture stays.
            if (!AvailableCultures.Any(x => x.TwoLetterISOLanguageName == cultureInfo.TwoLetterISOLanguageName))
            {
                return;
            }

            _currentCulture = cultureInfo;

            Labels.Culture = cultureInfo;
            
            // The defaults apply to threads created later; the two lines below also switch the
            // thread that is already running this code.
            CultureInfo.DefaultThreadCurrentCulture = cultureInfo;
            CultureInfo.DefaultThreadCurrentUICulture = cultureInfo;

            Thread.CurrentThread.CurrentCulture = cultureInfo;
            Thread.CurrentThread.CurrentUICulture = cultureInfo;
        }

        private void TryLoadCulture()
        {
            if (File.Exists(_meinHörenLanguagePath))
            {
                // The file text is used as a culture name. An unrecognised name makes CultureInfo
                // throw, and nothing here catches it, so construction fails.
                ChangeCurrentCultureInfo(new CultureInfo(File.ReadAllText(_meinHörenLanguagePath)));
            }
            else
            {
                CurrentCulture = CultureInfo.InstalledUICulture;
            }
        }

        private void SaveCurrentCulture()
        {
            File.WriteAllText(_meinHörenLanguagePath, CurrentCulture.Name);
        }
    }
}
