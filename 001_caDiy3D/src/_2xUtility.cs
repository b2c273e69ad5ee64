/*
 * Static helpers shared across the application: WPF text measurement and UI tricks, sorting of
 * model objects into material and cut lists, quaternion-to-Euler conversion, tube material
 * properties and weight, file hashing, folder paths and license checks. LicenseCheckError and
 * LicenseUpdateCheckError both query seven values from caDIYCtl for one ID and key. They compare
 * those values with the OK_VAL constants in a fixed order for each version and build a user
 * message through checkLicenseWrongMsg, checkUpdLicenseWrongMsg or checkLicenseCommonError; an
 * empty string means the license is accepted. UserAppDataPath and MyDocumentsPath are shared state
 * that must be set before the path helpers that combine them run.
 */
using OpenTK;
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;

namespace caDiy3D
{
	public static class _2xUtility
	{ 
		/// <summary>
		/// Expected results of the seven caDIYCtl queries; each license check below compares one
		/// query result against one of these values.
		/// </summary>
		public const int OK_VAL_V1 = 13;
		public const int OK_VAL_V1_TO_PLUS = 3221;
		public const int OK_VAL_PLUS = 2657;
		public const int OK_VAL_PLUS_TO_CROSS = 7190;
		public const int OK_VAL_CROSS = 1288;
		public const int OK_VAL_PLUS_CP = 6396;
		public const int OK_VAL_CROSS_CP = 5323;
		/// <summary>
		/// インストール版の番号 (ProductMajorPart と同じ値)
		/// </summary>
		public enum INSTALL_VERSION { VERSIOIN_1 = 1, VERSIOIN_2, VERSIOIN_3 }

		#region DLL START 
		/// <summary>
		/// The wininet call returns false when the system reports no connection; both
		/// IsNetworkAvailable overloads depend only on this return value and ignore the flags
		/// written to Description.
		/// </summary>
		[System.Runtime.InteropServices.DllImport("wininet.dll")]
		private extern static bool InternetGetConnectedState(out int Description, int ReservedValue);
		#endregion DLL END

		#region properyty
		/// <summary>
		/// Must be assigned before GetSettingPath runs, because Path.Combine throws
		/// ArgumentNullException on a null part.
		/// </summary>
		public static string UserAppDataPath { get; set; }
		public static string TempPath { get; set; }
		/// <summary>
		/// Read by GetSoftWorkingFolder and GetSoftExportDataFolder, so it too must be set before
		/// either is called.
		/// </summary>
		public static string MyDocumentsPath { get; set; }
		public static string SquareMeter = "m²";
		#endregion

		#region =================  textbox  ================= 
		/// <summary>
		/// 获取文本框的字体类型
		/// </summary>
		/// <param name="tb"></param>
		/// <returns></returns>
		public static System.Windows.Media.Typeface GetTypeface(System.Windows.Controls.TextBlock tb)
		{
			// Font size is not part of a Typeface, so callers pass the TextBlock's FontSize to
			// MeasureString separately.
			return new System.Windows.Media.Typeface(tb.FontFamily,
			tb.FontStyle,
			tb.FontWeight,
			tb.FontStretch);
		}

		/// <summary>
		/// 计算文本框里字符大小
		/// </summary>
		/// <param name="text"></param>
		/// <param name="fontSize"></param>
		/// <param name="typeFace"></param>
		/// <returns></returns>
		public static System.Windows.Size MeasureString(string text, double fontSize, System.Windows.Media.Typeface typeFace)
		{
			// The brush is only required by the FormattedText constructor and does not change the
			// measured size; width and height come back in device-independent units for the
			// current culture, laid out left to right.
			FormattedText ft = new FormattedText(
				text,
				System.Globalization.CultureInfo.CurrentCulture,
				System.Windows.FlowDirection.LeftToRight,
				typeFace,
				fontSize,
				Brushes.Black);

			return new Size(ft.Width, ft.Height);
		}
		#endregion

		#region =================  MaterialForListView  ================= 
		/// <summary>
		/// 材料清单化対象判定
		/// </summary>
		/// <param name="model"></param>
		/// <returns></returns>
		public static bool IsMaterialModel(_2xObject model)
		{
			// Dimension, protractor, comment, screw and picture objects are kept out of the
			// material list; every other model type is included.
			if (model.ModelType == ModelType.eModelTypeDimension ||
				model.ModelType == ModelType.eModelTypeProtractor ||
				model.ModelType == ModelType.eModelTypeComment ||
				model.ModelType == ModelType.eModelTypeScrew ||
				model.ModelType == ModelType.eModelTypePicture)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// materialをcutlist化対象判定
		/// </summary>
		/// <param name="model"></param>
		/// <returns></returns>
		public static bool IsCutListBoolean(_2xObject model)
		{
			// Only boolean results are filtered: any non-boolean model returns true, and a boolean
			// built from a DIY material or a polygon returns false.
			_2xBoolean boolModel = model as _2xBoolean;
			if (boolModel != null)
			{
				if (boolModel.OriginalModelType == ModelType.eModelTypeDiyMaterial ||
					boolModel.OriginalModelType == ModelType.eModelTypePolygon)
				{
					return false;
				}
			}
			return true;
		}
		#endregion

		public static void DoEvents()
		{
			// Runs the dispatcher in a nested frame until all queued work with priority above
			// Background has been processed, then returns; it must be called on a thread that owns
			// a dispatcher.
			DispatcherFrame frame = new DispatcherFrame();
			var callback = new DispatcherOperationCallback((obj) =>
			{
				((DispatcherFrame)obj).Continue = false;
				return null;
			});

			// The callback is queued at Background priority, so it runs after pending input and
			// render work and only then clears Continue, which ends the PushFrame loop.
			Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Background, callback, frame);
			Dispatcher.PushFrame(frame);
		}

		public static void PerformClick(this Button button)
		{
			if (button == null)
				throw new ArgumentNullException(nameof(button));

			if (button.IsEnabled)
			{
				// Invoking through the automation peer raises the button's Click as a user press
				// would; a disabled button is skipped without any error.
				var peer = new ButtonAutomationPeer(button);
				var provider = (IInvokeProvider)peer;

				provider.Invoke();
			}
		}

		public static System.Windows.Point GetDpiScaleFactor(this System.Windows.Media.Visual visual)
		{
			if (visual == null)
			{
				return new System.Windows.Point(1.0, 1.0);
			}

			// The device transform's M11 and M22 are the horizontal and vertical scale, for
			// example 1.5 at 144 DPI; a null visual, or one not yet attached to a presentation
			// source, yields 1.0 for both.
			System.Windows.PresentationSource source = PresentationSource.FromVisual(visual);

			if (source != null &&
				source.CompositionTarget != null)
			{
				return new System.Windows.Point(
					source.CompositionTarget.TransformToDevice.M11,
					source.CompositionTarget.TransformToDevice.M22);
			}
			else
			{
				return new System.Windows.Point(1.0, 1.0);
			}
		}

		public static String getSoftRootFolder()
		{
			string appPath = System.Windows.Forms.Application.ExecutablePath;
			string softRootPath = Path.GetDirectoryName(appPath);
			return softRootPath;
		}

		public static string GetSettingPath()
		{
			string appPath = System.Windows.Forms.Application.ExecutablePath;
			string softName = Path.GetFileNameWithoutExtension(appPath);
			// The settings file is named after the executable without its extension, so Tool.exe
			// reads Tool.config in UserAppDataPath.
			string settingPath = Path.Combine(UserAppDataPath, softName + ".config");
			return settingPath;
		}

		/// Quaternion->Euler(3Ar) YZX
		public static Vector3 QuaternionToEulerAngleYzx(Quaternion r)
		{
			float x = r.X;
			float y = r.Y;
			float z = r.Z;
			float w = r.W;

			float xx = x * x;
			float yy = y * y;
			float zz = z * z;
			float xy = x * y;
			float xz = x * z;
			float yz = y * z;
			float wx = w * x;
			float wy = w * y;
			float wz = w * z;

			// These are entries of the rotation matrix built from the quaternion's products; the
			// branches below read the angles out of them in degrees.
			float m11 = 1.0f - 2.0f * yy - 2.0f * zz;
			float m21 = 2.0f * xy + 2.0f * wz;
			float m31 = 2.0f * xy - 2.0f * wz;
			float m12 = 1.0f - 2.0f * xx - 2.0f * zz;
			float m22 = 2.0f * xz + 2.0f * wy;
			float m32 = 2.0f * yz - 2.0f * wx;
			float m13 = 1.0f - 2.0f * xx - 2.0f * yy;

			float ax, ay, az;
			// Rounding to five decimals sends values within float noise of ±1 to this fixed
			// branch, where Asin is at its limit; here ay is fixed at 0 and only az is recovered.
			if (Math.Round(m32, 5) == 1.0)
			{
				ax = -90.0f;
				ay = 0.0f;
				az = (float)Math.Atan2(m31, m11) * 180.0f / (float)Math.PI;
			}
			else if (Math.Round(m32, 5) == -1.0)
			{
				ax = 90.0f;
				ay = 0.0f;
				az = (float)Math.Atan2(m31, m11) * 180.0f / (float)Math.PI;
			}
			else
			{
				// For the identity quaternion (0,0,0,1), m32 is 0, m22 is 0, m13 is 1, m21 is 0
				// and m12 is 1, so all three angles are 0.
				ax = (float)Math.Asin(-m32) * 180.0f / (float)Math.PI;
				ay = (float)Math.Atan2(m22, m13) * 180.0f / (float)Math.PI;
				az = (float)Math.Atan2(m21, m12) * 180.0f / (float)Math.PI;
			}

			return new Vector3(ax, ay, az);
		}

		/// Quaternion->Euler(3Ar) ZXY
		public static Vector3 QuaternionToEulerAngleXyz(Quaternion r)
		{
			float x = r.X;
			float y = r.Y;
			float z = r.Z;
			float w = r.W;

			float xx = x * x;
			float yy = y * y;
			float zz = z * z;
			float xy = x * y;
			float xz = x * z;
			float yz = y * z;
			float wx = w * x;
			float wy = w * y;
			float wz = w * z;

			// Same scheme as QuaternionToEulerAngleYzx with different matrix terms, but here the
			// Asin angle is az and the degenerate branches fix az at ±90.
			float m11 = 1.0f - 2.0f * yy - 2.0f * xx;
			float m21 = 2.0f * yz + 2.0f * wx;
			float m31 = 2.0f * yz - 2.0f * wx;
			float m12 = 1.0f - 2.0f * xx - 2.0f * zz;
			float m22 = 2.0f * xz + 2.0f * wy;
			float m32 = 2.0f * xy - 2.0f * wz;
			float m13 = 1.0f - 2.0f * zz - 2.0f * yy;

			float ax, ay, az;
			// When m32 rounds to ±1, ay is forced to 0 and ax absorbs the remaining rotation from
			// atan2(m31, m11).
			if (Math.Round(m32, 5) == 1.0)
			{
				ax = (float)Math.Atan2(m31, m11) * 180.0f / (float)Math.PI;
				ay = 0.0f;
				az = -90.0f;
			}
			else if (Math.Round(m32, 5) == -1.0)
			{
				ax = (float)Math.Atan2(m31, m11) * 180.0f / (float)Math.PI;
				ay = 0.0f;
				az = 90.0f;
			}
			else
			{
				ax = (float)Math.Atan2(m21, m12) * 180.0f / (float)Math.PI;
				ay = (float)Math.Atan2(m22, m13) * 180.0f / (float)Math.PI;
				az = (float)Math.Asin(-m32) * 180.0f / (float)Math.PI;
			}

			return new Vector3(ax, ay, az);
		}

		public static Boolean floatEqual(float a, float b, float threshold = 0.00001f)
		{
			// The threshold is inclusive, so a difference exactly equal to it still counts as
			// equal; a NaN difference fails the > test, so NaN inputs also return true.
			if (Math.Abs(a - b) > threshold)
			{
				return false;
			}
			return true;
		}
		public static string LicenseCheckError(string strLicenseID, string strLicenseKey, int app_ver_no)
		{
			String ret = String.Empty;

			String strInstalledVersion = caDiy3D.Properties.Resources._2xUtility_InstallVersion;
			String strSelectErrVersion = String.Empty;
			String strBaseSoftware = String.Empty;
			String strTimeLimitSoftware = String.Empty;

			// The resource string takes the installed product name as its {0}; any number other
			// than 1 or 2 is named as the -X product.
			if (app_ver_no == (int)INSTALL_VERSION.VERSIOIN_1)
			{
				strInstalledVersion = String.Format(strInstalledVersion, "caDIY3D");
			}
			else if (app_ver_no == (int)INSTALL_VERSION.VERSIOIN_2)
			{
				strInstalledVersion = String.Format(strInstalledVersion, "caDIY3D+");
			}
			else
			{
				strInstalledVersion = String.Format(strInstalledVersion, "caDIY3D-X");
			}

			// All seven queries run before any branching, even when the first one would be enough
			// to accept the license.
			caDiy3D.caDIYCtl _caDIYCtl = new caDIYCtl();
			int iCadiyVer = _caDIYCtl.Get_caDIY(strLicenseID, strLicenseKey);
			int iPlusVer = _caDIYCtl.Get_caDIY_Double(strLicenseID, strLicenseKey);
			int iCrossVer = _caDIYCtl.Get_caDIY_Triple(strLicenseID, strLicenseKey);
			int iPlusVerCP = _caDIYCtl.Get_caDIY_Double_Hit(strLicenseID, strLicenseKey);
			int iCrossVerCP = _caDIYCtl.Get_caDIY_Triple_Score(strLicenseID, strLicenseKey);
			int iUpgwCAD = _caDIYCtl.Get_caDIY_Add(strLicenseID, strLicenseKey);
			int iUpgwPtoC = _caDIYCtl.Get_caDIY_Multi(strLicenseID, strLicenseKey);

			// The first matching query wins, so the order of these else-if tests decides which
			// message is shown when a key matches more than one value.
			if (app_ver_no == (int)INSTALL_VERSION.VERSIOIN_1)
			{
				if (iCadiyVer == OK_VAL_V1) // Ver1
				{
					return string.Empty;
				}
				else if (iPlusVer == OK_VAL_PLUS)
				{
					strSelectErrVersion = "caDIY3D+";
				}
				else if (iCrossVer == OK_VAL_CROSS)
				{
					strSelectErrVersion = "caDIY3D-X";
				}
				else if (iUpgwCAD == OK_VAL_V1_TO_PLUS)
				{
					strBaseSoftware = "caDIY3D";
					strSelectErrVersion = "caDIY3D+";
				}
				else if (iUpgwPtoC == OK_VAL_PLUS_TO_CROSS)
				{
					strBaseSoftware = "caDIY3D+";
					strSelectErrVersion = "caDIY3D-X";
				}
				else if (iPlusVerCP == OK_VAL_PLUS_CP)
				{
					strTimeLimitSoftware = "caDIY3D+";
					strSelectErrVersion = "caDIY3D+";
				}
				else if (iCrossVerCP == OK_VAL_CROSS_CP)
				{
					strTimeLimitSoftware = "caDIY3D-X";
					strSelectErrVersion = "caDIY3D-X";
				}
				else
				{
					// No query matched, so the message is about the input itself: invalid
					// characters in the ID or key, or a general authentication failure.
					return checkLicenseCommonError(strLicenseID, strLicenseKey);
				}
				// Arguments are positional: the callee's strUpgFrom receives strBaseSoftware and
				// its strBaseSoftware receives strSelectErrVersion. A Plus match here reaches the
				// callee's third branch and names caDIY3D+ twice.
				return checkLicenseWrongMsg(strInstalledVersion, strBaseSoftware, strSelectErrVersion, strTimeLimitSoftware);
			}
			else if (app_ver_no == (int)INSTALL_VERSION.VERSIOIN_2)
			{
				// Besides the Plus license itself, the Plus time-limited key and the V1-to-Plus
				// upgrade key are also accepted, but only after the checks that point to another
				// product have failed.
				if (iPlusVer == OK_VAL_PLUS) // Plus
				{
					return string.Empty;
				}
				else if (iCadiyVer == OK_VAL_V1)
				{
					strSelectErrVersion = "caDIY3D";
				}
				else if (iCrossVer == OK_VAL_CROSS)
				{
					strSelectErrVersion = "caDIY3D-X";
				}
				else if (iUpgwPtoC == OK_VAL_PLUS_TO_CROSS)
				{
					strBaseSoftware = "caDIY3D+";
					strSelectErrVersion = "caDIY3D-X";
				}
				else if (iCrossVerCP == OK_VAL_CROSS_CP)
				{ 
					strTimeLimitSoftware = "caDIY3D-X";
					strSelectErrVersion = "caDIY3D-X";
				}
				else if (iPlusVerCP == OK_VAL_PLUS_CP) // valid
				{ 
					return string.Empty;
				}
				else if (iUpgwCAD == OK_VAL_V1_TO_PLUS) // valid
				{
					return string.Empty;
				}
				else
				{
					return checkLicenseCommonError(strLicenseID, strLicenseKey);
				}

				return checkLicenseWrongMsg(strInstalledVersion, strBaseSoftware, strSelectErrVersion, strTimeLimitSoftware);
			}
			else if (app_ver_no == (int)INSTALL_VERSION.VERSIOIN_3)
			{
				// The -X build accepts its own key, its time-limited key and the Plus-to-X upgrade
				// key; keys for caDIY3D or Plus produce a wrong-version message.
				if (iCrossVer == OK_VAL_CROSS) // Cross
				{
					return string.Empty;
				}
				else if (iCadiyVer == OK_VAL_V1)
				{
					strSelectErrVersion = "caDIY3D";
				}
				else if (iPlusVer == OK_VAL_PLUS)
				{
					strSelectErrVersion = "caDIY3D+";
				}
				else if (iPlusVerCP == OK_VAL_PLUS_CP)
				{
					strSelectErrVersion = "caDIY3D+";
					strTimeLimitSoftware = "caDIY3D+";
				}
				else if (iUpgwCAD == OK_VAL_V1_TO_PLUS)
				{
					strSelectErrVersion = "caDIY3D+";
					strBaseSoftware = "caDIY3D";
				}
				else if (iCrossVerCP == OK_VAL_CROSS_CP) //valid
				{ 
					return string.Empty;
				}
				else if (iUpgwPtoC == OK_VAL_PLUS_TO_CROSS) // valid
				{ 
					return string.Empty;
				}
				else
				{
					return checkLicenseCommonError(strLicenseID, strLicenseKey);
				}
				return checkLicenseWrongMsg(strInstalledVersion, strBaseSoftware, strSelectErrVersion, strTimeLimitSoftware);
			}

			// An app_ver_no outside 1 to 3 matches no branch and returns an empty string.
			return ret;
		}

		public static string LicenseUpdateCheckError(string strLicenseID, string strLicenseKey, int inst_ver_no, int upd_ver_no)
		{
			String ret = String.Empty;

			String strInstalledVersion = caDiy3D.Properties.Resources._2xUtility_InstallVersion;
			String strApprovalInfo = caDiy3D.Properties.Resources._2xUtility_ApprovalInfo;
			String strBaseSoftware = String.Empty;
			String strTimeLimitSoftware = String.Empty;
			String strUpdateFrom = String.Empty;

			if (inst_ver_no == (int)INSTALL_VERSION.VERSIOIN_2)
			{
				strInstalledVersion = String.Format(strInstalledVersion, "caDIY3D+");
			}
			else
			{
				strInstalledVersion = String.Format(strInstalledVersion, "caDIY3D-X");
			}

			// The approval line names the product being updated to: 1 gives Ver1 and any other
			// value gives Ver2.
			if (upd_ver_no == (int)INSTALL_VERSION.VERSIOIN_1)
			{
				strApprovalInfo = String.Format(strApprovalInfo, "caDIY3D(Ver1)");
			}
			else
			{
				strApprovalInfo = String.Format(strApprovalInfo, "caDIY3D+(Ver2)");
			}

			caDiy3D.caDIYCtl _caDIYCtl = new caDIYCtl();
			int iCadiyVer = _caDIYCtl.Get_caDIY(strLicenseID, strLicenseKey);
			int iPlusVer = _caDIYCtl.Get_caDIY_Double(strLicenseID, strLicenseKey);
			int iCrossVer = _caDIYCtl.Get_caDIY_Triple(strLicenseID, strLicenseKey);
			int iPlusVerCP = _caDIYCtl.Get_caDIY_Double_Hit(strLicenseID, strLicenseKey);
			int iCrossVerCP = _caDIYCtl.Get_caDIY_Triple_Score(strLicenseID, strLicenseKey);
			int iUpgwCAD = _caDIYCtl.Get_caDIY_Add(strLicenseID, strLicenseKey);
			int iUpgwPtoC = _caDIYCtl.Get_caDIY_Multi(strLicenseID, strLicenseKey);

			// The character check runs only after the seven queries, so the queries also receive
			// IDs and keys that are then rejected here.
			if (existChinessCharacter(strLicenseID))
			{
				return caDiy3D.Properties.Resources._2xUtility_InvalidCharacters_ID;
			}

			if (existChinessCharacter(strLicenseKey))
			{
				return caDiy3D.Properties.Resources._2xUtility_InvalidCharacters_Key;
			}

			// A key that matches none of these tests leaves all three strings empty, so
			// checkUpdLicenseWrongMsg returns empty and the Ver1-to-Ver2 upgrade message is
			// returned instead.
			if (upd_ver_no == (int)INSTALL_VERSION.VERSIOIN_1)
			{
				if (iPlusVer == OK_VAL_PLUS)
				{
					strUpdateFrom = "caDIY3D+";
				}
				else if (iCrossVer == OK_VAL_CROSS)
				{
					strUpdateFrom = "caDIY3D-X";
				}
				else if (iUpgwCAD == OK_VAL_V1_TO_PLUS)
				{
					strBaseSoftware = "caDIY3D";
					strUpdateFrom = "caDIY3D+";
				}
				else if (iUpgwPtoC == OK_VAL_PLUS_TO_CROSS)
				{
					strBaseSoftware = "caDIY3D+";
					strUpdateFrom = "caDIY3D-X";
				}
				else if (iPlusVerCP == OK_VAL_PLUS_CP)
				{
					strTimeLimitSoftware = "caDIY3D+";
					strUpdateFrom = "caDIY3D+";
				}
				else if (iCrossVerCP == OK_VAL_CROSS_CP)
				{
					strTimeLimitSoftware = "caDIY3D-X";
					strUpdateFrom = "caDIY3D-X";
				}

				// Positional mapping: strApprovalInfo fills the callee's strUpdateFrom,
				// strBaseSoftware fills strUpgFrom, and strUpdateFrom fills strBaseSoftware. A
				// V1-to-Plus key gives upgrade text for caDIY3D to caDIY3D+.
				ret = checkUpdLicenseWrongMsg(strInstalledVersion, strApprovalInfo, strBaseSoftware, strUpdateFrom, strTimeLimitSoftware);
				if (String.IsNullOrEmpty(ret))
				{
					return caDiy3D.Properties.Resources._2xUtility_UPG_Ver1_Ver2;
				}
				else
				{
					return ret;
				}
			}
			else if (upd_ver_no == (int)INSTALL_VERSION.VERSIOIN_2)
			{
				// Same scheme for updating to Ver2; when no wrong-license message is built, the
				// generic upgrade message is returned.
				if (iCadiyVer == OK_VAL_V1)
				{
					strUpdateFrom = "caDIY3D";
				}
				else if (iCrossVer == OK_VAL_CROSS)
				{
					strUpdateFrom = "caDIY3D-X";
				}
				else if (iUpgwPtoC == OK_VAL_PLUS_TO_CROSS)
				{
					strBaseSoftware = "caDIY3D+";
					strUpdateFrom = "caDIY3D-X";
				}
				else if (iPlusVerCP == OK_VAL_PLUS_CP)
				{
					strTimeLimitSoftware = "caDIY3D+";
					strUpdateFrom = "caDIY3D+";
				}
				else if (iCrossVerCP == OK_VAL_CROSS_CP)
				{
					strTimeLimitSoftware = "caDIY3D-X";
					strUpdateFrom = "caDIY3D-X";
				}

				ret = checkUpdLicenseWrongMsg(strInstalledVersion, strApprovalInfo, strBaseSoftware, strUpdateFrom, strTimeLimitSoftware);
				if (String.IsNullOrEmpty(ret))
				{
					return caDiy3D.Properties.Resources.RegistWindow_MsgUpgrade;
				}
				else
				{
					return ret;
				}
			}

			// An upd_ver_no other than 1 or 2 returns an empty string after the character checks.
			return ret;
		}

		private static string checkLicenseWrongMsg(String strInstalledVersion, String strUpgFrom, String strBaseSoftware, String strTimeLimitSoftware)
		{
			String strApprovalSoft = caDiy3D.Properties.Resources._2xUtility_ApprovalSoft;
			String strSoftVersionInfo = caDiy3D.Properties.Resources._2xUtility_SoftVersionInfo;
			String strUpgradeMsg = caDiy3D.Properties.Resources._2xUtility_UPG_Common;
			String strTimelimitMsg = caDiy3D.Properties.Resources._2xUtility_TimeLimitLicense;
			String msg = string.Empty;

			// Priority is upgrade, then time limit, then plain version info; if all three inputs
			// are empty the result is an empty string. The approval line always names
			// strBaseSoftware, even in the time-limit branch.
			if (!String.IsNullOrEmpty(strUpgFrom))
			{
				msg = strInstalledVersion + Environment.NewLine + Environment.NewLine;
				msg += String.Format(strUpgradeMsg, strUpgFrom, strBaseSoftware) + Environment.NewLine;
				msg += String.Format(strApprovalSoft, strBaseSoftware);
			}
			else if (!String.IsNullOrEmpty(strTimeLimitSoftware))
			{
				msg = strInstalledVersion + Environment.NewLine + Environment.NewLine;
				msg += String.Format(strTimelimitMsg, strTimeLimitSoftware) + Environment.NewLine;
				msg += String.Format(strApprovalSoft, strBaseSoftware);
			}
			else if (!String.IsNullOrEmpty(strBaseSoftware))
			{
				msg = strInstalledVersion + Environment.NewLine + Environment.NewLine;
				msg += String.Format(strSoftVersionInfo, strBaseSoftware) + Environment.NewLine;
				msg += String.Format(strApprovalSoft, strBaseSoftware);
			}

			return msg;
		}

		private static string checkUpdLicenseWrongMsg(String strInstalledVersion, String strUpdateFrom, String strUpgFrom, String strBaseSoftware, String strTimeLimitSoftware)
		{
			String strApprovalSoft = caDiy3D.Properties.Resources._2xUtility_ApprovalSoft;
			String strSoftVersionInfo = caDiy3D.Properties.Resources._2xUtility_SoftVersionInfo;
			String strUpgradeMsg = caDiy3D.Properties.Resources._2xUtility_UPG_Common;
			String strTimelimitMsg = caDiy3D.Properties.Resources._2xUtility_TimeLimitLicense;
			String msg = String.Empty;

			// Same priority and lines as checkLicenseWrongMsg, with the approval-information text
			// inserted as a second header line.
			if (!String.IsNullOrEmpty(strUpgFrom))
			{
				msg = strInstalledVersion + Environment.NewLine + strUpdateFrom + Environment.NewLine + Environment.NewLine;
				msg += String.Format(strUpgradeMsg, strUpgFrom, strBaseSoftware) + Environment.NewLine;
				msg += String.Format(strApprovalSoft, strBaseSoftware);
			}
			else if (!String.IsNullOrEmpty(strTimeLimitSoftware))
			{
				msg = strInstalledVersion + Environment.NewLine + strUpdateFrom + Environment.NewLine + Environment.NewLine;
				msg += String.Format(strTimelimitMsg, strTimeLimitSoftware) + Environment.NewLine;
				msg += String.Format(strApprovalSoft, strBaseSoftware);
			}
			else if (!String.IsNullOrEmpty(strBaseSoftware))
			{
				msg = strInstalledVersion + Environment.NewLine + strUpdateFrom + Environment.NewLine + Environment.NewLine;
				msg += String.Format(strSoftVersionInfo, strBaseSoftware) + Environment.NewLine;
				msg += String.Format(strApprovalSoft, strBaseSoftware);
			}
			return msg;
		}

		private static string checkLicenseCommonError(string strID, string strKey)
		{
			// The ID is checked before the key, so when both contain rejected characters only the
			// ID message is returned.
			if (existChinessCharacter(strID))
			{
				return caDiy3D.Properties.Resources._2xUtility_InvalidCharacters_ID;
			}

			if (existChinessCharacter(strKey))
			{
				return caDiy3D.Properties.Resources._2xUtility_InvalidCharacters_Key;
			}

			return caDiy3D.Properties.Resources.RegistWindowmsgInputChkAuthentication;
		}

		public static Boolean CheckLicenseExpiryDate(string strID, FileVersionInfo app_ver)
		{
			// The ID is reduced to its date part by removing the edition word (Cross for a major
			// version of 3, Plus otherwise), then every asterisk and every CP.
			string strSoftVer = "Plus";
			if (app_ver.ProductMajorPart == (int)INSTALL_VERSION.VERSIOIN_3) { strSoftVer = "Cross";}

			string strChkID = strID.Replace(strSoftVer, "");
			strChkID = strChkID.Replace("*", "");
			strChkID = strChkID.Replace("CP", "");

			DateTime nowDate = DateTime.Now;
			DateTime chkDate = new DateTime();

			// This returns true when no date parses, or when the date lies a full day or more in
			// the past. TimeSpan.Days truncates toward zero, so a date 12 hours ago gives Days 0
			// and still returns false.
			if (DateTime.TryParse(strChkID, out chkDate))
			{
				TimeSpan ts = chkDate - nowDate;

				if (ts.Days >= 0)
				{
					return false;
				}
			}
			return true;
		}

		public static Boolean existChinessCharacter(String data)
		{
			bool ischinese = false;

			// The first character that is not accepted returns true; empty input returns false.
			// Accepted characters are codes up to 0xFF and parts of the half-width forms block.
			foreach (char c in data.ToCharArray())
			{
				bool isHalfWidth = (c <= (char)0x00ff) ||
					(c >= (char)0xff61) && (c <= (char)0xffdc) ||
					(c >= (char)0xffe8) && (c <= (char)0xffee);
				if (!isHalfWidth) // 半角文字以外
				{
					ischinese = true;
					break;
				}
				// Half-width katakana such as 0xFF71 passes the half-width test above but is
				// caught here, so it is rejected as well.
				if ((c >= (char)0x30a0) && (c <= (char)0x30ff) || // カタカナ
					(c >= (char)0x31f0) && (c <= (char)0x31ff) || // カタカナ拡張
					(c >= (char)0x3099) && (c <= (char)0x309c) ||
					(c >= (char)0xff65) && (c <= (char)0xff9f)) // 半角カタカナ
				{
					ischinese = true;
					break;
				}
			}
			return ischinese;
		}

		public static FileVersionInfo AppFileVersion()
		{
			// Reads version resources from the executing assembly's file; CheckLicenseExpiryDate
			// uses its ProductMajorPart to choose the edition word.
			string assemblyfile = System.Reflection.Assembly.GetExecutingAssembly().Location;

			FileVersionInfo fvi = FileVersionInfo.GetVersionInfo(assemblyfile);

			return fvi;

		}

		public static float GetTextRate(TextSize textSize)
		{
			float fTextRate = 0;

			// Large maps to 0.25 and Medium to 0.18; every other size, including values outside
			// the enum, falls back to 0.14.
			switch (textSize)
			{
				case TextSize.e_TextSizeLarge:
					fTextRate = 0.25f;
					break;

				case TextSize.e_TextSizeMedium:
					fTextRate = 0.18f;
					break;

				default:
					fTextRate = 0.14f;
					break;
			}
			return fTextRate;
		}

		public static bool IsNetworkAvailable(System.Windows.Window wnd)
		{
			// Shows a warning owned by wnd before returning false, so callers only need to stop on
			// false.
			if (!InternetGetConnectedState(out int desc, 0))
			{
				CustomMessageBox.Show
				(
				wnd,
				caDiy3D.Properties.Resources._2xUtilityNetworkErrorMsg,
				caDiy3D.Properties.Resources.mainmsgTtlConf,
				MessageBoxButton.OK,
				MessageBoxImage.Warning
				);
				return false;
			}
			return true;
		}
		public static string IsNetworkAvailable()
		{
			// Returns the same warning text instead of showing it, for callers that display
			// messages themselves; an empty string means connected.
			if (!InternetGetConnectedState(out int desc, 0))
			{
				return caDiy3D.Properties.Resources._2xUtilityNetworkErrorMsg;
			}
			return string.Empty;
		}


		/// Created for DIY TUBE
		public static float GetWeightDiyTubeMaterial(float density, float thickness, Vector3 size)
		{
			// Thickness and both sizes are scaled by 100 before the hollow-cylinder volume π·h·(r²
			// − (r − t)²) is multiplied by density.
			thickness *= 100;
			var height = size.Z * 100;
			var radius = (size.X * 100) / 2;

			// With size.X 0.5, size.Z 1, thickness 0.02 and density 7.8, the scaled values are r
			// 25, h 100, t 2, giving π·100·96 ≈ 30159, times 7.8 ≈ 235242.
			var m = Math.PI * height * (Math.Pow(radius, 2) - Math.Pow(radius - thickness, 2)) * density;

			return (float)m;
		}

		public static float GetDiyTubeMaterialDensity(DiyMaterialType diyMatType)
		{
			float density = 0;
			// Each standard tube type shares its density with its custom counterpart; unknown
			// types get 7.8, the same value as type 2.
			switch (diyMatType)
			{
				case DiyMaterialType.diyTubeMaterial1:
				case DiyMaterialType.diyTubeMaterialCustom1:
					density = 0.823f;
					break;

				case DiyMaterialType.diyTubeMaterial2:
				case DiyMaterialType.diyTubeMaterialCustom2:
					density = 7.8f;
					break;

				case DiyMaterialType.diyTubeMaterial3:
				case DiyMaterialType.diyTubeMaterialCustom3:
					density = 9.6f;
					break;

				case DiyMaterialType.diyTubeMaterial4:
				case DiyMaterialType.diyTubeMaterialCustom4:
					density = 8.4f;
					break;

				default:
					density = 7.8f;
					break;
			}
			return density;
		}

		public static OpenTK.Graphics.Color4 GetDiyTubeMaterialColor(DiyMaterialInfo diyMatinfo)
		{
			// Colors use the same pairing of standard and custom types; types 2 and 4 share one
			// gray, and unknown types get the same dark color as type 3.
			switch (diyMatinfo.Type)
			{
				case DiyMaterialType.diyTubeMaterial1:
				case DiyMaterialType.diyTubeMaterialCustom1:
					return new OpenTK.Graphics.Color4(0.4f, 0.4f, 0.5f, 1f);

				case DiyMaterialType.diyTubeMaterial2:
				case DiyMaterialType.diyTubeMaterialCustom2:
					return new OpenTK.Graphics.Color4(0.4f, 0.4f, 0.4f, 1f);

				case DiyMaterialType.diyTubeMaterial3:
				case DiyMaterialType.diyTubeMaterialCustom3:
					return new OpenTK.Graphics.Color4(0.1f, 0.1f, 0.1f, 1f);

				case DiyMaterialType.diyTubeMaterial4:
				case DiyMaterialType.diyTubeMaterialCustom4:
					return new OpenTK.Graphics.Color4(0.4f, 0.4f, 0.4f, 1f);

				default:
					return new OpenTK.Graphics.Color4(0.1f, 0.1f, 0.1f, 1f);
			}

		}

		public static float GetDiyTubeMaterialSpecular(DiyMaterialInfo diyMatinfo)
		{
			// Specular strength follows the same pairing; unknown types get 0, the same as type 1.
			switch (diyMatinfo.Type)
			{
				case DiyMaterialType.diyTubeMaterial1:
				case DiyMaterialType.diyTubeMaterialCustom1:
					return 0.0f;

				case DiyMaterialType.diyTubeMaterial2:
				case DiyMaterialType.diyTubeMaterialCustom2:
					return 0.5f;

				case DiyMaterialType.diyTubeMaterial3:
				case DiyMaterialType.diyTubeMaterialCustom3:
					return 0.3f;

				case DiyMaterialType.diyTubeMaterial4:
				case DiyMaterialType.diyTubeMaterialCustom4:
					return 0.5f;

				default:
					return 0.0f;
			}
		}

		public static string GetDiyMaterailSizeInfoForWoodConversion(Vector3 partsSize)
		{
			var x = partsSize.X;
			var y = partsSize.Y;
			// Only X and Y are formatted, joined by " x "; the Z size is ignored.
			var strSize = _2xMath.f1mmStrFullmm(x) + " x " + _2xMath.f1mmStrFullmm(y);
			return strSize;
		}

		public static string GetSHA256Checksum(string strFilePath)
		{
			using (FileStream stream = File.OpenRead(strFilePath))
			{
				// The result is the 32-byte hash as 64 uppercase hex characters, since
				// BitConverter's dashes are removed.
				System.Security.Cryptography.SHA256Managed sha = new System.Security.Cryptography.SHA256Managed();
				byte[] checksum = sha.ComputeHash(stream);
				return BitConverter.ToString(checksum).Replace("-", String.Empty);
			}
		}

		public static String GetSoftWorkingFolder()
		{
			string appPath = System.Windows.Forms.Application.ExecutablePath;
			string appFileName = Path.GetFileNameWithoutExtension(appPath);
			// The Model folder is only built as a path under MyDocumentsPath and the executable
			// name; it is not created here.
			String path = Path.Combine(MyDocumentsPath, appFileName, "Model");
			return path;
		}

		public static string GetSoftExportDataFolder(bool isImport = false)
		{
			string appPath = System.Windows.Forms.Application.ExecutablePath;
			string appFileName = Path.GetFileNameWithoutExtension(appPath);
			string path = Path.Combine(MyDocumentsPath, appFileName, "Standard");
			// Imports only read the folder, so it is not created for them and may be returned even
			// when missing.
			if (!isImport && !Directory.Exists(path))
			{
				try
				{
					Directory.CreateDirectory(path);
				}
				catch
				{
					// If the Standard folder cannot be created, the desktop is returned so exports
					// still have somewhere to go.
					path = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
				}
			}
			return path;
		}
	}
}
