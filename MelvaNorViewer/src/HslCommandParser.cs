/*
 * Turns the viewer's command-line arguments into a mode number and a set of options.
 * ExecuteParsing walks the arguments left to right. A '/' switch selects the mode, a '-' option is
 * read according to the mode set so far, and a bare argument fills DocID, the list of files to
 * open, the source path, the printer name or the destination path. Switches and options it does
 * not recognise are handed to the base parser's ParseCommandLineParam, and the mode is then taken
 * from the base ShellCommand. Init sets the defaults and is run by the constructor; Dispose
 * empties and drops the path list.
 */
using System;
using System.Collections.Generic;
using Talretec.Static;

namespace Hsl
{
    /// <summary>
    /// HslCommandParser 클래스
    /// </summary>
    public sealed class HslCommandParser : CommandParser
    {
        #region Disposed Flag
        /// <summary>
        /// Disposed 플래그로 해제 여부 판단
        /// </summary>
        private bool disposed;
        #endregion

        #region Enumerations
        /// <summary>
        /// 파일별 명령 표출 형태 매핑
        /// </summary>
        public enum HslShellCommandType
        {
            /// <summary>
            /// FileOpenNoFrame
            /// </summary>
            FileOpenNoFrame = 17,
            /// <summary>
            /// Exit
            /// </summary>
            Exit = 18,
            /// <summary>
            /// ViewerList
            /// </summary>
            ViewerList = 19,
            /// <summary>
            /// FileOpenSlideShow
            /// </summary>
            FileOpenSlideShow = 20,
            /// <summary>
            /// ExportJson
            /// </summary>
            ExportJson = 21,
            /// <summary>
            /// ImportJson
            /// </summary>
            ImportJson = 22,
            /// <summary>
            /// ExportHtml
            /// </summary>
            ExportHtml = 23,
            /// <summary>
            /// ExportImage
            /// </summary>
            ExportImage = 24,
            /// <summary>
            /// ExportText
            /// </summary>
            ExportText = 25,
            /// <summary>
            /// ExportPdf
            /// </summary>
            ExportPdf = 26,
        }

        /// <summary>
        /// 프린트 방식 Enum
        /// </summary>
        public enum PrintType
        {
            /// <summary>
            /// 슬라이드
            /// </summary>
            Slide = 1,

            /// <summary>
            /// 유인물
            /// </summary>
            Handout = 2,

            /// <summary>
            /// 유인물 + Note
            /// </summary>
            HandoutNote = 3,

            /// <summary>
            /// 슬라이드 + Note
            /// </summary>
            SlideNote = 4,

            /// <summary>
            /// 개요 보기
            /// </summary>
            Outline = 5
        }

        /// <summary>
        /// 프린트 색상 방식 Enum
        /// </summary>
        public enum PrintColorType
        {
            /// <summary>
            /// 컬러
            /// </summary>
            Color = 1,

            /// <summary>
            /// 회색
            /// </summary>
            Gray = 2,

            /// <summary>
            /// 흑백
            /// </summary>
            BlackWhite = 3
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// 셀 명령어 타입
        /// </summary>
        public int HslShellCommand { get; private set; }
        /// <summary>
        /// 열기를 수행할 프리젠테이션 파일 경로
        /// </summary>
        public string HslSourcePath { get; private set; }
        /// <summary>
        /// 열기를 수행할 1개 이상의 프리젠테이션 파일경로 목록
        /// </summary>
        public List<string> HslSourcePaths { get; private set; }
        /// <summary>
        /// 변환/내보내기를 수행할 파일 경로
        /// </summary>
        public string DestPath { get; private set; }
        /// <summary>
        /// 프린터 이름
        /// </summary>
        public string HslPrinterName { get; private set; }
        /// <summary>
        /// 프린트 명령어 타입
        /// </summary>
        public PrintType PrintOption { get; private set; }
        /// <summary>
        /// 유인물 페이지 개수
        /// </summary>
        public int PrintPageCount { get; private set; }
        /// <summary>
        /// 프린트 색상 명령어 타입
        /// </summary>
        public PrintColorType ColorType { get; private set; }
        /// <summary>
        /// 빔 모드로 실행
        /// </summary>
        public bool IsAutoPlay { get; private set; }
        /// <summary>
        /// 빔을 나가면 응용 프로그램 종료
        /// </summary>
        public bool IsExit { get; private set; }
        /// <summary>
        /// 테스트 모드
        /// </summary>
        public bool IsTestApp { get; private set; }
        /// <summary>
        /// 문서 아이디
        /// </summary>
        public string DocID { get; private set; }
        /// <summary>
        /// Db 읽기
        /// </summary>
        public bool IsDB { get; private set; }
        /// <summary>
        /// 한글 집합 파일
        /// </summary>
        public bool IsCollection { get; private set; }
        /// <summary>
        /// 슬라이드 단위 이미지 생성
        /// </summary>
        public bool IsSplit { get; private set; }
        /// <summary>
        /// 이미지 타입
        /// </summary>
        public string ImageType { get; private set; }
        /// <summary>
        /// 이미지 폭
        /// </summary>
        public int ImageWidth { get; private set; }
        /// <summary>
        /// 이미지 높이
        /// </summary>
        public int ImageHeight { get; private set; }
        /// <summary>
        /// 해상도
        /// </summary>
        public float Resolution { get; private set; }
        #endregion

        #region Constructor
        /// <summary>
        /// HslCommandParser 생성자
        /// </summary>
        public HslCommandParser()
        {
            // Init runs here so that HslSourcePaths already exists when ExecuteParsing adds to it.
            Init();
        }
        #endregion

        #region Protected MEthod
        /// <summary>
        /// 호스트 해제 작업 처리
        /// </summary>
        /// <param name="disposing">관리 리소스 해제 여부</param>
        protected override void Dispose(bool disposing)
        {
            // A second Dispose call returns at once, so the list is not cleared twice and
            // base.Dispose runs only once.
            if (this.disposed)
            {
                return;
            }

            if (disposing)
            {
            	// Only the path list is released. After disposal HslSourcePaths is null, so the
            	// parser must not be used to parse again.
            	this.HslSourcePaths.Clear();
                this.HslSourcePaths = null;
            }

            base.Dispose(disposing);
            this.disposed = true;
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// 실제로 값을 Parsing 하는 부분
        /// </summary>
        /// <param name="args">문자열 배열</param>
        public override void ExecuteParsing(string[] args)
        {
            // Mode 1 is the starting mode, the same one that /o selects. Values from an earlier
            // call, other than the mode, are not reset here, so Init must be called first to parse
            // a second argument list from scratch.
            HslShellCommand = 1;

            // Set by -docid and consumed by the next bare argument, which becomes DocID.
            bool bDocID = false;

            foreach (string strData in args)
            {
                // Switches and options are matched on the lowercased copy, so /SlideShow and
                // /slideshow are the same. Bare arguments are stored from strData with their
                // original case, but key=value option values such as -s= and -d= are cut from the
                // lowercased copy.
                string strTemp = strData.ToLower();

                // Empty arguments are skipped; the check also protects the [0] index below.
                if (strTemp.Length == 0)
                {
                    continue;
                }

                // A '/' switch replaces the mode outright. With several switches the last one
                // decides, and '-' options read after it are interpreted for that mode.
                if (strTemp[0] == '/')
                {
                    string strWorking = strTemp.Substring(1);
                    if (strWorking.Equals("o"))
                    {
                        HslShellCommand = 1;
                        continue;
                    }
                    else if (strWorking.Equals("slideshow"))
                    {
                        HslShellCommand = (int)HslShellCommandType.FileOpenSlideShow;
                        continue;
                    }
                    else if (strWorking.Equals("x"))
                    {
                        HslShellCommand = (int)HslShellCommandType.Exit;
                        continue;
                    }
                    else if (strWorking.Equals("l"))
                    {
                        HslShellCommand = (int)HslShellCommandType.ViewerList;
                        continue;
                    }
                    else if (strWorking.Equals("doc2json"))
                    {
                        HslShellCommand = (int)HslShellCommandType.ExportJson;
                        continue;
                    }
                    else if (strWorking.Equals("json2doc"))
                    {
                        HslShellCommand = (int)HslShellCommandType.ImportJson;
                        continue;
                    }
                    else if (strWorking.Equals("doc2html"))
                    {
                        HslShellCommand = (int)HslShellCommandType.ExportHtml;
                        continue;
                    }
                    else if (strWorking.Equals("doc2image"))
                    {
                        HslShellCommand = (int)HslShellCommandType.ExportImage;
                        continue;
                    }
                    else if (strWorking.Equals("doc2text"))
                    {
                        HslShellCommand = (int)HslShellCommandType.ExportText;
                        continue;
                    }
                    else if (strWorking.Equals("doc2pdf"))
                    {
                        HslShellCommand = (int)HslShellCommandType.ExportPdf;
                        continue;
                    }
                    else
                    {
                        // Any other switch goes to the base parser, and the mode becomes the
                        // numeric value of the base ShellCommand. Together with the same step for
                        // '-' options, this is the only way modes 2, 3 and 5, tested below, are
                        // reached.
                        ParseCommandLineParam(strWorking);
                        HslShellCommand = (int)ShellCommand;
                    }
                }
                else if (strTemp[0] == '-')
                {
                    string strWorking = strTemp.Substring(1);
                    // Print options are read only in modes 2 and 3. For example, -pn+4 sets
                    // HandoutNote with PrintPageCount 4, -p+6 sets Handout with PrintPageCount 5
                    // through GetPageCount, and -c3 sets BlackWhite. -s must match exactly, while
                    // n, m and c only need to start the option. An option that no branch of the
                    // current mode matches is dropped and never reaches -autoplay, -test, -to or
                    // the base parser.
                    if (this.HslShellCommand == 2 || this.HslShellCommand == 3)
                    {
                        if (strWorking.Equals("s"))
                        {
                            PrintOption = PrintType.Slide;
                        }
                        else if (strWorking.StartsWith("pn+"))
                        {
                            PrintOption = PrintType.HandoutNote;
                            PrintPageCount = GetPageCount(strWorking.Substring(3));
                        }
                        else if (strWorking.StartsWith("p+"))
                        {
                            PrintOption = PrintType.Handout;
                            PrintPageCount = GetPageCount(strWorking.Substring(2));
                        }
                        else if (strWorking.StartsWith("n"))
                        {
                            PrintOption = PrintType.SlideNote;
                        }
                        else if (strWorking.StartsWith("m"))
                        {
                            PrintOption = PrintType.Outline;
                        }
                        else if (strWorking.StartsWith("c"))
                        {
                            ColorType = GetColorType(strWorking.Substring(1));
                        }
                    }
                    else if (HslShellCommand == 5)
                    {
                        // In mode 5 only -exit is recognised.
                        if (strWorking.Equals("exit"))
                        {
                            IsExit = true;
                        }
                    }
                    else if (this.HslShellCommand == (int)HslShellCommandType.ExportJson
                          || this.HslShellCommand == (int)HslShellCommandType.ImportJson)
                    {
                        // -docid takes no value itself; it arms bDocID so that the next bare
                        // argument is stored as DocID instead of as a path.
                        if (strWorking.Equals("docid"))
                        {
                            bDocID = true;
                        }
                        else if (strWorking.Equals("db"))
                        {
                            IsDB = true;
                        }
                        else if (strWorking.Equals("collection"))
                        {
                            IsCollection = true;
                        }
                    }
                    else if (this.HslShellCommand == (int)HslShellCommandType.ExportHtml
                          || this.HslShellCommand == (int)HslShellCommandType.ExportImage
                          || this.HslShellCommand == (int)HslShellCommandType.ExportText
                          || this.HslShellCommand == (int)HslShellCommandType.ExportPdf)
                    {
                        // Export options are -split or the key=value pairs s=, d=, t=, w=, h= and
                        // r=. Options shorter than two characters are passed over, which keeps the
                        // [1] index in range. For example, -w=800 sets ImageWidth to 800, while
                        // -w=abc fails TryParse and leaves the previous width.
                        if (strWorking.Equals("split"))
                        {
                            IsSplit = true;
                        }
                        else if (strWorking.Length < 2)
                        {
                            // Too short for a key=value option; ignored.
                        }
                        else if ((strWorking[0] == 's')
                              && (strWorking[1] == '='))
                        {
                            string strTempSrc = strWorking.Substring(2);
                            // The -s= value replaces any source path. A later bare argument in
                            // these modes is then dropped, because HslSourcePath is no longer
                            // empty and no branch below takes it.
                            this.HslSourcePath = strTempSrc;
                        }
                        else if ((strWorking[0] == 'd')
                              && (strWorking[1] == '='))
                        {
                            string strTempDst = strWorking.Substring(2);
                            // In the export modes, -d= is the only way to set DestPath; bare
                            // destination arguments are taken only in the JSON modes.
                            this.DestPath = strTempDst;
                        }
                        else if ((strWorking[0] == 't')
                              && (strWorking[1] == '='))
                        {
                            string strType = strWorking.Substring(2);
                            ImageType = strType;
                        }
                        else if ((strWorking[0] == 'w')
                              && (strWorking[1] == '='))
                        {
                            string strWidth = strWorking.Substring(2);
                            int imageWidth;
                            if (int.TryParse(strWidth, out imageWidth))
                            {
                                ImageWidth = imageWidth;
                            }
                        }
                        else if ((strWorking[0] == 'h')
                              && (strWorking[1] == '='))
                        {
                            string strHeight = strWorking.Substring(2);
                            int imageHeight;
                            if (int.TryParse(strHeight, out imageHeight))
                            {
                                ImageHeight = imageHeight;
                            }
                        }
                        else if ((strWorking[0] == 'r')
                              && (strWorking[1] == '='))
                        {
                            string strResol = strWorking.Substring(2);
                            float floatValue;
                            // float.TryParse with no format arguments uses the current culture, so
                            // the accepted decimal separator follows it. On failure Resolution
                            // keeps its value.
                            if (float.TryParse(strResol, out floatValue))
                            {
                                Resolution = floatValue;
                            }
                        }
                    }
                    else if (strWorking.Equals("autoplay"))
                    {
                        // The -autoplay, -test and -to checks are reached only when the current
                        // mode has no option branch above, for example in mode 1 or 13.
                        IsAutoPlay = true;
                    }
                    else if (strWorking.Equals("test")) // test mode
                    {
                        IsTestApp = true;
                    }
                    else if (strWorking.Equals("to"))
                    {
                        // -to sets mode 13 directly rather than through a '/' switch.
                        HslShellCommand = 13;
                    }
                    else
                    {
                        // Unrecognised '-' options are also handed to the base parser, and the
                        // mode is then replaced by the ShellCommand value, as with unrecognised
                        // '/' switches.
                        ParseCommandLineParam(strWorking);

                        if (ShellCommand == CommandParser.ShellCommandType.appEmbedded && HslShellCommand == 8)
                        {
                            HslShellCommand = 8;
                        }

                        HslShellCommand = (int)ShellCommand;
                        continue;
                    }
                }
                else if (bDocID)
                {
                    // DocID keeps the argument's original case because it is taken from strData.
                    DocID = strData;
                    bDocID = false;
                }
                else if (HslShellCommand == 1)
                {
                    // In mode 1 every bare argument is added to HslSourcePaths, so several files
                    // can be named. Bare arguments never reach HslSourcePath in this mode.
                    this.HslSourcePaths.Add(strData);
                }
                else if (string.IsNullOrEmpty(HslSourcePath))
                {
                    // In the other modes, the first bare argument becomes the source path and
                    // later ones go to the branches below. For example, /doc2json a.doc b.json
                    // gives HslSourcePath a.doc and DestPath b.json.
                    HslSourcePath = strData;
                    continue;
                }
                else if (HslShellCommand == 3)
                {
                    // In mode 3 the second bare argument is the printer name. Later ones are
                    // ignored, because Init leaves the name empty and only an empty name is
                    // replaced.
                    if (string.IsNullOrEmpty(HslPrinterName))
                    {
                        HslPrinterName = strData;
                    }
                    continue;
                }
                else if (this.HslShellCommand == (int)HslShellCommandType.ExportJson
                      || this.HslShellCommand == (int)HslShellCommandType.ImportJson)
                {
                    // Each further bare argument in the JSON modes overwrites DestPath, so the
                    // last one wins.
                    this.DestPath = strData;
                    continue;
                }
            }
        }

        /// <summary>
        /// 초기화
        /// </summary>
        public void Init()
        {
            // Mode 0 marks an unparsed state; ExecuteParsing always starts from 1.
            HslShellCommand = 0;
            HslSourcePath = null;
            DestPath = null;
            // An empty string passes the IsNullOrEmpty test in ExecuteParsing just as null would.
            // DocID and ImageType are not reset here.
            HslPrinterName = string.Empty;
            PrintOption = PrintType.Slide;
            PrintPageCount = 1;
            ColorType = PrintColorType.Color;
            IsAutoPlay = false;
            IsExit = false;
            IsTestApp = false;
            IsDB = false;
            IsCollection = false;
            IsSplit = false;
            ImageWidth = 0;
            ImageHeight = 0;
            Resolution = 0.0f;
            // A fresh list replaces any old one, discarding paths collected by an earlier parse.
            HslSourcePaths = new List<string>();
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// 유인물 페이지 개수 가져오기
        /// </summary>
        /// <param name="str">문자열</param>
        /// <returns>유인물 페이지 개수</returns>
        private int GetPageCount(string str)
        {
            // Maps the text after -p+ or -pn+ to a page count. "1" to "4" map to themselves, "6"
            // maps to 5 and "9" to 6; anything else, including "5" or an empty string, gives 1.
            if (str.Equals("1"))
            {
                return 1;
            }
            else if (str.Equals("2"))
            {
                return 2;
            }
            else if (str.Equals("3"))
            {
                return 3;
            }
            else if (str.Equals("4"))
            {
                return 4;
            }
            else if (str.Equals("6"))
            {
                return 5;
            }
            else if (str.Equals("9"))
            {
                return 6;
            }
            else
            {
                return 1;
            }
        }
        /// <summary>
        /// 프린트 색상 방식 가져오기
        /// </summary>
        /// <param name="str">문자열</param>
        /// <returns>프린트 색상 방식</returns>
        private PrintColorType GetColorType(string str)
        {
            // Maps the text after -c: "1" gives Color, "2" gives Gray and "3" gives BlackWhite.
            // Any other text falls back to Color, the same as Init's default.
            if (str.Equals("1"))
            {
                return PrintColorType.Color;
            }
            else if (str.Equals("2"))
            {
                return PrintColorType.Gray;
            }
            else if (str.Equals("3"))
            {
                return PrintColorType.BlackWhite;
            }
            else
            {
                return PrintColorType.Color;
            }
        }
        #endregion
    }
}
