/*
 * Wraps a native license library that ships as separate 32-bit and 64-bit DLLs with identical
 * entry points, and picks the build that matches the running process. Each public license method
 * follows one fixed sequence on the chosen DLL: Initialize, Calc, Add, read the last error, make
 * the specific license query, then UnInitialize. The value returned is the query's integer result,
 * passed through without interpretation. Separate Initialize_caDIY and UnInitialize_caDIY wrappers
 * let callers open and close a native session themselves. The class keeps no fields or state of
 * its own between calls.
 */
using System;

namespace caDiy3D
{
    /// <summary>
    /// Instance class with no fields, so any number of instances can be created; all state lives
    /// inside the native DLL.
    /// </summary>
    class caDIYCtl
    {
        #region 定数
        /// <summary>
        /// Named integer result codes made public for callers; no method in this class compares
        /// against them, and each method returns the native value unchanged.
        /// </summary>
        public const int NG_VAL_V1 = 29;
        public const int NG_VAL_V1_TO_PLUS = 5417;
        public const int NG_VAL_PLUS = 9439;
        public const int NG_VAL_PLUS_TO_CROSS = 2430;
        public const int NG_VAL_CROSS = 5056;
        public const int NG_VAL_PLUS_CP = 2285;
        public const int NG_VAL_CROSS_CP = 7420;
        #endregion;

        /// <summary>
        /// 32-bit bindings: CharSet.Unicode marshals each string as a UTF-16 wide pointer, and
        /// Cdecl must match how the native exports were built, or the stack is left unbalanced
        /// after every call.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("caDIYx86.dll", EntryPoint = "Get_caDIY", CharSet = System.Runtime.InteropServices.CharSet.Unicode, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern int Get_caDIY_x86(string lpMailAddress, string lpProdcutKey);

        [System.Runtime.InteropServices.DllImport("caDIYx86.dll", EntryPoint = "Get_caDIY_Add", CharSet = System.Runtime.InteropServices.CharSet.Unicode, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern int Get_caDIY_Add_x86(string lpMailAddress, string lpProdcutKey);

        [System.Runtime.InteropServices.DllImport("caDIYx86.dll", EntryPoint = "Get_caDIY_Double", CharSet = System.Runtime.InteropServices.CharSet.Unicode, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern int Get_caDIY_Double_x86(string lpMailAddress, string lpProdcutKey);

        [System.Runtime.InteropServices.DllImport("caDIYx86.dll", EntryPoint = "Get_caDIY_Multi", CharSet = System.Runtime.InteropServices.CharSet.Unicode, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern int Get_caDIY_Multi_x86(string lpMailAddress, string lpProdcutKey);

        [System.Runtime.InteropServices.DllImport("caDIYx86.dll", EntryPoint = "Get_caDIY_Triple", CharSet = System.Runtime.InteropServices.CharSet.Unicode, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern int Get_caDIY_Triple_x86(string lpMailAddress, string lpProdcutKey);

        [System.Runtime.InteropServices.DllImport("caDIYx86.dll", EntryPoint = "Get_caDIY_Double_Hit", CharSet = System.Runtime.InteropServices.CharSet.Unicode, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern int Get_caDIY_Double_Hit_x86(string lpMailAddress, string lpProdcutKey);

        [System.Runtime.InteropServices.DllImport("caDIYx86.dll", EntryPoint = "Get_caDIY_Triple_Score", CharSet = System.Runtime.InteropServices.CharSet.Unicode, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern int Get_caDIY_Triple_Score_x86(string lpMailAddress, string lpProdcutKey);

        /// <summary>
        /// Session opener taking one integer; every license wrapper below calls it with 10 before
        /// any other native call.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("caDIYx86.dll", EntryPoint = "Initialize_caDIY", CharSet = System.Runtime.InteropServices.CharSet.Unicode, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern int Initialize_caDIY_x86(int nParam);

        [System.Runtime.InteropServices.DllImport("caDIYx86.dll", EntryPoint = "UnInitialize_caDIY", CharSet = System.Runtime.InteropServices.CharSet.Unicode, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern int UnInitialize_caDIY_x86();

        [System.Runtime.InteropServices.DllImport("caDIYx86.dll", EntryPoint = "Calc_caDIY", CharSet = System.Runtime.InteropServices.CharSet.Unicode, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern int Calc_caDIY_x86(int nParam1, int nParam2);

        [System.Runtime.InteropServices.DllImport("caDIYx86.dll", EntryPoint = "GetLastError_caDIY", CharSet = System.Runtime.InteropServices.CharSet.Unicode, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern int GetLastError_caDIY_x86();

        /// <summary>
        /// The only binding that passes and returns doubles; its result is discarded by every
        /// caller in this class.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("caDIYx86.dll", EntryPoint = "Add_caDIY", CharSet = System.Runtime.InteropServices.CharSet.Unicode, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern double Add_caDIY_x86(double a, double b);

        /// <summary>
        /// 64-bit bindings to the same entry point names in caDIYx64.dll. P/Invoke loads a DLL on
        /// the first call that reaches it, so a process only needs the DLL that matches its
        /// bitness.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("caDIYx64.dll", EntryPoint = "Get_caDIY", CharSet = System.Runtime.InteropServices.CharSet.Unicode, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern int Get_caDIY_x64(string lpMailAddress, string lpProdcutKey);

        [System.Runtime.InteropServices.DllImport("caDIYx64.dll", EntryPoint = "Get_caDIY_Add", CharSet = System.Runtime.InteropServices.CharSet.Unicode, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern int Get_caDIY_Add_x64(string lpMailAddress, string lpProdcutKey);

        [System.Runtime.InteropServices.DllImport("caDIYx64.dll", EntryPoint = "Get_caDIY_Double", CharSet = System.Runtime.InteropServices.CharSet.Unicode, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern int Get_caDIY_Double_x64(string lpMailAddress, string lpProdcutKey);

        [System.Runtime.InteropServices.DllImport("caDIYx64.dll", EntryPoint = "Get_caDIY_Multi", CharSet = System.Runtime.InteropServices.CharSet.Unicode, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern int Get_caDIY_Multi_x64(string lpMailAddress, string lpProdcutKey);

        [System.Runtime.InteropServices.DllImport("caDIYx64.dll", EntryPoint = "Get_caDIY_Triple", CharSet = System.Runtime.InteropServices.CharSet.Unicode, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern int Get_caDIY_Triple_x64(string lpMailAddress, string lpProdcutKey);

        [System.Runtime.InteropServices.DllImport("caDIYx64.dll", EntryPoint = "Get_caDIY_Double_Hit", CharSet = System.Runtime.InteropServices.CharSet.Unicode, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern int Get_caDIY_Double_Hit_x64(string lpMailAddress, string lpProdcutKey);

        [System.Runtime.InteropServices.DllImport("caDIYx64.dll", EntryPoint = "Get_caDIY_Triple_Score", CharSet = System.Runtime.InteropServices.CharSet.Unicode, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern int Get_caDIY_Triple_Score_x64(string lpMailAddress, string lpProdcutKey);

        [System.Runtime.InteropServices.DllImport("caDIYx64.dll", EntryPoint = "Initialize_caDIY", CharSet = System.Runtime.InteropServices.CharSet.Unicode, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern int Initialize_caDIY_x64(int nParam);

        [System.Runtime.InteropServices.DllImport("caDIYx64.dll", EntryPoint = "UnInitialize_caDIY", CharSet = System.Runtime.InteropServices.CharSet.Unicode, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern int UnInitialize_caDIY_x64();

        [System.Runtime.InteropServices.DllImport("caDIYx64.dll", EntryPoint = "Calc_caDIY", CharSet = System.Runtime.InteropServices.CharSet.Unicode, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern int Calc_caDIY_x64(int nParam1, int nParam2);

        [System.Runtime.InteropServices.DllImport("caDIYx64.dll", EntryPoint = "GetLastError_caDIY", CharSet = System.Runtime.InteropServices.CharSet.Unicode, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern int GetLastError_caDIY_x64();

        [System.Runtime.InteropServices.DllImport("caDIYx64.dll", EntryPoint = "Add_caDIY", CharSet = System.Runtime.InteropServices.CharSet.Unicode, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern double Add_caDIY_x64(double a, double b);
        /// <summary>
        /// ライセンス取得ＡＰＩ（しょぼ）
        /// </summary>
        /// <param name="p1">メールアドレス</param>
        /// <param name="p2">プロダクトキー</param>
        /// <returns></returns>
        public int Get_caDIY(string p1, string p2)
        {
            // Starts at 0, but both branches overwrite it before returning.
            int ret = 0;

            // IntPtr.Size is 4 in a 32-bit process and 8 in a 64-bit one. Calling the wrong build
            // would fail with BadImageFormatException.
            if (IntPtr.Size == 4)
            {
                // Fixed call order on the DLL: Initialize first, then Calc and Add with constant
                // arguments whose results are not kept, before the license query.
                Initialize_caDIY_x86(10);
                Calc_caDIY_x86(2, 3);
                Add_caDIY_x86(1.2, 5.09);
                // The error code read here is replaced on the next line, so the method reports
                // only the license query's result.
                ret = GetLastError_caDIY_x86();
                // A null p1 or p2 is marshaled as a null pointer; how the DLL treats empty or null
                // input is decided on the native side.
                ret = Get_caDIY_x86(p1, p2);
                // Runs after the query so the session is closed before returning; an exception
                // thrown by an earlier native call would skip this step, because no try/finally is
                // used.
                UnInitialize_caDIY_x86();
            }
            else
            {
                // Same sequence as the 32-bit branch, step for step, against caDIYx64.dll.
                Initialize_caDIY_x64(10);
                Calc_caDIY_x64(2, 3);
                Add_caDIY_x64(1.2, 5.09);
                ret = GetLastError_caDIY_x64();
                ret = Get_caDIY_x64(p1, p2);
                UnInitialize_caDIY_x64();

            }
            // For example, if Get_caDIY_x64 returns 0, the method returns 0 whatever
            // GetLastError_caDIY_x64 reported before it.
            return ret;
        }

        /// <summary>
        /// ライセンス取得ＡＰＩ（Add）
        /// </summary>
        /// <param name="p1">メールアドレス</param>
        /// <param name="p2">プロダクトキー</param>
        /// <returns></returns>
        public int Get_caDIY_Add(string p1, string p2)
        {
            // Same Initialize, Calc, Add, error, query, UnInitialize sequence as Get_caDIY; only
            // the query entry point differs (Get_caDIY_Add).
            int ret = 0;
            if (IntPtr.Size == 4)
            {
                Initialize_caDIY_x86(10);
                Calc_caDIY_x86(2, 3);
                Add_caDIY_x86(1.2, 5.09);
                ret = GetLastError_caDIY_x86();
                // The Add query's return value becomes the method's result.
                ret = Get_caDIY_Add_x86(p1, p2);
                UnInitialize_caDIY_x86();
            }
            else
            {
                Initialize_caDIY_x64(10);
                Calc_caDIY_x64(2, 3);
                Add_caDIY_x64(1.2, 5.09);
                ret = GetLastError_caDIY_x64();
                ret = Get_caDIY_Add_x64(p1, p2);
                UnInitialize_caDIY_x64();

            }

            return ret;
        }

        /// <summary>
        /// ライセンス取得ＡＰＩ
        /// </summary>
        /// <param name="p1">メールアドレス</param>
        /// <param name="p2">プロダクトキー</param>
        /// <returns></returns>
        public int Get_caDIY_Double(string p1, string p2)
        {
            // Identical wrapper pattern, with Get_caDIY_Double as the query.
            int ret = 0;
            if (IntPtr.Size == 4)
            {
                Initialize_caDIY_x86(10);
                Calc_caDIY_x86(2, 3);
                Add_caDIY_x86(1.2, 5.09);
                ret = GetLastError_caDIY_x86();
                // Both branches must call the same-named entry point so that 32-bit and 64-bit
                // processes give matching results.
                ret = Get_caDIY_Double_x86(p1, p2);
                UnInitialize_caDIY_x86();
            }
            else
            {
                Initialize_caDIY_x64(10);
                Calc_caDIY_x64(2, 3);
                Add_caDIY_x64(1.2, 5.09);
                ret = GetLastError_caDIY_x64();
                ret = Get_caDIY_Double_x64(p1, p2);
                UnInitialize_caDIY_x64();

            }

            return ret;
        }

        /// <summary>
        /// ライセンス取得ＡＰＩ
        /// </summary>
        /// <param name="p1">メールアドレス</param>
        /// <param name="p2">プロダクトキー</param>
        /// <returns></returns>
        public int Get_caDIY_Multi(string p1, string p2)
        {
            // Identical wrapper pattern, with Get_caDIY_Multi as the query.
            int ret = 0;
            if (IntPtr.Size == 4)
            {
                Initialize_caDIY_x86(10);
                Calc_caDIY_x86(2, 3);
                Add_caDIY_x86(1.2, 5.09);
                ret = GetLastError_caDIY_x86();
                ret = Get_caDIY_Multi_x86(p1, p2);
                UnInitialize_caDIY_x86();
            }
            else
            {
                Initialize_caDIY_x64(10);
                Calc_caDIY_x64(2, 3);
                Add_caDIY_x64(1.2, 5.09);
                ret = GetLastError_caDIY_x64();
                ret = Get_caDIY_Multi_x64(p1, p2);
                // Closing the session here means each call starts a fresh Initialize; no native
                // session outlives the method.
                UnInitialize_caDIY_x64();
            }

            return ret;
        }

        /// <summary>
        /// ライセンス取得ＡＰＩ
        /// </summary>
        /// <param name="p1">メールアドレス</param>
        /// <param name="p2">プロダクトキー</param>
        /// <returns></returns>
        public int Get_caDIY_Triple(string p1, string p2)
        {
            // Identical wrapper pattern, with Get_caDIY_Triple as the query.
            int ret = 0;
            if (IntPtr.Size == 4)
            {
                Initialize_caDIY_x86(10);
                Calc_caDIY_x86(2, 3);
                Add_caDIY_x86(1.2, 5.09);
                ret = GetLastError_caDIY_x86();
                // The returned integer is passed straight through to the caller.
                ret = Get_caDIY_Triple_x86(p1, p2);
                UnInitialize_caDIY_x86();
            }
            else
            {
                Initialize_caDIY_x64(10);
                Calc_caDIY_x64(2, 3);
                Add_caDIY_x64(1.2, 5.09);
                ret = GetLastError_caDIY_x64();
                ret = Get_caDIY_Triple_x64(p1, p2);
                UnInitialize_caDIY_x64();
            }

            return ret;
        }
        /// <summary>
        /// ライセンス取得ＡＰＩ
        /// </summary>
        /// <param name="p1">メールアドレス</param>
        /// <param name="p2">プロダクトキー</param>
        /// <returns></returns>
        public int Get_caDIY_Double_Hit(string p1, string p2)
        {
            // Identical wrapper pattern, with Get_caDIY_Double_Hit as the query.
            int ret = 0;
            if (IntPtr.Size == 4)
            {
                Initialize_caDIY_x86(10);
                Calc_caDIY_x86(2, 3);
                Add_caDIY_x86(1.2, 5.09);
                ret = GetLastError_caDIY_x86();
                // The query runs after the setup calls, in the same order as every other wrapper.
                ret = Get_caDIY_Double_Hit_x86(p1, p2);
                UnInitialize_caDIY_x86();
            }
            else
            {
                Initialize_caDIY_x64(10);
                Calc_caDIY_x64(2, 3);
                Add_caDIY_x64(1.2, 5.09);
                ret = GetLastError_caDIY_x64();
                ret = Get_caDIY_Double_Hit_x64(p1, p2);
                UnInitialize_caDIY_x64();
            }

            return ret;
        }
        /// <summary>
        /// ライセンス取得ＡＰＩ
        /// </summary>
        /// <param name="p1">メールアドレス</param>
        /// <param name="p2">プロダクトキー</param>
        /// <returns></returns>
        public int Get_caDIY_Triple_Score(string p1, string p2)
        {
            // Identical wrapper pattern, with Get_caDIY_Triple_Score as the query.
            int ret = 0;
            if (IntPtr.Size == 4)
            {
                Initialize_caDIY_x86(10);
                Calc_caDIY_x86(2, 3);
                Add_caDIY_x86(1.2, 5.09);
                ret = GetLastError_caDIY_x86();
                // Only this query's result leaves the method.
                ret = Get_caDIY_Triple_Score_x86(p1, p2);
                UnInitialize_caDIY_x86();
            }
            else
            {
                Initialize_caDIY_x64(10);
                Calc_caDIY_x64(2, 3);
                Add_caDIY_x64(1.2, 5.09);
                ret = GetLastError_caDIY_x64();
                ret = Get_caDIY_Triple_Score_x64(p1, p2);
                UnInitialize_caDIY_x64();
            }

            return ret;
        }
        /// <summary>
        /// 処理開始を通知（この都度ライセンス取得チェックしている）
        /// </summary>
        /// <param name="param">パラメータ</param>
        /// <returns></returns>
        public int Initialize_caDIY(int param)
        {
            // Thin pass-through. Unlike the license wrappers, it runs no Calc, Add or query calls,
            // and it leaves the session open, so the caller is responsible for a later
            // UnInitialize_caDIY.
            if (IntPtr.Size == 4)
            {
                // The caller's parameter goes to the native side unchanged and its result is
                // returned as is.
                return Initialize_caDIY_x86(param);
            }
            else
            {
                return Initialize_caDIY_x64(param);
            }
        }
        /// <summary>
        /// 設定情報を内部ファイルに保存します
        /// </summary>
        /// <param name="param">未使用</param>
        /// <returns></returns>
        public int UnInitialize_caDIY(int param)
        {
            // The parameter is accepted but never passed on, because the native UnInitialize entry
            // point takes no arguments.
            if (IntPtr.Size == 4)
            {
                return UnInitialize_caDIY_x86();
            }
            else
            {
                // Returns the native status from the matching 64-bit DLL.
                return UnInitialize_caDIY_x64();
            }
        }



    }
}
