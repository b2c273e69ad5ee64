using System;
using System.IO;
using System.Windows.Forms;
using System.Diagnostics;
using System.Text;

namespace caDiy3D
{
    /// <summary>
    /// The static field creates the single instance once, and GetInstance always returns it.
    /// </summary>
    class Log
    {
        // for Singleton
        private static Log log = new Log();

        // private constructor
        private Log()
        {
        }

        public static Log GetInstance()
        {
            return log;
        }

        /// <summary>
        /// 로그 타입
        /// </summary>
        public enum LogType
        {
            Info,       // 문제 상황 아님
            Warning,    // 경고 상황
            Error,      // 프로그램의 error
            Excetption, // exception 내용. Exception과 구분 위해 Error와 약간 다르게 명명.
        }


        /// <summary>
		/// 로그를 기록한다. 기존에 있던 로그 파일에 이어서 붙인다.
		/// Thread Unsafe!!
		/// </summary>
        /// <param name="type"></param>
        /// <param name="logContent"></param>
        public void Write(LogType type, string logContent)
        {
            // get log file path
            string logFilePath = Path.GetFileNameWithoutExtension(System.Windows.Forms.Application.ExecutablePath) + "_log.txt";
            logFilePath = Path.Combine(_2xUtility.UserAppDataPath, logFilePath);

            // open & Write log
            using (StreamWriter sw = new StreamWriter(logFilePath, true, Encoding.UTF8))
            {
                sw.AutoFlush = true;

                string content = "";
                // The fields are tab-separated: time, enum name, text. '/' and ':' become the
                // current culture's separators. Renaming an enum member changes the logged text.
                content = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + "\t" + type.ToString() + "\t" + logContent;

                sw.WriteLine(content);
            }
        }

        /// <summary>
        /// Exception 을 로그 파일에 저장한다. (여러개 수준 로그 저장)
        /// </summary>
        /// <param name="ex"></param>
        public void WriteException(Exception ex)
        {
            string logString = "";

            // Frame 0 is this method and frame 1 its caller, so frame 2 is the caller's caller.
            // GetFrame returns null past the stack's end, so at least three frames are needed.
            StackTrace st = new StackTrace(true);
            string className = st.GetFrame(2).GetMethod().ReflectedType.ToString();
            string methodName = st.GetFrame(2).GetMethod().Name;
            string moduleName = st.GetFrame(2).GetMethod().Module.Name;
            logString = className + "." + methodName + Properties.Resources._2xLogException + ex.ToString() + "[" + ex.Message + "]";

            Write(LogType.Excetption, logString);

            // 여러개 수준의 로그를 쓰고자 할 때
            for (int i = 3; i < st.FrameCount; i++)
            {
                className = st.GetFrame(i).GetMethod().ReflectedType.ToString();
                methodName = st.GetFrame(i).GetMethod().Name;

                // Stops at the first frame from a module other than frame 2's. Each frame is
                // logged on its own line.
                if (moduleName != st.GetFrame(i).GetMethod().Module.Name)
                    break;

                logString = className + "." + methodName;
                Write(LogType.Excetption, logString);
            }
        }
    } 
}
