/*
 * Collects timing records in memory and writes them to a log file on exit. Start builds the log
 * path under the user's application-data folder from the app name and the current time, creates
 * the folder and starts the main stopwatch. Begin and End time named sections with their own
 * stopwatches, Current records the main stopwatch's running total, and Exit writes every record in
 * the order it was added. Start must run before Exit, because Exit writes to the path that Start
 * built.
 */
namespace Talretec.Util
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;

    /// <summary>
    /// Profiler
    /// </summary>
    public sealed class Profiler
    {
        #region 멤버변수 Member Variables
        /// <summary>
        /// Created on first access; after that the same instance is returned each time.
        /// </summary>
        public static Profiler Instance
        {
            get
            {
                if (s_Instance == null)
                {
                    s_Instance = new Profiler();
                }

                return s_Instance;
            }
        }

        private static Profiler s_Instance;
        private Stopwatch mainWatch = new Stopwatch();
        private int addingTicks;
        private List<Data> datas = new List<Data>();
        private Dictionary<string, Data> stopwatchs = new Dictionary<string, Data>();
        private string pathName;
        #endregion

        #region 생성자 Constructors
        private Profiler()
        {

        }
        #endregion Constructors

        #region 
        // AppName : 로그 파일명 앞부분, 없으면 temp
        public void Start(string appName)
        {
            if (String.IsNullOrEmpty(appName))
            {
                appName = "temp";
            }

            var userpath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\Talretec\\Profiler\\";

            this.pathName = userpath + appName + "_" + DateTime.Now.ToString("yyyy-MM-dd-HH-mm-ss") + ".log";

            var fileInfo = new DirectoryInfo(Path.GetDirectoryName(this.pathName));
            if (!fileInfo.Exists)
            {
                fileInfo.Create();
            }

            this.mainWatch.Start();
        }

        //로그파일 생성
        public void Exit()
        {
            this.mainWatch.Stop();
            using (StreamWriter writer = new StreamWriter(this.pathName))
            {
                foreach (var data in this.datas)
                {
                    this.Write(writer, data);
                }
                writer.Close();
            }
        }

        //로그파일 생성
        private void Write(StreamWriter writer, Profiler.Data data)
        {
            // Indents four spaces per depth level: Current records sit at depth 0 and Begin
            // records at depth 1. Milliseconds are printed as seconds in an 8-wide field with four
            // decimals, so 1234 becomes "  1.2340".
            string tab = "";
            if (data.depth == 0)
            {
                tab = "";
            }
            else
            {
                for (int i = 0; i < data.depth; ++i)
                {
                    tab += "    ";
                }
            }

            writer.WriteLine(String.Format("{0}[{1, 8:f4}초] {2}", tab, data.milisecond / 1000d, data.message));
        }

        //MainWatch가 측정을 하는 도중 잠시 다른 것을 측정할때 쓴다.
        public void AddTicksToMainWatch(int ticks)
        {
            // Current adds this sum to ElapsedMilliseconds, so it is counted as milliseconds: 500
            // elapsed plus 200 added gives a record of 700.
            this.addingTicks += ticks;
        }

        //가장 부모적인 곳에 있는 Watch의 시간을 출력하고자 할 때 쓴다. (최대 시간 출력)
        public void Current(String msg)
        {
            Data data = new Data();
            data.depth = 0;
            data.milisecond = this.mainWatch.ElapsedMilliseconds + this.addingTicks;
            data.message = "[누적시간] " + msg;

            this.datas.Add(data);
        }

        //WATCH 시작
        public void Begin(String msg)
        {
            Data data = new Data();
            data.depth = 1;
            data.message = "[호출시간] " + msg;
            data.stopwatch = new Stopwatch();
            data.stopwatch.Start();

            // A msg can be open only once at a time: Dictionary.Add throws if the same msg is
            // begun again before End.
            this.stopwatchs.Add(msg, data);

            this.datas.Add(data);
        }

        //WATCH 종료
        public void End(String msg)
        {
            if (this.stopwatchs.Count == 0)
            {
                return;
            }

            // The record found here is the same object already held in datas, so setting its time
            // updates the entry that Exit writes. A section that is never ended is written with 0.
            Data data = this.stopwatchs[msg];
            data.stopwatch.Stop();
            data.milisecond = data.stopwatch.ElapsedMilliseconds;

            this.stopwatchs.Remove(msg);
        }

        //내부 클래스
        private class Data
        {
            public int depth;
            public Stopwatch stopwatch;
            public long milisecond;
            public string message;
        }
        #endregion
    }

}
