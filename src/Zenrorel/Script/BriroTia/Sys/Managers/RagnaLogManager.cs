/*
 * Mirrors Unity log messages into a timestamped file under the persistent data folder and, when
 * configured, forwards them to a logging service command. SetConfig must run first: it stores the
 * config, prepares and prunes the Logs folder, and subscribes HandleLog. HandleLog then filters
 * each message by level before appending it.
 */
using UnityEngine;
using System;
using System.IO;
using System.Linq;
using Zenject;

namespace BriroTia
{
    public class RagnaLogManager
    {
        [Inject]
        private LoggerServiceCommand loggerServiceCommand;

        private string filePath = string.Empty;
        private LogConfigVO config;
        
        public void SetConfig(LogConfigVO config)
        {
            this.config = config;
            int logFileMaxCount = config.LogFileMaxCount;
            
            Debug.unityLogger.logEnabled = config.LogEnabled;

            string dir = Application.persistentDataPath + "/Logs";
            // The name uses the local time at the moment SetConfig runs; the file itself only
            // appears on the first append.
            filePath = dir + "/Ragna" + DateTime.Now.ToString("yyyy-dd-M--HH-mm-ss") + ".log";
            if (!Directory.Exists(dir))
            {
                Directory.CreateDirectory(dir);
            }
            else
            {
                // Keeps the LogFileMaxCount most recently written files and deletes the rest; with
                // a limit of 5 and 8 files present, the 3 oldest go. Pruning happens before the
                // new file exists, so after the first write there can be one file more than the
                // limit.
                foreach (var file in new DirectoryInfo(dir).GetFiles().OrderByDescending(x => x.LastWriteTime).Skip(logFileMaxCount))
                    file.Delete();
            }
            
            Debug.Log(filePath);
            
            Application.logMessageReceived += HandleLog;
        }

        /// <summary>
        /// -1 disables everything, and higher levels admit more types: 0 allows exceptions, 1 adds
        /// errors and asserts, 2 adds warnings and 3 adds plain logs. With level 2, a Warning
        /// passes (2 &gt;= 2) and a Log does not (2 &gt;= 3 is false).
        /// </summary>
        private static bool CheckLogLevel(LogType type, int minLogLevel)
        {
            if (minLogLevel == -1)
                return false;
            switch (type)
            {
                case LogType.Error:
                    return minLogLevel >= 1;
                case LogType.Assert:
                    return minLogLevel >= 1;
                case LogType.Warning:
                    return minLogLevel >= 2;
                case LogType.Log:
                    return minLogLevel >= 3;
                case LogType.Exception:
                    return minLogLevel >= 0;
                default:
                    return true;
            }

        }

        private void HandleLog(string logString, string stackTrace, LogType type)
        {
            if(String.IsNullOrEmpty(filePath))
                return;
            

            if (config == null)
            {
                return;
            }

            if (!CheckLogLevel(type, config.MinLogLevel))
            {
                return;
            }
            
            // A max count of zero also turns off both file writing and forwarding.
            if (config.LogFileMaxCount == 0)
            {
                return;
            }

            // Each entry is the message followed by its stack trace, each ending in a newline.
            string content = logString + "\n" + stackTrace + "\n";
            
            File.AppendAllText(filePath, content);

            if (config.LogOnGamesparks)
            {
                // The log type name travels with the entry so the service receives the level as
                // text.
                loggerServiceCommand.Fire(new LoggerServiceRequestVO(type.ToString(), content));
            }
        }

    }
}
