/*
 * Moves standard data in and out of a ZIP package that holds exactly one entry, Standard.xml.
 * Every path runs through one temporary file inside a per-process temp folder. To export a
 * selection, SaveSelectionStandardFile writes that file, then getStandardExportData zips it into a
 * byte array and deletes it. ExportAll writes the file itself inside getStandardExportData. Import
 * extracts a package into the same folder, so the file ends up at GetTemporaryStandardFilePath for
 * the caller to read. Each method reports errors as a message string rather than throwing.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using static caDiy3D.caDiy3D_ExportImportStandardDataInfo;

namespace caDiy3D
{
    /// <summary>
    /// 規格ファイル(*.cadiy_std)のエクスポート・インポート。
    /// パッケージは規格ファイル(_2xStandardFile の XML)1つを収めた ZIP。
    /// 書き出す規格も読み込んだ規格も一時フォルダの同じファイル(GetTemporaryStandardFilePath)を経由する
    /// </summary>
    public static class _2xStandardExportImport
    {
        public const string EXTENISION_FILE_EXPORT_IMPORT = ".cadiy_std";
        private const string TEMPORARY_FOLDER = "cadiy_std";
        private const string STANDARD_FILE_NAME = "Standard.xml";

        private static string GetTemporaryFolder()
        {
            // The process ID in the folder name keeps two running copies of the program from
            // sharing one temporary Standard.xml.
            return Path.Combine(_2xUtility.TempPath, TEMPORARY_FOLDER + "_" + Process.GetCurrentProcess().Id.ToString());
        }

        public static string GetTemporaryStandardFilePath()
        {
            return Path.Combine(GetTemporaryFolder(), STANDARD_FILE_NAME);
        }

        /// <summary>
        /// エクスポート画面で選択された規格を一時規格ファイルへ保存する(選択エクスポートの前に呼ぶ)。
        /// 成功時は""、失敗時はエラー文字列
        /// </summary>
        public static string SaveSelectionStandardFile(List<CadiyStdExportImportData> selectedData, _2xStandardSetData stdSetData)
        {
            _2xStandardManager manager = new _2xStandardManager();
            foreach (CadiyStdExportImportData data in selectedData)
            {
                // Each item is placed in the manager list for its standard type; types not listed
                // in the switch are skipped without error.
                switch (data.StandardType)
                {
                    case StandardType.eStandardTypeLumber: manager.ListLumber.Add((_2xStandard)data.StandardData); break;
                    case StandardType.eStandardTypePineBoard: manager.ListPineBoard.Add((_2xStandard)data.StandardData); break;
                    case StandardType.eStandardTypePlywood: manager.ListPlywood.Add((_2xStandard)data.StandardData); break;
                    case StandardType.eStandardTypeCylinder: manager.ListCylinder.Add((_2xStandard)data.StandardData); break;
                    case StandardType.eStandardTypeRoundBoard: manager.ListRoundBoard.Add((_2xStandard)data.StandardData); break;
                    case StandardType.eStandardTypeDiyMaterial: manager.ListDiyMaterial.Add((DiyMaterialInfo)data.StandardData); break;
                    case StandardType.eStandardTypePolygon: manager.ListOtherObject.Add((_2xStandardInportModel)data.StandardData); break;
                }
            }
            try
            {
                Directory.CreateDirectory(GetTemporaryFolder());
                manager.updateStandardSetFileData();
                manager.SaveFile(GetTemporaryStandardFilePath(), stdSetData.StandardSetName, stdSetData.StandardSetID);
            }
            catch (Exception ex)
            {
                // Any failure creating the folder or writing the file comes back as its message;
                // an empty string means success.
                return ex.Message;
            }
            return "";
        }

        /// <summary>
        /// パッケージのバイト列を作る。ExportAll はセット全体、選択エクスポートは SaveSelectionStandardFile で保存した規格。
        /// 失敗時は result_text にエラー文字列を入れ、空の配列を返す
        /// </summary>
        public static byte[] getStandardExportData(out string result_text, eExportType exportType, _2xStandardSetData stdSetData)
        {
            result_text = "";
            string stdFilePath = GetTemporaryStandardFilePath();
            try
            {
                // Only ExportAll writes the file here. For a selection export the file must
                // already exist from SaveSelectionStandardFile, otherwise CreateEntryFromFile
                // throws and the message goes into result_text.
                if (exportType == eExportType.ExportAll)
                {
                    Directory.CreateDirectory(GetTemporaryFolder());
                    _2xStandardManager manager = stdSetData.StandardSetDataManager;
                    manager.UpdateSetNameAndID(stdSetData);
                    manager.updateStandardSetFileData();
                    manager.SaveFile(stdFilePath, stdSetData.StandardSetName, stdSetData.StandardSetID);
                }

                using (MemoryStream package = new MemoryStream())
                {
                    // leaveOpen is true so the MemoryStream is still usable after the archive is
                    // disposed. Disposing the archive is what writes the ZIP's central directory,
                    // so the bytes are only complete after this using block ends.
                    using (ZipArchive archive = new ZipArchive(package, ZipArchiveMode.Create, true))
                    {
                        archive.CreateEntryFromFile(stdFilePath, STANDARD_FILE_NAME);
                    }
                    // 選択内容が次回のエクスポートに残らないよう一時ファイルは消す
                    File.Delete(stdFilePath);
                    // Runs after the archive is closed, so the returned bytes form a complete ZIP.
                    return package.ToArray();
                }
            }
            catch (Exception ex)
            {
                result_text = ex.Message;
                // An empty array together with a non-empty result_text is the failure signal; the
                // temporary file may still exist in this case.
                return new byte[] { };
            }
        }

        /// <summary>
        /// パッケージを一時フォルダへ展開する。成功時は""(規格ファイルは GetTemporaryStandardFilePath)、失敗時はエラー文字列
        /// </summary>
        public static string StdImportProcess(string loadFilePath, bool isOverwrite)
        {
            try
            {
                Directory.CreateDirectory(GetTemporaryFolder());
                using (ZipArchive archive = ZipFile.OpenRead(loadFilePath))
                {
                    // Rejects a package that has no Standard.xml before anything is extracted; the
                    // exception message is the missing entry name.
                    if (archive.GetEntry(STANDARD_FILE_NAME) == null)
                    {
                        throw new InvalidDataException(STANDARD_FILE_NAME);
                    }
                    // Every entry in the package is extracted, not only Standard.xml. When
                    // isOverwrite is false and a file of the same name already exists in the
                    // folder, extraction throws and that message is returned.
                    archive.ExtractToDirectory(GetTemporaryFolder(), isOverwrite);
                }
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
            return "";
        }
    }
}
