/*
 * Carries global search text for navigation; Search stays settable after construction.
 */
namespace TelroVo.Legal.Mobile.Models.NavigationParameters
{
    public class GlobalSearchNavigationParameters
    {
        public string Search { get; set; }

        public GlobalSearchNavigationParameters(string search)
        {
            Search = search;
        }
    }
}
