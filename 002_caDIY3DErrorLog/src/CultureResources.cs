/*
 * Holds the cultures the viewer supports and switches the language of the generated resource
 * strings at run time. GetsupporttingCultureInfo matches the OS UI culture against a fixed list of
 * Japanese, English and German cultures. ChangeCulture sets the resource culture and then
 * refreshes the application's data provider so that bound texts are read again.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace caDIY3D_ErrorLog
{
    public class CultureResources
    {
        private static readonly List<CultureInfo> cultures;
        private static ObjectDataProvider _myprovider = null;

        public static CultureInfo JapanCulture;
        public static CultureInfo EnglishCulture;

        static CultureResources()
        {
            cultures = new List<CultureInfo>();
            JapanCulture = CultureInfo.GetCultureInfo("ja-JP");
            EnglishCulture = CultureInfo.GetCultureInfo("en-US");

            cultures.Add(CultureInfo.GetCultureInfo("ja-JP"));
            cultures.Add(CultureInfo.GetCultureInfo("en-US"));
            cultures.Add(CultureInfo.GetCultureInfo("de-DE"));
        }

        public static IList<CultureInfo> Cultures
        {
            get { return cultures; }
        }

        public Properties.Resources GetResourceInstance()
        {
            return new Properties.Resources();
        }

        public static ObjectDataProvider ResourceProvider
        {
            get
            {
                // Cached after the first successful lookup; while no application exists the
                // property returns null and tries again on the next call.
                if (_myprovider == null && Application.Current != null)
                {
                    _myprovider = (ObjectDataProvider)Application.Current.FindResource("ResourcesInstance");
                }
                return _myprovider;
            }
        }

        public static void ChangeCulture(CultureInfo culture)
        {
            caDIY3D_ErrorLog.Properties.Resources.Culture = culture;
            // Refresh makes the provider query its object again, so bindings to it pick up the
            // strings in the new culture.
            ResourceProvider.Refresh();
        }

        public static CultureInfo GetsupporttingCultureInfo()
        {
            // Japanese is the fallback: an OS UI culture of fr-FR matches nothing and yields
            // ja-JP, while de-DE returns the listed German entry.
            CultureInfo ci = CultureResources.JapanCulture;
            CultureInfo os = new CultureInfo(CultureInfo.InstalledUICulture.Name);
            foreach (CultureInfo tmp in CultureResources.Cultures)
            {
                if (os.Equals(tmp))
                {
                    return tmp;
                }
            }
            return ci;
        }
    }
}
