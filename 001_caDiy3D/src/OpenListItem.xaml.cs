/*
 * A list-entry control that holds one remote model's identifiers, title, file URL and image URL,
 * and shows the title and a preview image. The model file and its image are downloaded into the
 * folder from OpenListWindow.GetModelsDownloadFolder() under the URL's file name, and a file
 * already present there is returned without fetching it again. The preview is loaded once from the
 * image URL; m_ImageSet keeps later calls from loading it again. The methods return an empty
 * string or an error message as their result on failure.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System.Net.Cache;

namespace caDiy3D
{
    /// <summary>
    /// OpenListItem.xaml の相互作用ロジック
    /// </summary>
    public partial class OpenListItem : UserControl
    {
        private string m_FileID;
        private string m_FileVerID;
        private string m_FileTitle;
        private string m_FilePath;
        private string m_ImagePath;
        private string m_LocalImagePath;
        /// <summary>
        /// Becomes true after a preview is loaded and false again when loading fails, so
        /// UpdateModelImageIcon tries again next time.
        /// </summary>
        private bool m_ImageSet;

        public string FileID
        {
            get { return m_FileID; }
            set { m_FileID = value; }
        }

        public string FileVerID
        {
            get { return m_FileVerID; }
            set { m_FileVerID = value; }
        }

        public string FileName
        {
            get { return m_FileTitle; }
            set
            {
                m_FileTitle = value;
                // The setter also writes the label, so it needs the controls that
                // InitializeComponent creates.
                lblFileTitle.Text = m_FileTitle;
            }
        }

        public string FilePath
        {
            get { return m_FilePath; }
            set { m_FilePath = value; }
        }

        public string ImagePath
        {
            get { return m_ImagePath; }
            set { m_ImagePath = value; }
        }

        public string LocalImagePath
        {
            get { return m_LocalImagePath; }
            set { m_LocalImagePath = value; }
        }

        /// <summary>
        /// The constructor sets this to -1; nothing in this class reads it.
        /// </summary>
        public int ModelDisplayPosition
        {
            get;
            set;
        }

        public OpenListItem()
        {
            InitializeComponent();

            // Empty paths make Path.GetFileName return "", so both download methods return ""
            // before touching the network.
            m_FileID = "";
            m_FileVerID = "";
            m_FileTitle = "";
            m_FilePath = "";
            m_ImagePath = "";
            m_LocalImagePath = "";
            m_ImageSet = false;

            ModelDisplayPosition = -1;
        }

        public string DownloadFile()
        {
            string fileName = Path.GetFileName(m_FilePath);
            if(fileName == "")
            {
                return "";
            }

            string tempFilePath = Path.Combine(OpenListWindow.GetModelsDownloadFolder(), fileName);
            // An existing file is returned as it is, without any check of its contents.
            if (!File.Exists(tempFilePath))
            {
                try
                {
                    System.Net.WebClient wc = new System.Net.WebClient();
                    wc.DownloadFile(m_FilePath, tempFilePath);
                    wc.Dispose();
                }
                catch
                {
                    return "";
                }
            }

            return tempFilePath;
        }

        public string DownloadImageFile()
        {
            string fileName = Path.GetFileName(m_ImagePath);
            if (fileName == "")
            {
                return "";
            }

            // The field is assigned before downloading, so it keeps this path even when the
            // download fails and the method returns "".
            m_LocalImagePath = Path.Combine(OpenListWindow.GetModelsDownloadFolder(), fileName);
            if (!File.Exists(m_LocalImagePath))
            {
                System.Net.WebClient wclient = null;

                try
                {
                    wclient = new System.Net.WebClient();
                    wclient.DownloadFile(m_ImagePath, m_LocalImagePath);
                    return m_LocalImagePath;
                }
                catch
                {
                    return "";
                }
                finally
                {
                    // Runs on success and on failure, so the client is disposed either way.
                    if (wclient != null)
                    {
                        wclient.Dispose();
                    }
                }
            }

            return m_LocalImagePath;
        }

        public string UpdateModelImageIcon()
        {
            string fileName = Path.GetFileName(m_ImagePath);
            // Uses the same naming rule as DownloadImageFile to work out the local path, but
            // downloads nothing.
            m_LocalImagePath = Path.Combine(OpenListWindow.GetModelsDownloadFolder(), fileName);

            if (!m_ImageSet)
            {
                String ext = Path.GetExtension(m_FilePath);
                return SetIconBitampImage();
            }

            // An image already set gives "", the same result as a successful load.
            return "";
        }

        /// <summary>
        /// Loads the preview from the remote image URL, not the local copy; an empty or malformed
        /// URL makes the Uri constructor throw, and the exception's message is returned while the
        /// local path is cleared.
        /// </summary>
        private String SetIconBitampImage()
        {
            BitmapImage bmp = new BitmapImage();
            try
            {
                bmp.BeginInit();
                bmp.CreateOptions = BitmapCreateOptions.PreservePixelFormat;
                bmp.UriSource = new Uri(m_ImagePath);
                bmp.UriCachePolicy = new RequestCachePolicy(RequestCacheLevel.Default);
                bmp.EndInit();
                imgFileImage.Source = bmp;
                m_ImageSet = true;

                return "";
            }
            catch (Exception ex)
            {
                m_ImageSet = false;
                m_LocalImagePath = "";
                return ex.Message;
            }
        }
    }
}
