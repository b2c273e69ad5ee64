/*
 * Holds one standard set: its ID, name, file path, kind and state flags, plus the manager that
 * holds its standards. LoadSetData reads the set file into a new manager and swaps it in only on
 * success. SaveSetData writes the name and ID into the current manager before saving it to the
 * file.
 */
using System;
using System.IO;

namespace caDiy3D
{
    /// <summary>
    /// 規格セット1件分の情報(セットID・セット名・ファイル・規格データ)
    /// </summary>
    public class _2xStandardSetData
    {
        public _2xStandardManager StandardSetDataManager { get; set; }
        // 0～99:カスタムセット、100以上:プリセット、-1:コンボボックスの「新規セット」項目
        public int StandardSetID { get; set; }
        public string StandardSetName { get; set; }
        public string StandardSetFilePath { get; set; }
        public StandardSetType TypeStandardSet { get; set; }

        public bool IsLoaded { get; set; }
        public bool IsEdited { get; set; }
        public bool HasSaved { get; set; }
        // 削除予定(終了時の保存でファイルを削除する)
        public bool HasDeleted { get; set; }

        /// <summary>
        /// Starts with ID -1 and empty name and path, which are the same values as the combo box's
        /// "new set" item until a caller assigns real ones.
        /// </summary>
        public _2xStandardSetData()
        {
            StandardSetDataManager = new _2xStandardManager();
            StandardSetID = -1;
            StandardSetName = "";
            StandardSetFilePath = "";
            TypeStandardSet = StandardSetType.CustomStandard;
        }

        /// <summary>
        /// セットファイルを読み込む。成功時は""、失敗時はエラー文字列(それまでの規格データは残る)
        /// </summary>
        public string LoadSetData()
        {
            return LoadSetData(StandardSetFilePath);
        }

        public string LoadSetData(string filePath)
        {
            // Loading goes into a separate manager so that a failed read leaves
            // StandardSetDataManager unchanged.
            _2xStandardManager manager = new _2xStandardManager();
            string result;
            try
            {
                result = manager.LoadFile(filePath);
            }
            catch (Exception ex)
            {
                // LoadFile reads the version before its own try, so a broken file throws here.
                result = ex.Message;
            }
            if (!String.IsNullOrEmpty(result))
            {
                return result;
            }
            // Reached only when LoadFile returned an empty string and did not throw.
            StandardSetDataManager = manager;
            return "";
        }

        /// <summary>
        /// セット名・IDと共にセットファイルへ保存する。成功時は""、失敗時はエラー文字列
        /// </summary>
        public string SaveSetData()
        {
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(StandardSetFilePath));
                // The set name and ID are pushed into the manager before its file data is
                // refreshed and saved, so the file records the current name and ID.
                StandardSetDataManager.UpdateSetNameAndID(this);
                StandardSetDataManager.updateStandardSetFileData();
                StandardSetDataManager.SaveFile(StandardSetFilePath, StandardSetName, StandardSetID);
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
            return "";
        }

        // コンボボックスの表示名
        public override string ToString()
        {
            return StandardSetName;
        }
    }
}
