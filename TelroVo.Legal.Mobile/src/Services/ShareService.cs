using Xamarin.Essentials;

namespace TelroVo.Legal.Mobile.Services
{
    public class ShareService
    {

        /// <summary>
        /// Preference key under which the path is stored; changing it loses any path saved before.
        /// </summary>
        private const string KEY_SHARE_FILE_NAME = "KeyShareFileName";

        /// <summary>
        /// Restituisce il percorso del file da condividere
        /// </summary>
        /// <returns></returns>
        public string GetShareTargetFilePath()
        {
            // Returns null when no path has been stored.
            return Preferences.Get(KEY_SHARE_FILE_NAME, null);
        }

        /// <summary>
        /// Imposta il percorso del file da condividere
        /// </summary>
        public void SetShareTargetFilePath(string shareFileName)
        {
            Preferences.Set(KEY_SHARE_FILE_NAME, shareFileName);
        }

        /// <summary>
        /// Rimuove il percorso del file da condividere
        /// </summary>
        public void ClearShareTargetFilePath()
        {
            // Writing null instead of an empty string keeps HasShareTargetFilePath false
            // afterwards.
            Preferences.Set(KEY_SHARE_FILE_NAME, null);
        }

        /// <summary>
        /// Controlla se esiste un  percorso con file da condividere
        /// </summary>
        public bool HasShareTargetFilePath => !string.IsNullOrEmpty(GetShareTargetFilePath());

        /// <summary>
        /// Invio con il share service il file 
        /// </summary>
        /// <param name="title">titolo del file</param>
        /// <param name="filePath">percorso del file</param>
        /// <returns></returns>
        public async Task ShareAsync(string title, string filePath)
        {
            // The file at filePath is not checked here; its existence is left to the platform
            // share sheet.
            await Share.RequestAsync(new ShareFileRequest
            {
                Title = title,
                File = new ShareFile(filePath)
            });
        }
    }
}
