/*
 * Writes timestamped lines to one log file, opening the writer lazily on the first Log call. If
 * the open fails with an I/O or access error, the writer stays null and the message is dropped,
 * and the next call tries to open it again.
 */
using System;
using System.IO;

namespace Hsl.Util
{
    public class HslLog
    {
        static StreamWriter streamWriter;
        public static void Log(string logMessage)
        {
            if (streamWriter == null)
                CreateStreamWriter();
            if (streamWriter == null)
                return;
            streamWriter.WriteLine("{0} {1}", DateTime.Now.ToString("yyyy년 MM월 dd일 HH시 mm분 ss초 FFF"), logMessage);
        }

        static void CreateStreamWriter()
        {
            try
            {
                // Any existing file is deleted first, so each run that opens the writer starts
                // with an empty log.
                if (File.Exists("e:\\log.txt"))
                    File.Delete("e:\\log.txt");
                streamWriter = File.AppendText("e:\\log.txt");
            }
            catch (IOException)
            {
                return;
            }
            catch (UnauthorizedAccessException)
            {
                return;
            }
            streamWriter.AutoFlush = true;
        }

    }
}
