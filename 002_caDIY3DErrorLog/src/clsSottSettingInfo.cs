/*
 * Bundles the culture and theme settings that MainWindow applies: the culture, whether the palette
 * is dark, and the names of the primary and accent colours.
 */
using System.Globalization;

namespace caDIY3D_ErrorLog
{
    public class clsSottSettingInfo
    {
        public CultureInfo CultureToSet { get; private set; }
        public bool IsDark { get; private set; }
        public string ThemeMainColor { get; private set; }
        public string ThemeSubColor { get; private set; }

        public clsSottSettingInfo()
        {
            CultureToSet = CultureResources.GetsupporttingCultureInfo();
            IsDark = false;
            ThemeMainColor = "bluegrey";
            ThemeSubColor = "amber";
        }

        public clsSottSettingInfo(string strCul, bool isdark, string strmain, string strsub)
        {
            CultureToSet = null;
            try
            {
                // Any name that GetCultureInfo accepts is kept, even one outside the three listed
                // cultures; if the call throws, for example on a null name, the OS-matched culture
                // with its Japanese fallback is used instead.
                CultureToSet = CultureInfo.GetCultureInfo(strCul);
            }
            catch
            {
                CultureToSet = CultureResources.GetsupporttingCultureInfo();
            }
            IsDark = isdark;
            ThemeMainColor = strmain;
            ThemeSubColor = strsub;
        }
    }
}
