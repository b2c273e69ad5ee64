/*
 * Chooses and switches the UI culture for the WPF resource strings. getCultureInfo reads a culture
 * name from Language.txt in the software root folder or from the settings file, preferring
 * whichever was written later. It then maps that name onto one of the three cultures in Cultures
 * and falls back to en-US. ChangeCulture sets the culture on the Resources class and refreshes the
 * ObjectDataProvider stored under the "ResourcesInstance" application resource, so bindings that
 * read through it pick up strings in the new language.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Data;
using System.Globalization;
using System.IO;
using caDiy3D.Properties;

namespace caDiy3D
{
    public class CultureResources
    {
        /// <summary>
        /// Lists the supported cultures. getCultureInfo returns only instances from this list, and
        /// the static constructor fills it before any member is used.
        /// </summary>
        static List<CultureInfo> cultures = new List<CultureInfo>();
        static CultureResources()
        {
            cultures.Add(CultureInfo.GetCultureInfo("ja-JP"));
            cultures.Add(CultureInfo.GetCultureInfo("en-US"));
            cultures.Add(CultureInfo.GetCultureInfo("de-DE"));
        }

        public static CultureInfo JapanCulture = CultureInfo.GetCultureInfo("ja-JP");
        public static CultureInfo EnglishCulture = CultureInfo.GetCultureInfo("en-US");

        public static IList<CultureInfo> Cultures
        {
            get { return cultures; }
        }

        public Resources GetResourceInstance()
        {
            return new Resources();
        }

        static ObjectDataProvider provider;

        /// <summary>
        /// Looked up lazily and cached once found. It stays null while no Application is running,
        /// and FindResource throws if the "ResourcesInstance" key is missing.
        /// </summary>
        public static ObjectDataProvider ResourceProvider
        {
            get
            {
                if (provider == null && Application.Current != null)
                {
                    provider =
                        (ObjectDataProvider)Application.Current.FindResource("ResourcesInstance");
                }
                return provider;
            }
        }

        public static void ChangeCulture(CultureInfo culture)
        {
            Resources.Culture = culture;
            // Refresh makes the provider query its source again, so bound resource strings are
            // read again under the new culture.
            ResourceProvider.Refresh();
        }

        /// <summary>
        /// Returns the first non-empty line of the file, read as UTF-8, or an empty string if there
        /// is none. A line holding only whitespace counts as non-empty.
        /// </summary>
        private static String CultureName(String strFile)
        {
            String strLangInfoById = "";

            using (StreamReader sReader = new StreamReader(strFile, System.Text.Encoding.GetEncoding("UTF-8")))
            {
                while (sReader.Peek() > -1)
                {
                    string line = sReader.ReadLine();
                    if (!string.IsNullOrEmpty(line))
                    {
                        strLangInfoById = line;
                        break;
                    }
                }
            }
            return strLangInfoById;
        }

        private static String getSettingFileLanguageInfo()
        {
            _2xSettings settings = new _2xSettings();
            settings.LoadFromXmlFile();
            settings = _2xSettings.Instance;

            if (!String.IsNullOrEmpty(settings.Culture))
            {
                return settings.Culture;
            }

            return "";
        }

        public static CultureInfo getCultureInfo()
        {
            CultureInfo retValue = null;

            string strPath = Path.Combine(_2xUtility.getSoftRootFolder(), "Language.txt");

            string strSettingFile = _2xUtility.GetSettingPath();
            string strLangInfoById = "";

            if (File.Exists(strSettingFile))
            {
                FileInfo settingFileInfo = new FileInfo(strSettingFile);

                if (File.Exists(strPath))
                {
                    FileInfo fileInfoLang = new FileInfo(strPath);
                    DateTime lastLangWrtie = fileInfoLang.LastWriteTime;
                    DateTime lastSettingsWrtie = settingFileInfo.LastWriteTime;

                    // Equal timestamps favour Language.txt. For example, if Language.txt was saved
                    // after the settings file, its first line decides the culture.
                    if (lastLangWrtie >= lastSettingsWrtie)
                    {
                        strLangInfoById = CultureName(strPath);
                    }
                    else
                    {
                        strLangInfoById = getSettingFileLanguageInfo();
                    }
                }
                else
                {
                    strLangInfoById = getSettingFileLanguageInfo();
                }
            }
            else
            {
                if (File.Exists(strPath))
                {
                    strLangInfoById = CultureName(strPath);
                }
            }

            if (!String.IsNullOrEmpty(strLangInfoById))
            {
                // An unknown or malformed name throws here and falls back to the user's UI
                // culture, which must still match an entry in Cultures.
                try
                {
                    retValue = new CultureInfo(strLangInfoById);
                }
                catch (Exception)
                {
                    retValue = CultureInfo.CurrentUICulture;
                }
            }
            else
            {
                retValue = CultureInfo.CurrentUICulture;
            }

            // Anything outside Cultures, such as "fr-FR", ends up as en-US.
            if (retValue != null)
            {
                foreach (CultureInfo info in Cultures)
                {
                    if (retValue.Equals(info))
                    {
                        return info;
                    }
                }
            }
            return CultureInfo.GetCultureInfo("en-US");
        }
    }
}
