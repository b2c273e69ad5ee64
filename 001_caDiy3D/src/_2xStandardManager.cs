/*
 * Loads, upgrades and saves a catalog of standard items. The items are held as lists of
 * _2xStandard, DiyMaterialInfo and _2xStandardInportModel, serialized through one _2xStandardFile
 * root with XmlSerializer. GetLoadPath picks the newest-named Standard*.xml in the user folder, or
 * else in the executable's folder. LoadFile and CheckAndUpdateStandardVersion read its Version
 * element and chain the converters: a 2.0 file is rewritten as text to 3.0 and then handled like a
 * 3.0 file, while a 4.0 file goes to the thumbnail step; those later steps end by saving
 * Standardv6.xml. After a load the list fields are the same objects as m_File's lists, so edits to
 * them reach SaveFile; a new or cloned manager needs updateStandardSetFileData to make that link.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Xml;
using System.Xml.Serialization;
using System.Data;

namespace caDiy3D
{
    public class _2xStandardManager
    {
        /// <summary>
        /// Oldest file name; both path finders return it as the last fallback without checking that
        /// it exists.
        /// </summary>
        private static readonly string STANDARD_SAVE_FILE = "Standard.xml";
        /// <summary>
        /// Written by StandardFileConvertVer3 in the user folder as the intermediate result of a
        /// 2.0 upgrade, then read by StandardFileConvertVer4.
        /// </summary>
        private static readonly string STANDARD_SAVE_FILE_V3 = "Standardv3.xml";
        /// <summary>
        /// Stamped into every file SaveFile writes, including Standardv6.xml; the version checks
        /// treat 5.0 as current and only reload or resave such a file.
        /// </summary>
        public static readonly string STANDARD_FILE_VERSION = "5.0";
        public static readonly string STANDARD_SAVE_FILE_V4 = "Standardv4.xml";
        public static readonly string STANDARD_SAVE_FILE_V5 = "Standardv5.xml";
        /// <summary>
        /// Default target of GetSavePath and so of SaveFile; both path finders try this name first.
        /// </summary>
        public static readonly string STANDARD_SAVE_FILE_V6 = "Standardv6.xml";

        /// <summary>
        /// Root object that XmlSerializer reads into and SaveFile writes out. After any load the
        /// list fields below point at its lists, so the two stay in step until one side's list
        /// reference is replaced.
        /// </summary>
        private _2xStandardFile m_File;
        private String m_Version; //DIY3Dバージョン番号
        private String m_FileSetName;
        private int m_FileSetID;
        private List<_2xStandard> m_ListLumber; //木材
        private List<_2xStandard> m_ListPineBoard; //木材(板)
        private List<_2xStandard> m_ListPlywood; //合板
        private List<_2xStandard> m_ListCylinder; //円柱材
        private List<_2xStandard> m_ListRoundBoard; //円盤材

        private List<DiyMaterialInfo> m_ListDiyMaterial; //DIY材料
        private List<_2xStandardInportModel> m_ListOtherObject; //その他の物品情報
        private List<_2xStandard> m_ListSizePreset; // プリセット

        /// <summary>
        /// A new manager has empty lists that are not yet linked to m_File; LoadFile or
        /// updateStandardSetFileData makes that link.
        /// </summary>
        public _2xStandardManager()
        {
            this.m_File = new _2xStandardFile();
            m_ListLumber = new List<_2xStandard>();
            m_ListPineBoard = new List<_2xStandard>();
            m_ListPlywood = new List<_2xStandard>();
            m_ListCylinder = new List<_2xStandard>();
            m_ListRoundBoard = new List<_2xStandard>();

            m_ListDiyMaterial = new List<DiyMaterialInfo>();
            m_ListOtherObject = new List<_2xStandardInportModel>();
            m_ListSizePreset = new List<_2xStandard>();
        }

		#region "Property"
		//DIY3Dバージョン番号
		public String Version => m_Version;

        //sta品セットファイル名
        public String FileSetName => m_FileSetName;

        //sta品セットファイルID
        public int FileSetID => m_FileSetID;

        //木材
        public List<_2xStandard> ListLumber => this.m_ListLumber;
        //木材(板)
        public List<_2xStandard> ListPineBoard => this.m_ListPineBoard;

        //合板
        public List<_2xStandard> ListPlywood => this.m_ListPlywood;

        //円柱材
        public List<_2xStandard> ListCylinder => this.m_ListCylinder;

        //円盤材
        public List<_2xStandard> ListRoundBoard => this.m_ListRoundBoard;

        //DIY材料情報
        public List<DiyMaterialInfo> ListDiyMaterial => this.m_ListDiyMaterial;

        //その他物品情報
        public List<_2xStandardInportModel> ListOtherObject => this.m_ListOtherObject;

        //プリセット
        public List<_2xStandard> ListSizePreset => this.m_ListSizePreset;
        #endregion

        #region "LoadSave"
        /// <summary>
        /// ファイル読込・保存
        /// </summary>

        /// <summary>
		/// ユーザーフォルダに保存されている標準品ファイルを検索
		/// </summary>
        static string getUserStandardDataPath()
        {
			// Probes from the newest name to the oldest, so a leftover older file is ignored once
			// a newer one exists. Example: with Standardv5.xml and Standardv3.xml both present,
			// the v5 path is returned. When none exist, the Standard.xml path comes back even if
			// that file is absent, and GetLoadPath then checks it.
			string path;
			path = Path.Combine(_2xUtility.UserAppDataPath, STANDARD_SAVE_FILE_V6);
			if (File.Exists(path))
				return path;

			path = Path.Combine(_2xUtility.UserAppDataPath, STANDARD_SAVE_FILE_V5);
			if (File.Exists(path))
				return path;
			path = Path.Combine(_2xUtility.UserAppDataPath, STANDARD_SAVE_FILE_V4);
			if (File.Exists(path))
                return path;

            path = Path.Combine(_2xUtility.UserAppDataPath, STANDARD_SAVE_FILE_V3);
            if (File.Exists(path))
                return path;

            return Path.Combine(_2xUtility.UserAppDataPath, STANDARD_SAVE_FILE);
        }

		/// <summary>
		/// DIY3Dアプリフォルダに保存されている標準品ファイルを検索
		/// </summary>
		/// <returns></returns>
        static string getApplicationFolderStandardDataPath()
        {
			// Same newest-first probe as the user-folder search, rooted at the directory of the
			// running executable as given by the WinForms Application.ExecutablePath.
			string exePath = System.IO.Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath);
			string path;

			path = Path.Combine(exePath, STANDARD_SAVE_FILE_V6);
			if (File.Exists(path))
				return path;

			path = Path.Combine(exePath, STANDARD_SAVE_FILE_V5);
			if (File.Exists(path))
				return path;
			path = Path.Combine(exePath, STANDARD_SAVE_FILE_V4);
			if (File.Exists(path))
                return path;

            path = Path.Combine(exePath, STANDARD_SAVE_FILE_V3);
            if (File.Exists(path))
                return path;

            // Returned unchecked; if this file is missing too, the caller's StreamReader throws
            // when opening it.
            return Path.Combine(exePath, STANDARD_SAVE_FILE);
        }

        /// <summary>
        /// 読込ファイルパス(ユーザーフォルダ優先)を取得
        /// </summary>
        /// <returns></returns>
        static string GetLoadPath()
        {
            string path;
            path = getUserStandardDataPath();
            // The user folder wins whenever it holds any of the five names, plain Standard.xml
            // included; only when it holds none is the executable's folder searched.
            if (!File.Exists(path))
            {
                path = getApplicationFolderStandardDataPath();
            }
            return path;
        }

        /// <summary>
        /// 保存ファイルパス(ユーザーフォルダ)を取得
        /// </summary>
        /// <returns></returns>
        public static string GetSavePath(string strUpdateFileName = "")
        {
			// An empty argument means Standardv6.xml; any other value replaces the file name and
			// is combined with the user folder, and a rooted value makes Path.Combine return it
			// unchanged.
			var saveFileName = STANDARD_SAVE_FILE_V6;
			if (strUpdateFileName != "")
			{
				saveFileName = strUpdateFileName;
			}
            return Path.Combine(_2xUtility.UserAppDataPath, saveFileName);
        }

        /// <summary>
        /// 標準品ファイルを読込
        /// </summary>
        public void LoadFile()
        {
            // These flags record which upgrade steps the stored version needs; they are set from a
            // first, light read of the Version element before the full deserialization.
            bool bCnv_File = false;
            bool bCnv_Material = false;
            bool bCnv_Label = false;
            float fVersion = 0.0f;

            // The path is chosen once here for the version probe; the final deserialization calls
            // GetLoadPath again so that it picks up a Standardv6.xml an upgrade step may have just
            // written.
            string load_file = GetLoadPath();

            using (StreamReader reader = new StreamReader(load_file, System.Text.Encoding.UTF8))
            using (XmlReader xr = XmlReader.Create(reader))
            {
                // Finds the first Version element anywhere in the file and parses its text as a
                // float. This block is outside the try, so a missing file or an unparsable version
                // throws out of LoadFile instead of showing the message box.
                xr.ReadToFollowing("Version");
                xr.MoveToFirstAttribute();
                // Matching uses exact float equality, so only 2.0, 3.0, 4.0 and 5.0 set flags; a
                // value such as 4.1 or 6.0 sets none and the file is deserialized as it is. 2.0
                // needs all three steps, 3.0 the last two, and 4.0 and 5.0 only the label step.
                fVersion = xr.ReadElementContentAsFloat();

                //バージョン毎に、古い定義から新しい定義へとコンバートする処理
                if (fVersion == 2.0f)
                {
                    // ファイル単位、材料単位、ラベル文字列単位
                    bCnv_File = true;
                    bCnv_Material = true;
                    bCnv_Label = true;
                }
                else if (fVersion == 3.0f)
                {
                    // 材料単位、ラベル文字列単位
                    bCnv_Material = true;
                    bCnv_Label = true;
                }
                else if (fVersion == 4.0f || fVersion == 5.0f)
                {
                    // ラベル文字列単位
                    bCnv_Label = true;
                }
            }

            // Any upgrade first writes a message to the App splash screen, so this path expects
            // App.Splash to be set.
            if (bCnv_File || bCnv_Material || bCnv_Label)
            {
                ((App)System.Windows.Application.Current).Splash.labelMessage.Content = caDiy3D.Properties.Resources._2xobjectsplashlabelMsgCtn;

                if (bCnv_File)
                {
                    // For 2.0 the rewritten 3.0 text goes to the user folder's Standardv3.xml, and
                    // the source file is left as it was.
                    string strOutFile = GetSavePath(STANDARD_SAVE_FILE_V3);
                    StandardFileConvertVer3(strOutFile, load_file);
                }
                if (bCnv_Material)
                {
                    // Ver2->3のファイル単位のコンバートを行った場合はそのファイルを是を利用する
                    if (bCnv_File)
                    {
                        // The material step must read the 3.0 output just written, not the 2.0
                        // source that load_file still names.
                        load_file = GetSavePath(STANDARD_SAVE_FILE_V3);
                    }

                    // This step deserializes, patches the other-object entries and saves
                    // Standardv6.xml with version 5.0, which the final load below then finds
                    // first.
                    StandardFileConvertVer4(load_file);
                }
                if (bCnv_Label)
                {
                    // Ver2->3のファイル単位のコンバートを行った場合はVer3から解析し直しファイルを是を利用する
                    if (bCnv_Material)
                    {
                        load_file = GetSavePath(STANDARD_SAVE_FILE_V4);
                    }
                    //Ver. 4.1 はVer. 5.0とデータ構造は同じなので、処理なし
                    if (fVersion == 4.0f)
                    {
                        // Only a 4.0 source reaches StandardFileConvertVer5, and it reads the file
                        // first found, because bCnv_Material is false for 4.0. Sources at 2.0 and
                        // 3.0 were already saved as Standardv6.xml by the material step, and 5.0
                        // needs no rewrite here.
                        StandardFileConvertVer5(load_file);
                    }
                }
            }

            try
            {
                // GetLoadPath is evaluated again on purpose; after an upgrade it returns the user
                // folder's Standardv6.xml.
                using (StreamReader reader = new StreamReader(GetLoadPath(), System.Text.Encoding.UTF8))
                using (XmlReader xr = XmlReader.Create(reader))
                {
                    XmlSerializer s = new XmlSerializer(typeof(_2xStandardFile));
                    //３．読み込んで逆シリアル化する
                    m_File = (_2xStandardFile)s.Deserialize(xr);
                    // The list fields take the deserialized lists themselves, not copies, so later
                    // edits to them are what SaveFile serializes.
                    m_Version = m_File.Version;       //DIY3Dバージョン番号
                    m_FileSetName = m_File.FileSetName;
                    m_FileSetID = m_File.FileSetID;
                    this.m_ListLumber = m_File.ListLumber; //木材
                    this.m_ListPineBoard = m_File.ListPineBoard; //木材(板)
                    this.m_ListPlywood = m_File.ListPlywood; //合板
                    this.m_ListCylinder = m_File.ListCylinder; //円柱材
                    this.m_ListRoundBoard = m_File.ListRoundBoard; //円盤材

                    this.m_ListDiyMaterial = m_File.ListDiyMaterial; // DIY材料情報
                    this.m_ListOtherObject = m_File.ListOtherObject; // その他物品情報
                    this.m_ListSizePreset = m_File.ListSizePreset; // 寸法プリセット
                }
            }
            catch
            {
                // Only a failure inside the try reaches here: the fields keep whatever they held
                // before, including lists filled by an upgrade step that already ran.
                string strMsg = caDiy3D.Properties.Resources._2xStandardManagerExmsgLoadFileRead;
                CustomMessageBox.Show(System.Windows.Application.Current.MainWindow, strMsg,
                caDiy3D.Properties.Resources.mainmsgTtlConf,
                MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Loads one named file without any upgrade. Returns an empty string on success and "Error"
        /// when the file is missing, its Version is below 5.0, or deserialization fails; in each of
        /// these cases the fields stay unchanged. A Version that cannot be parsed throws instead,
        /// since that read is outside the try. Example: a 4.0 file returns "Error" before anything
        /// reaches the lists.
        /// </summary>
        public string LoadFile(String load_file)
        {
			if(! File.Exists(load_file))
			{
				return "Error";
			}

			using (StreamReader reader = new StreamReader(load_file, System.Text.Encoding.UTF8))
			using (XmlReader xr = XmlReader.Create(reader))
			{
				xr.ReadToFollowing("Version");
				xr.MoveToFirstAttribute();
				var dv = xr.ReadElementContentAsFloat();
				// Any version of 5.0 or above is accepted, including values that the upgrade code
				// has no case for.
				if (dv < 5.0f)
				{
					return "Error";
				}
			}

			try
			{
				using (StreamReader reader = new StreamReader(load_file, System.Text.Encoding.UTF8))
				using (XmlReader xr = XmlReader.Create(reader))
				{
					XmlSerializer s = new XmlSerializer(typeof(_2xStandardFile));
					//３．読み込んで逆シリアル化する
					m_File = (_2xStandardFile)s.Deserialize(xr);
					m_Version = m_File.Version;       //DIY3Dバージョン番号
					m_FileSetName = m_File.FileSetName;
					m_FileSetID = m_File.FileSetID;
					this.m_ListLumber = m_File.ListLumber; //木材
					this.m_ListPineBoard = m_File.ListPineBoard; //木材(板)
					this.m_ListPlywood = m_File.ListPlywood; //合板
					this.m_ListCylinder = m_File.ListCylinder; //円柱材
					this.m_ListRoundBoard = m_File.ListRoundBoard; //円盤材

					this.m_ListDiyMaterial = m_File.ListDiyMaterial; // DIY材料情報
					this.m_ListOtherObject = m_File.ListOtherObject; // その他物品情報
					this.m_ListSizePreset = m_File.ListSizePreset; // 寸法プリセット
				}
				// Set name and ID come from the file here, unlike the conversion steps, which
				// leave those two fields as they were.
				return "";
			}
			catch
			{
				return "Error";
			}
		}

        /// <summary>
        /// バージョン情報、画像情報などコンバート(標準品ファイルVer2.0 → Ver3.0)
        /// </summary>
        /// <param name="load_file">読込ファイル</param>
        /// <param name="save_file">保存ファイル</param>
        private void StandardFileConvertVer3(string save_file, string load_file)
        {
            // VERの変更のみ
            int nkeepDoEvents = 0;
            // Streams the 2.0 XML to save_file node by node and changes two things. The Version
            // text becomes 3.0, and each FaceInfoList or MeshFaceInfo element is collapsed into
            // one FInfo child holding seven values joined with '#'.
            System.IO.StreamReader reader = new StreamReader(load_file, System.Text.Encoding.GetEncoding("UTF-8"));

            List<String> listInfo = new List<string>();
            System.Xml.XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            settings.IndentChars = ("  ");
            settings.Encoding = System.Text.Encoding.UTF8;
            // Fragment conformance means the writer does not require the output to form one
            // complete, well-formed document.
            settings.ConformanceLevel = ConformanceLevel.Fragment;

            using (System.Xml.XmlReader xr = System.Xml.XmlReader.Create(reader))
            using (System.Xml.XmlWriter xw = System.Xml.XmlWriter.Create(save_file, settings))
            {
                string strMsg = Properties.Resources._2objectsplashbwProgressMsgRun + "\r\n";
                ((App)System.Windows.Application.Current).Splash.labelMessage.Content = strMsg;

                // Node types the switch does not handle, such as whitespace, are dropped; the
                // writer's Indent setting lays the output out again.
                while (xr.Read())
                {

                    switch (xr.NodeType)
                    {
                        case System.Xml.XmlNodeType.Element:

                            //バージョン
                            if (xr.Name == "Version")
                            {
                                //Version -> 3.0
                                while (xr.Read())
                                {
                                    // Skips the old value and stops at the first end tag, which
                                    // for a text-only Version is its own, then writes a fresh
                                    // Version element holding 3.0.
                                    if (xr.NodeType == System.Xml.XmlNodeType.EndElement)
                                    {
                                        xw.WriteStartElement("Version");
                                        xw.WriteString("3.0");
                                        xw.WriteEndElement();
                                        break;
                                    }
                                }
                            }
                            //FaceInfoList
                            else if (xr.Name == "FaceInfoList" || xr.Name == "MeshFaceInfo")
                            {
                                // The post-increment makes the first block and every hundredth
                                // after it pump the UI: counter values 0, 100 and 200 call
                                // DoEvents, so blocks 1, 101 and 201 do.
                                if (nkeepDoEvents++ % 100 == 0)
                                {
                                    _2xUtility.DoEvents();
                                }
                                string strName = xr.Name;
                                // The seven child values are taken in this fixed order, and that
                                // order is the field layout inside the joined FInfo string.
                                var tagnames = new String[] { "nVertex", "texture", "texture_dir", "indices", "lines", "VertexNormalize", "FaceNormalize" };
                                listInfo.Clear();

                                for (int i = 0; i < tagnames.Count(); i++)
                                {
                                    // ReadToFollowing searches forward from the current position,
                                    // so each tag is looked for after the previous one;
                                    // ReadElementContentAsString then leaves the reader past that
                                    // child.
                                    xr.ReadToFollowing(tagnames[i]);
                                    xr.MoveToFirstAttribute();
                                    string tt = xr.ReadElementContentAsString();
                                    listInfo.Add(tt);
                                }
                                while (xr.Read())
                                {
                                    // Skips the rest of the block up to its own end tag; no start
                                    // tag was written for it yet, so nothing of the old block
                                    // reaches the output apart from the new FInfo.
                                    if (xr.NodeType == System.Xml.XmlNodeType.EndElement && xr.Name == strName)
                                    {
                                        string strBlockBit = "";
                                        // Example: the values 3, a.png, 0, 0 1 2, 0 1, n and f
                                        // become "3#a.png#0#0 1 2#0 1#n#f".
                                        strBlockBit += string.Join("#", listInfo);

                                        xw.WriteStartElement(strName);
                                        xw.WriteStartElement("FInfo");
                                        xw.WriteString(strBlockBit);
                                        xw.WriteEndElement();
                                        xw.WriteEndElement();
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                // Only the element name is copied; attributes on the source
                                // element are not written.
                                xw.WriteStartElement(xr.Name);

                                // An empty element such as <a/> yields no EndElement node from the
                                // reader, so it is closed here, or every later node would nest
                                // inside it.
                                if (xr.IsEmptyElement)
                                {
                                    xw.WriteEndElement();
                                }
                            }
                            break;
                        case System.Xml.XmlNodeType.Text:
                            xw.WriteString(xr.Value);
                            break;
                        // An XML declaration is passed on as a processing instruction named xml.
                        case System.Xml.XmlNodeType.XmlDeclaration:
                        case System.Xml.XmlNodeType.ProcessingInstruction:
                            xw.WriteProcessingInstruction(xr.Name, xr.Value);
                            break;
                        case System.Xml.XmlNodeType.Comment:
                            xw.WriteComment(xr.Value);
                            break;
                        case System.Xml.XmlNodeType.EndElement:
                            // Every end tag is written in full form, so an element whose content
                            // was dropped still closes as <a></a>.
                            xw.WriteFullEndElement();
                            break;
                    }
                }
                xw.Flush();
            }
        }

        /// <summary>
        /// 標準品ファイルのバージョン変更(3.0→4.0)
        /// </summary>
        /// <param name="load_file">ロード対象ファイル</param>
        private void StandardFileConvertVer4(string load_file)
        {
            // Loads a 3.0 file through the current serializer, sets m_Version to 4.0, patches the
            // other-object list and saves Standardv6.xml through SaveFile with no arguments. The
            // set name and ID fields are not taken from the file, and the saved file carries an
            // empty name and ID -1.
            try
            {
                using (StreamReader reader = new StreamReader(load_file, System.Text.Encoding.UTF8))
                using (XmlReader xr = XmlReader.Create(reader))
                {
                    XmlSerializer s = new XmlSerializer(typeof(_2xStandardFile));
                    //３．読み込んで逆シリアル化する
                    m_File = (_2xStandardFile)s.Deserialize(xr);
                    m_Version = "4.0"; //DIY3Dバージョン番号(標準品ファイル上には存在しない項目なので、ここで再設定する。)
                    this.m_ListLumber = m_File.ListLumber; //木材
                    this.m_ListPineBoard = m_File.ListPineBoard; //木材(板)
                    this.m_ListPlywood = m_File.ListPlywood; //合板
                    this.m_ListCylinder = m_File.ListCylinder; //円柱材
                    this.m_ListRoundBoard = m_File.ListRoundBoard; //円盤材

                    this.m_ListDiyMaterial = m_File.ListDiyMaterial; // DIY材料情報
                    this.m_ListOtherObject = m_File.ListOtherObject; // その他物品情報
                    this.m_ListSizePreset = m_File.ListSizePreset; // 寸法プリセット
                }

                string strMsg = Properties.Resources._2objectsplashbwProgressMsgRun + "\r\n";
                ((App)System.Windows.Application.Current).Splash.labelMessage.Content = strMsg;

                // A non-empty deserialized list is only patched in place; an empty one is rebuilt
                // from the Mesh folder on disk.
                if (m_ListOtherObject.Count > 0)
                {
                    foreach (var info in m_ListOtherObject)
                    {
                        // Only entries without mesh vertex text get their ImagePath rewritten by
                        // CsvDealingLanguage.setPreviousVersionImagePath; null entries are
                        // skipped.
                        if (info != null && string.IsNullOrEmpty(info.MeshVertexStr)) {

                            //画像へのパスを処理
                            string strImgPath = CsvDealingLanguage.setPreviousVersionImagePath(info.ImagePath);
                            info.ImagePath = strImgPath;
                        }
                    }
                }
                else
                {
                    //Ver2以上の時の元定義は、公開前のVer2にのみ存在したので、今は不要かも・・
                    //その他の寸法はMeshフォルダから直接取得する(おそらくVer2の開発者が仕込んだ隠し機能)
                    var meshFolder = System.IO.Path.Combine(_2xUtility.getSoftRootFolder(), "Mesh");
                    // Each subfolder of <root>/Mesh is a genre, and each *.dmesh file directly
                    // inside it becomes one entry. A missing Mesh folder throws, and that lands in
                    // the catch below.
                    string[] gulfilter = Directory.GetDirectories(meshFolder);
                    foreach (String dir in gulfilter)
                    {
                        string strGenreName = System.IO.Path.GetFileName(dir);
                        foreach (string meshfilename in Directory.GetFiles(dir, "*.dmesh", System.IO.SearchOption.TopDirectoryOnly))
                        {
                            // Example: Mesh/Chair/stool.dmesh gives Text "stool", GenreName
                            // "Chair" and an ImagePath ending in Mesh/Chair/stool.png; the image
                            // file is not checked for existence.
                            string str3 = System.IO.Path.GetFileNameWithoutExtension(meshfilename);
                            string str2 = System.IO.Path.Combine(meshFolder, strGenreName, str3 + ".png");
                            _2xStandardInportModel info_tmp = new _2xStandardInportModel();
                            info_tmp.Text = str3;
                            info_tmp.ImagePath = str2;
                            info_tmp.GenreName = strGenreName;

                            m_ListOtherObject.Add(info_tmp);
                        }
                    }
                }

                //読み込んだ時点でファイルを保存する
                SaveFile();
            }
            catch
            {
                // A failure in reading, patching or saving shows the load-error message; the
                // caller's upgrade chain then carries on.
                string strMsg = caDiy3D.Properties.Resources._2xStandardManagerExmsgLoadFileRead;
                CustomMessageBox.Show(System.Windows.Application.Current.MainWindow, strMsg,
                caDiy3D.Properties.Resources.mainmsgTtlConf,
                MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// 標準品ファイルのバージョン変更(4.0 → 5.0)
        /// </summary>
        /// <param name="load_file">ロード対象ファイル</param>
        private void StandardFileConvertVer5(String load_file)
        {
            // Reads the given file, sets m_Version to 5.0, embeds thumbnails for mesh-based
            // entries and saves Standardv6.xml. Like the 4.0 step, it leaves the set name and ID
            // fields alone.
            try
            {
                //バージョン4.0より古い物は最初にVer 4.0に変換されているのでそれを読む
                using (StreamReader reader = new StreamReader(load_file, System.Text.Encoding.UTF8))
                using (XmlReader xr = XmlReader.Create(reader))
                {
                    XmlSerializer s = new XmlSerializer(typeof(_2xStandardFile));
                    //３．読み込んで逆シリアル化する
                    m_File = (_2xStandardFile)s.Deserialize(xr);
                    m_Version = "5.0"; //DIY3Dバージョン番号(標準品ファイル上には存在しない項目なので、ここで再設定する。)
                    this.m_ListLumber = m_File.ListLumber; //木材
                    this.m_ListPineBoard = m_File.ListPineBoard; //木材(板)
                    this.m_ListPlywood = m_File.ListPlywood; //合板
                    this.m_ListCylinder = m_File.ListCylinder; //円柱材
                    this.m_ListRoundBoard = m_File.ListRoundBoard; //円盤材

                    this.m_ListDiyMaterial = m_File.ListDiyMaterial; // DIY材料情報
                    this.m_ListOtherObject = m_File.ListOtherObject; // その他物品情報
                    this.m_ListSizePreset = m_File.ListSizePreset; // 寸法プリセット
                }

                string strMsg = Properties.Resources._2objectsplashbwProgressMsgRun + "\r\n";
                ((App)System.Windows.Application.Current).Splash.labelMessage.Content = strMsg;

                if (m_ListOtherObject.Count > 0)
                {
                    foreach (var info in m_ListOtherObject)
                    {
                        // Entries with mesh vertices get a thumbnail built from their ImagePath
                        // and stored as compressed Base64 in ImageBase64; ImagePath is then
                        // cleared, so the embedded data takes the place of the path.
                        if (info.MeshVertex != null && info.MeshVertex.Length > 0)
                        {
                            //サムネイル(画像イメージ)を作成
                            _2xPartsModelImageManager imageManager = new _2xPartsModelImageManager(info.ImagePath, ModelListItemType.eTypePolygonInport);
                            info.ImageBase64 = imageManager.CompressedBase64Data;
                            info.ImagePath = "";
                        }
                    }
                }

                //ファイルを保存する
                SaveFile();
            }
            catch
            {
                // As in the 4.0 step, a failure only shows the load-error message, and the caller
                // continues.
                string strMsg = caDiy3D.Properties.Resources._2xStandardManagerExmsgLoadFileRead;
                CustomMessageBox.Show(System.Windows.Application.Current.MainWindow, strMsg,
                caDiy3D.Properties.Resources.mainmsgTtlConf,
                MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Serializes m_File, not the list fields directly: after a load those are the same lists,
        /// otherwise call updateStandardSetFileData first. Version is written as 5.0, and the set
        /// name and ID come only from the arguments, so a plain SaveFile() writes an empty name and
        /// ID -1 whatever the manager holds.
        /// </summary>
        public void SaveFile(string strFile = "", string fileSetName = "", int fileSetID = -1)
        {
            //名前空間を指定
            XmlSerializerNamespaces sn = new XmlSerializerNamespaces();
            // Mapping an empty prefix to an empty namespace keeps XmlSerializer from adding the
            // xsi and xsd declarations to the root element.
            sn.Add(string.Empty, string.Empty);

            XmlSerializer s = new XmlSerializer(typeof(_2xStandardFile));
            //データを書き込むファイルを開く
            String filePath = GetSavePath();
            // strFile, when given, is used as the full path; otherwise the user folder's
            // Standardv6.xml is the target.
            if (!String.IsNullOrEmpty(strFile))
            {
                filePath = strFile;
            }
            // UTF-8 without a byte-order mark; append set to false replaces any existing content.
            System.IO.StreamWriter sw = new System.IO.StreamWriter(filePath, false, new System.Text.UTF8Encoding(false));

            // データを設定する
            m_File.Version = STANDARD_FILE_VERSION; //DIY3Dバージョン番号
            m_File.FileSetName = fileSetName;
            m_File.FileSetID = fileSetID;

            //シリアル化して書き込む
            s.Serialize(sw, m_File, sn);
            sw.Close();
        }
        #endregion

        /// <summary>
        /// 標準品ファイルのバージョンチェック
        /// </summary>
        public void CheckAndUpdateStandardVersion()
        {
            // Runs the same version probe and upgrade chain as LoadFile but without the final
            // GetLoadPath deserialization; the upgrade steps fill the lists themselves. For a 5.0
            // file it instead reloads and resaves the user-folder copy.
            bool bCnv_File = false;
            bool bCnv_Material = false;
            bool bCnv_Label = false;
            float fVersion = 0.0f;

            string load_file = GetLoadPath();

            using (StreamReader reader = new StreamReader(load_file, System.Text.Encoding.UTF8))
            using (XmlReader xr = XmlReader.Create(reader))
            {
                xr.ReadToFollowing("Version");
                xr.MoveToFirstAttribute();
                // Same exact-float mapping as in LoadFile: 2.0 sets all three flags, 3.0 sets two,
                // and 4.0 and 5.0 set only the label flag.
                fVersion = xr.ReadElementContentAsFloat();

                //バージョン毎に、古い定義から新しい定義へとコンバートする処理
                if (fVersion == 2.0f)
                {
                    // ファイル単位、材料単位、ラベル文字列単位
                    bCnv_File = true;
                    bCnv_Material = true;
                    bCnv_Label = true;
                }
                else if (fVersion == 3.0f)
                {
                    // 材料単位、ラベル文字列単位
                    bCnv_Material = true;
                    bCnv_Label = true;
                }
                else if (fVersion == 4.0f || fVersion == 5.0f)
                {
                    // ラベル文字列単位
                    bCnv_Label = true;
                }
            }

            if (bCnv_File || bCnv_Material || bCnv_Label)
            {
                // スプラッシュの枠を広げる
                ((App)System.Windows.Application.Current).Splash.labelMessage.Content = Properties.Resources._2xobjectsplashlabelMsgCtn;

                if (bCnv_File)
                {
                    string strOutFile = GetSavePath(STANDARD_SAVE_FILE_V3);
                    StandardFileConvertVer3(strOutFile, load_file);
                }
                if (bCnv_Material)
                {
                    // Ver2->3のファイル単位のコンバートを行った場合はそのファイルを是を利用する
                    if (bCnv_File)
                    {
                        load_file = GetSavePath(STANDARD_SAVE_FILE_V3);
                    }

                    // As in LoadFile, this step saves Standardv6.xml, so the next call to
                    // GetLoadPath finds that file.
                    StandardFileConvertVer4(load_file);
                }
                if (bCnv_Label)
                {
                    // Ver2->3のファイル単位のコンバートを行った場合はVer3から解析し直しファイルを是を利用する
                    if (bCnv_Material)
                    {
                        load_file = GetSavePath(STANDARD_SAVE_FILE_V4);
                    }
                    //Ver. 4.1 はVer. 5.0とデータ構造は同じなので、処理なし
                    if (fVersion == 4.0f)
                    {
                        StandardFileConvertVer5(load_file);
                    }
                    //5.00はstandard5.xmlから直接読込
                    else if(fVersion == 5.0f)
                    {
                        //ユーザーフォルダに最新のファイルを再保存
                        String filePath = GetSavePath(STANDARD_SAVE_FILE_V6);
                        // A user-folder v6 file is preferred; when it loads successfully, SaveFile
                        // rewrites it in place, and either way this returns so the v5 file is not
                        // read over it.
                        if (System.IO.File.Exists(filePath))
                        {
                            if (LoadFile(filePath) == "")
                            {
                                SaveFile();
                            }
                            return;
                        }
                        //ユーザーフォルダのVer5ファイルを読込
                        filePath = GetSavePath(STANDARD_SAVE_FILE_V5);
						// Reached only when there is no user Standardv6.xml. A user Standardv5.xml
						// is loaded through LoadFile(string), which succeeds only if its Version
						// is at least 5.0, and is then saved as Standardv6.xml so the next start
						// finds v6 first. A 5.0 file found only in the executable's folder is
						// neither loaded nor copied here.
						if (File.Exists(filePath) && LoadFile(filePath) == "")
                        {
                            SaveFile();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 寸法集クローンを作成
        /// </summary>
        /// <returns></returns>
        public _2xStandardManager CloneCopy()
        {
            // Builds a copy whose lists hold new element objects made by each type's copy
            // constructor, then links the clone's m_File to those lists so that SaveFile on the
            // clone writes the clone's data.
            _2xStandardManager cloneStandard = new _2xStandardManager();

            // リスト情報クローン
            cloneStandard.m_ListLumber
                .AddRange(this.ListLumber.Select(std => new _2xStandard(std)).ToList());
            cloneStandard.m_ListPineBoard
                .AddRange(this.ListPineBoard.Select(std => new _2xStandard(std)).ToList());
            cloneStandard.m_ListPlywood
                .AddRange(this.ListPlywood.Select(std => new _2xStandard(std)).ToList());
            cloneStandard.m_ListCylinder
                .AddRange(this.ListCylinder.Select(std => new _2xStandard(std)).ToList());
            cloneStandard.m_ListRoundBoard
                .AddRange(this.ListRoundBoard.Select(std => new _2xStandard(std)).ToList());
            cloneStandard.m_ListDiyMaterial
                .AddRange(this.ListDiyMaterial.Select(diy => new DiyMaterialInfo(diy)).ToList());
            cloneStandard.m_ListOtherObject
                .AddRange(this.ListOtherObject.Select(poly => new _2xStandardInportModel(poly)).ToList());
            // プリセット
            cloneStandard.m_ListSizePreset.AddRange(this.ListSizePreset.Select(std => new _2xStandard(std)).ToList());

            // Set ID, name and version are plain values, copied as they are.
            cloneStandard.m_FileSetID = this.FileSetID;
            cloneStandard.m_FileSetName = this.FileSetName;
            cloneStandard.m_Version = this.Version;

            // Without this call, SaveFile on the clone would serialize its initial m_File rather
            // than the copied lists.
            cloneStandard.updateStandardSetFileData();
            return cloneStandard;
        }

        /// <summary>
        /// Points m_File at the current lists so that SaveFile serializes them. All lists are
        /// shared by reference except the size presets, which get a new list at call time; presets
        /// added or removed later are not seen by m_File until this runs again, though the preset
        /// objects themselves are shared.
        /// </summary>
        public void updateStandardSetFileData()
        {
            // データを設定する
            m_File.Version = this.Version; //DIY3Dバージョン番号
            // SaveFile overwrites Version, FileSetID and FileSetName with its own values, so these
            // three assignments do not reach a file written by SaveFile.
            m_File.FileSetID = this.FileSetID;
            m_File.FileSetName = this.FileSetName;
            //寸法集内材料info登録アイテムのList<_2xStandard>へ格納
            this.m_File.ListLumber = this.ListLumber; //木材
            this.m_File.ListPineBoard = this.ListPineBoard; //木材(板)
            this.m_File.ListPlywood = this.ListPlywood; //合板
            this.m_File.ListCylinder = this.ListCylinder; //円柱材
            this.m_File.ListRoundBoard = this.ListRoundBoard; //円盤材

            this.m_File.ListDiyMaterial = this.ListDiyMaterial; // DIY材料情報
            this.m_File.ListOtherObject = this.ListOtherObject; // その他物品情報

            this.m_File.ListSizePreset = this.ListSizePreset.ToList(); // プリセット
        }

        /// <summary>
        /// 寸法集セット情報を更新
        /// </summary>
        /// <param name="stdSetData"></param>
        public void UpdateSetNameAndID(_2xStandardSetData stdSetData)
        {
            // A null argument leaves the set unchanged. Only the manager's fields change; SaveFile
            // takes the name and ID as arguments, so callers pass them there for the file to carry
            // them.
            if (stdSetData != null)
            {
                m_FileSetID = stdSetData.StandardSetID;
                m_FileSetName = stdSetData.StandardSetName;
            }
        }
    }
}
