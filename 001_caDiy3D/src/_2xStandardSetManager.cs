/*
 * Keeps the in-memory list of standard sets and manages their files in the user folder.
 * LoadAllStandardSetInfo rebuilds the list by reading only the name and ID header of each file.
 * RestorePresetData copies preset files from the program folder into the user folder, naming each
 * copy by its set ID. Deleting a set is done in two steps: DeleteTemporarilyFromList marks it, and
 * DeleteFromList removes it from the list and deletes its file. Until the second step, a marked
 * set is hidden from lookups and counts but still holds its ID.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;

namespace caDiy3D
{
    /// <summary>
    /// 規格セットの一覧とセットファイルの管理。
    /// セットファイルはユーザーフォルダの StandardSet\NN.xml(NN = セットID)。
    /// カスタムセットのIDは0～99、プリセットは100以上(exeフォルダの Standard*.xml が元)。
    /// </summary>
    public class _2xStandardSetManager
    {
        /// <summary>
        /// This is the dividing value: IDs 0 to 99 are custom sets, and IDs of 100 or more are
        /// presets.
        /// </summary>
        public const int MAX_CUSTOM_SET_ID = 100;
        private const string STANDARD_SET_FOLDER = "StandardSet";
        private const string STANDARD_SET_EXTENSION = ".xml";

        public List<_2xStandardSetData> StandardSetList { get; set; }

        public _2xStandardSetManager()
        {
            StandardSetList = new List<_2xStandardSetData>();
        }

        private static string CustomFolderPath
        {
            get { return Path.Combine(_2xUtility.UserAppDataPath, STANDARD_SET_FOLDER); }
        }

        public static string GetCustomDataSetFilePathFromSetID(int setID)
        {
            // The ID is padded to at least two digits, so 5 becomes "05.xml", while 123 stays
            // "123.xml".
            return Path.Combine(CustomFolderPath, String.Format("{0:00}", setID) + STANDARD_SET_EXTENSION);
        }

        /// <summary>
        /// コンボボックス末尾の「新規セット」項目(ID -1)
        /// </summary>
        public static _2xStandardSetData GetComboBoxNewSetItem()
        {
            _2xStandardSetData newItem = new _2xStandardSetData();
            newItem.StandardSetID = -1;
            newItem.StandardSetName = caDiy3D.Properties.Resources.MainWindowStandard_NewSetName;
            return newItem;
        }

        /// <summary>
        /// ユーザーフォルダのセットファイル一覧。isCreateFolderならフォルダが無ければ作成する
        /// </summary>
        public List<string> GetCustomStandardSetFiles(bool isCreateFolder = true)
        {
            if (!Directory.Exists(CustomFolderPath))
            {
                if (!isCreateFolder)
                {
                    return new List<string>();
                }
                Directory.CreateDirectory(CustomFolderPath);
            }
            // The list is sorted by the full path string, so "100.xml" comes before "99.xml".
            return Directory.GetFiles(CustomFolderPath, "*" + STANDARD_SET_EXTENSION).OrderBy(f => f).ToList();
        }

        /// <summary>
        /// セットファイルのヘッダ(セット名・セットID)だけを読む。規格データは選択時に LoadSetData で読み込む
        /// </summary>
        private static bool ReadSetHeader(string filePath, out int setID, out string setName)
        {
            setID = -1;
            setName = "";
            try
            {
                using (XmlReader xr = XmlReader.Create(filePath))
                {
                    // The reader only moves forward, so FileSetName must come before FileSetID in
                    // the file.
                    if (!xr.ReadToFollowing("FileSetName"))
                        return false;
                    // After the content is read, the reader may already sit on the next element;
                    // the Name check below avoids skipping past a FileSetID that directly follows.
                    setName = xr.ReadElementContentAsString();
                    if (xr.Name != "FileSetID" && !xr.ReadToFollowing("FileSetID"))
                        return false;
                    // A non-integer value throws, and the catch then reports the file as
                    // unreadable.
                    setID = xr.ReadElementContentAsInt();
                }
            }
            catch
            {
                return false;
            }
            // Any error, a missing element or a negative ID all make this false, and the caller
            // then skips the file.
            return setID >= 0;
        }

        /// <summary>
        /// ユーザーフォルダのセットファイルから一覧を作り直す。読めないファイルは一覧に入れない
        /// </summary>
        public void LoadAllStandardSetInfo()
        {
            StandardSetList.Clear();
            foreach (string file in GetCustomStandardSetFiles())
            {
                int setID;
                string setName;
                if (!ReadSetHeader(file, out setID, out setName))
                    continue;

                _2xStandardSetData setData = new _2xStandardSetData();
                setData.StandardSetID = setID;
                setData.StandardSetName = CsvDealingLanguage.GetStandardDataSetName(setName);
                setData.StandardSetFilePath = file;
                // The kind is decided by the ID alone, so a file copied in by RestorePresetData is
                // listed as a preset.
                setData.TypeStandardSet = (setID < MAX_CUSTOM_SET_ID) ? StandardSetType.CustomStandard : StandardSetType.PresetStandard;
                setData.HasSaved = true;
                StandardSetList.Add(setData);
            }
        }

        /// <summary>
        /// exeフォルダのプリセット規格ファイルをユーザーフォルダへ複写する。
        /// forceOverWrite でなければ既にあるセットファイルは残す
        /// </summary>
        public void RestorePresetData(bool forceOverWrite)
        {
            string presetFolder = _2xUtility.getSoftRootFolder();
            if (!Directory.Exists(presetFolder))
                return;

            Directory.CreateDirectory(CustomFolderPath);
            foreach (string file in Directory.GetFiles(presetFolder, "Standard*" + STANDARD_SET_EXTENSION))
            {
                int setID;
                string setName;
                // Program-folder files with a custom-range ID are never copied, so presets cannot
                // take a custom slot.
                if (!ReadSetHeader(file, out setID, out setName) || setID < MAX_CUSTOM_SET_ID)
                    continue;

                string destPath = GetCustomDataSetFilePathFromSetID(setID);
                // The copy's name comes from the ID in its header, not from the source file name;
                // the true argument to Copy only matters when forceOverWrite is set.
                if (forceOverWrite || !File.Exists(destPath))
                {
                    File.Copy(file, destPath, true);
                }
            }
        }

        /// <summary>
        /// ユーザーフォルダのセットファイルを全て削除する(工場出荷状態へ戻す)。成功時は""、失敗時はエラー文字列
        /// </summary>
        public string ClearCustomFolder()
        {
            try
            {
                // Passing false means a missing folder gives an empty list instead of being
                // created.
                foreach (string file in GetCustomStandardSetFiles(false))
                {
                    File.Delete(file);
                }
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
            // Skipped on failure, so the list can still hold sets whose files were already deleted
            // before the error.
            StandardSetList.Clear();
            return "";
        }

        public void AddStandardSet(_2xStandardSetData standardSet)
        {
            StandardSetList.Add(standardSet);
        }

        /// <summary>
        /// 使われていない最小のカスタムセットID(0～99)。空きが無ければ -1。
        /// 削除予定のセットのIDも、ファイルが消えるまでは使わない
        /// </summary>
        public int GetNewStandardSetID()
        {
            // Marked-for-deletion sets are still in the list and still count as taken. For
            // example, with sets 0, 1 and 3 present, the result is 2.
            for (int id = 0; id < MAX_CUSTOM_SET_ID; id++)
            {
                if (!StandardSetList.Any(set => set.StandardSetID == id))
                {
                    return id;
                }
            }
            return -1;
        }

        public _2xStandardSetData GetStandardSetFromSetID(int setID)
        {
            // Returns null for an unknown ID and also for an ID whose set is only marked for
            // deletion.
            return StandardSetList.FirstOrDefault(set => set.StandardSetID == setID && !set.HasDeleted);
        }

        /// <summary>
        /// 削除予定でないセットの数
        /// </summary>
        public int CountActiveSet()
        {
            return StandardSetList.Count(set => !set.HasDeleted);
        }

        /// <summary>
        /// 削除予定にする。ファイルは終了時の保存(DeleteFromList)で消す
        /// </summary>
        public void DeleteTemporarilyFromList(_2xStandardSetData standardSet)
        {
            standardSet.HasDeleted = true;
        }

        /// <summary>
        /// 一覧から外し、セットファイルを削除する
        /// </summary>
        public void DeleteFromList(_2xStandardSetData standardSet)
        {
            StandardSetList.Remove(standardSet);
            if (File.Exists(standardSet.StandardSetFilePath))
            {
                File.Delete(standardSet.StandardSetFilePath);
            }
        }
    }
}
