/*
 * Records usage events as text lines in a log file in the user settings folder: a session header
 * from StartSession, and a start or end record per command from Log. Send gzips that file, sends
 * it with an HTTP PUT, and deletes the log and its .gz copy only when the upload returns a
 * response without throwing. Nothing is written or sent while UseUserExperience is false, and it
 * starts false. Log tags records with the last Guid passed to SetProjectGuid, or Guid.Empty before
 * any call. File, network and formatting errors are all swallowed, so callers never see a failure.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Diagnostics;
using System.IO.Compression;
using System.Linq;
using System.Net;
using Galmeria.Studio.Utils;
using Galmeria.Studio.Core;
using Galmeria.Utils;

namespace Galmeria.Platform.UserExperience
{
    /// <summary>
    /// One run of the application. The Guid and StartTime are fixed when it is constructed, while
    /// AppName and ProductVersion are read from the application info on each access.
    /// </summary>
    class Session
    {
        public Session()
        {
            _guid = Guid.NewGuid();
        }

        public string AppName { get { return AppInfo.appInfo.Name; } }
        public string ProductVersion { get { return ApplicationInformation.ProductVersion; } }
        public DateTime StartTime { get { return _startTime; } }
        private DateTime _startTime = DateTime.Now;
        private Guid _guid;
        public Guid Guid { get { return _guid; } }
    }

    public static class UserExperienceService
    {
        public static bool UseUserExperience { get; set; }

        /// <summary>
        /// The try/catch keeps any exception from Send out of type initialization, which would
        /// otherwise make every later use of this class fail.
        /// </summary>
        static UserExperienceService()
        {
            UseUserExperience = false;
            try
            {
                Send();
            }
            catch
            {
            }
        }
        private const string FileName = "userexperience.log";
        /// <summary>
        /// Recomputed on each access, so it follows any later change to
        /// Directories.directories.LocalUserSettings.
        /// </summary>
        private static string FilePath
        {
            get
            {
                return Path.Combine(Directories.directories.LocalUserSettings, FileName);
            }
        }

        private static Session _curSession;
        private static Guid _curProjectGuid;
        
        public static void StartSession()
        {
            _curSession = new Session();
            // A new DateTimeFormatInfo uses invariant patterns, so StartTime prints month, day,
            // year, then 24-hour time, with "." between date parts and ":" between time parts,
            // whatever the user's culture.
            DateTimeFormatInfo сurDtfi = new DateTimeFormatInfo();
            сurDtfi.DateSeparator = ".";
            сurDtfi.TimeSeparator = ":";
            AppendLineToLogFile(String.Format("Session:{1}{0}SessionTime:{2}{0}Product:{3}{0}Version:{4}", 
                Environment.NewLine, _curSession.Guid, _curSession.StartTime.ToString(сurDtfi), 
                _curSession.AppName, _curSession.ProductVersion));    
        }

        public static void SetProjectGuid(Guid prGuid)
        {
            _curProjectGuid = prGuid;
        }

        /// <summary>
        /// Returns without writing while UseUserExperience is false. Any I/O error drops the line
        /// without notice, and the using block closes the file after each line.
        /// </summary>
        private static void AppendLineToLogFile(String logString)
        {
            if (!UseUserExperience) return;
            try
            {
                using (var swWinLog = (File.Exists(FilePath)) ? File.AppendText(FilePath) : File.CreateText(FilePath))
                {
                    swWinLog.WriteLine(logString);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Deletes both the plain log and the .gz copy made by Compress, so the next session starts
        /// a new file.
        /// </summary>
        private static void Clear()
        {
            if (File.Exists(FilePath))
                File.Delete(FilePath);
            if (File.Exists(FilePath + ".gz"))
                File.Delete(FilePath + ".gz");
        }
        private static void Compress(FileInfo fi)
        {

            // The hidden check and the extension check are both evaluated. A hidden file or one
            // that already ends in .gz gets no new archive.
            using (FileStream inputFile = fi.OpenRead())
            {
                // Prevent compressing hidden files and files that are already compressed.
                if ((((File.GetAttributes(fi.FullName) & FileAttributes.Hidden)
                    != FileAttributes.Hidden) & fi.Extension != ".gz"))
                {
                    // Create the compressed file.
                    using (FileStream outputFile = File.Create(fi.FullName + ".gz"))
                    {
                        using (GZipStream Compress =
                            new GZipStream(outputFile, CompressionMode.Compress))
                        {
                            // Copy the source file into the compression stream.
                            inputFile.CopyTo(Compress);
                            Trace.WriteLine(string.Format("Compressed {0} from {1} to {2} bytes.",
                                 fi.Name, fi.Length.ToString(), outputFile.Length.ToString()));
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Returns true only if compression, the PUT body and reading the response all finish
        /// without an exception; any exception gives false.
        /// </summary>
        private static bool UploadUserExp()
        {
            try
            {
                Compress(new FileInfo(FilePath));

                var serverurl =
                    "http://stats.example/DocumentUploadService.upl";
                var request =
                    (HttpWebRequest)WebRequest.Create(serverurl);
                request.Accept = "text/xml";
                request.Method = "PUT";
                using (FileStream fs = File.OpenRead(FilePath + ".gz"))
                {
                    using (var requestStream = request.GetRequestStream())
                    {
                        // Copies the .gz file into the request body in 1024-byte chunks, writing
                        // only the len bytes each Read returned.
                        int bufferSize = 1024;
                        byte[] buffer = new byte[bufferSize];
                        int len = 0;
                        while ((len = fs.Read(buffer, 0, bufferSize)) > 0)
                        {
                            requestStream.Write(buffer, 0, len);
                        }
                    }
                }

                string respStr;
                // Reading the response completes the request; its text goes only to Trace.
                using (var resp = (HttpWebResponse) request.GetResponse())
                {
                    using (var sr = new StreamReader(resp.GetResponseStream()))
                        respStr = sr.ReadToEnd();
                }
                Trace.WriteLine(respStr);
                return true;
            }

            catch(Exception)
            {
                return false;
            }

        }

        public static void Send()
        {
            if (!UseUserExperience) return;
            try
            {
                // A missing log means there is nothing to send, so no request is made.
                if (!File.Exists(FilePath)) return;
                var result = UploadUserExp();

                // On a failed upload the log is kept and later lines keep being appended to it, so
                // the next Send uploads the accumulated file.
                if (result)
                    Clear();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Writes "Start:" or "End:" plus the current project Guid, then the command's own text
        /// from GetStringForLog.
        /// </summary>
        public static void Log(CommandDiagnosticInfo commandInfo, bool endCommand = false)
        {
            AppendLineToLogFile(String.Format("{0}:{1}{2}{3}", endCommand ? "End" : "Start", 
                _curProjectGuid, Environment.NewLine, commandInfo.GetStringForLog()));
        }
    }                                                                    
}
