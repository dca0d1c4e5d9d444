/*
 * Keeps a single logger that copies every engine log message, plus direct Log, LogError and
 * Highlight calls, into a timestamped text file under persistentDataPath/Logs. StartNewSession
 * opens a fresh file and prunes old ones. Write rolls over to a new session whenever the current
 * file grows past MaxLogFileSize KB, so one run can span several files. LogFiles lists the files
 * newest first by name, and both the pruning and CompressLogs rely on that order. Dispose detaches
 * from the engine and clears the shared instance, so the next Instance call builds a new logger.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using UnityEngine;

namespace Elravan.Log
{
    /// <summary>
    /// Writes the engine's log to files under persistentDataPath/Logs, one file per session
    /// ("log_yyyyMMdd_HHmmss.txt"). A session that passes MaxLogFileSize KB goes on in a new file,
    /// and only the newest MaxLogFiles files are kept. CompressLogs zips them for sending.
    /// </summary>
    public class Logger : ILogger, IDisposable
    {
        /// <summary>
        /// New file names and the LogFiles search pattern both start with this, so other files in
        /// the folder are never pruned or zipped.
        /// </summary>
        private const string Prefix = "log_";

        /// <summary>
        /// Created lazily by Instance and reset by Dispose.
        /// </summary>
        private static Logger _instance;

        private readonly string _folder;
        /// <summary>
        /// Null between CloseFile and the next StartNewSession; Write drops messages while it is
        /// null.
        /// </summary>
        private StreamWriter _writer;

        private Logger()
        {
            // Set before StartNewSession runs, because that call reads MaxLogFiles to prune.
            MaxLogFileSize = 512;
            MaxLogFiles = 3;
            _folder = Path.Combine(Application.persistentDataPath, "Logs");
            // Every engine log message now reaches OnLogMessageReceived until Dispose removes this
            // handler.
            Application.logMessageReceived += OnLogMessageReceived;
            StartNewSession();
        }

        /// <summary>
        /// Creates the logger on first access; later calls return the same one until Dispose clears
        /// it.
        /// </summary>
        public static Logger Instance
        {
            get { return _instance ?? (_instance = new Logger()); }
        }

        /// <summary>
        /// In KB.
        /// </summary>
        public int MaxLogFileSize { get; set; }

        public int MaxLogFiles { get; set; }

        public void StartNewSession()
        {
            // Closing first lets a rollover from Write finish the full file before the next one
            // starts.
            CloseFile();
            Directory.CreateDirectory(_folder);

            // The fixed-width timestamp makes name order equal time order, which LogFiles'
            // descending sort depends on, and the milliseconds keep apart two sessions started in
            // the same second.
            var name = Prefix + DateTime.Now.ToString("yyyyMMdd_HHmmss_fff") + ".txt";
            // FileShare.ReadWrite lets CompressLogs open this file for reading while it is still
            // being written.
            _writer = new StreamWriter(new FileStream(Path.Combine(_folder, name), FileMode.Create, FileAccess.Write, FileShare.ReadWrite));
            // Each line reaches the file at once, so BaseStream.Length in Write counts it and
            // lines already logged are not lost if the process dies.
            _writer.AutoFlush = true;

            // The new file is already on disk and is the newest, so it is always among those kept.
            // With MaxLogFiles 3 the fourth and older files are deleted, and a value below 1 still
            // keeps the current file.
            foreach (var old in LogFiles().Skip(Math.Max(MaxLogFiles, 1)))
                File.Delete(old);
        }

        public void Log(string message)
        {
            Write("Log", message);
        }

        public void LogError(string message)
        {
            Write("Error", message);
        }

        public void Highlight(string message)
        {
            Write("Log", "========== " + message + " ==========");
        }

        /// <summary>
        /// Zips the log files into persistentDataPath/logs.zip and gives its path.
        /// </summary>
        public string CompressLogs()
        {
            // The zip sits outside the Logs folder, so it is never itself listed or pruned as a
            // log.
            var zipPath = Path.Combine(Application.persistentDataPath, "logs.zip");
            if (File.Exists(zipPath))
                File.Delete(zipPath);

            // Disposing the archive at the end of this block writes it out before its path is
            // returned.
            using (var zip = new ZipArchive(new FileStream(zipPath, FileMode.Create), ZipArchiveMode.Create))
            {
                foreach (var file in LogFiles())
                {
                    // Opening with ReadWrite sharing matches the open writer, so the current
                    // session's file can be copied while it is still open.
                    using (var input = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                    using (var output = zip.CreateEntry(Path.GetFileName(file)).Open())
                        input.CopyTo(output);
                }
            }

            return zipPath;
        }

        public void Dispose()
        {
            Application.logMessageReceived -= OnLogMessageReceived;
            CloseFile();
            // Clears the shared instance only if it is this logger, so a newer one is not dropped.
            if (_instance == this)
                _instance = null;
        }

        private void OnLogMessageReceived(string condition, string stackTrace, LogType type)
        {
            // Only errors, exceptions and failed asserts carry their stack trace into the file.
            // The level label is the LogType name, such as Warning.
            var isError = type == LogType.Error || type == LogType.Exception || type == LogType.Assert;
            Write(type.ToString(), isError && !string.IsNullOrEmpty(stackTrace) ? condition + Environment.NewLine + stackTrace : condition);
        }

        private void Write(string level, string message)
        {
            if (_writer == null)
                return;

            // Lines look like "09:30:12.250 [Error] message".
            _writer.WriteLine(DateTime.Now.ToString("HH:mm:ss.fff") + " [" + level + "] " + message);

            // The limit is in KB: the default 512 rolls over once the file passes 524288 bytes,
            // and the line that crossed the limit stays in the old file.
            if (_writer.BaseStream.Length > MaxLogFileSize * 1024L)
                StartNewSession();
        }

        /// <summary>
        /// Newest first.
        /// </summary>
        private string[] LogFiles()
        {
            if (!Directory.Exists(_folder))
                return new string[0];

            // Sorting by file name puts the newest session first, because of the timestamp in each
            // name.
            return Directory.GetFiles(_folder, Prefix + "*.txt").OrderByDescending(Path.GetFileName).ToArray();
        }

        private void CloseFile()
        {
            if (_writer == null)
                return;

            _writer.Dispose();
            // Nulling it makes a second CloseFile a no-op and stops Write until a new file opens.
            _writer = null;
        }
    }
}
