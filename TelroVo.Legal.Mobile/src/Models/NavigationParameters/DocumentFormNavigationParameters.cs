/*
 * Holds a picked Xamarin.Essentials file result together with an optional case and a flag. The
 * constructor sets all three, and the private setters keep them fixed from outside the class.
 */
using Xamarin.Essentials;

namespace TelroVo.Legal.Mobile.Models.NavigationParameters
{
    public class DocumentFormNavigationParameters
    {
        #region Properties

        public Case Case { get; private set; }

        public FileResult FileResult { get; private set; }

        public bool FromLogin { get; private set; }

        #endregion Properties

        #region Constructors

        public DocumentFormNavigationParameters(FileResult fileResult, Case @case = null, bool fromLogin = false)
        {
            FileResult = fileResult;
            Case = @case;
            FromLogin = fromLogin;
        }


        #endregion Constructors
    }
}
