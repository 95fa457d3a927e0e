/*
 * Keeps one in-memory list of equation macros, each a name and a script, capped at 500 entries,
 * and stores it as JSON through JavaScriptSerializer. A shared instance is created on first use of
 * Instance. Loading appends the parsed items to the current list instead of replacing it, and
 * reports the outcome as a LoadResult. Adding, removing and a successful LoadMacroList set
 * IsDirty, and nothing in this class clears it. IsInitMacroList tells its first caller to run
 * InitMacroList, which reads the default file, and saving writes the whole list either to that
 * default file or to a folder and name the caller chooses.
 */
using Talretec.Controls.Manager;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Web.Script.Serialization;

/// <summary>
/// 수식 매크로 리스트를 관리하는 객체입니다.
/// </summary>
namespace EqMacro
{
    public class EqMacroManager
    {
        /// <summary>
        /// Ends with a backslash, so FileName is appended to it directly, while SaveAsMacroList
        /// adds the separator itself.
        /// </summary>
        public static string Path = PathManager.AppDataUserDir + @"\Hwp\";
        public static string FileName = @"EqMacroList.json";
        /// <summary>
        /// The constructor is public, so instances made with new have their own lists apart from
        /// this shared one.
        /// </summary>
        private static EqMacroManager s_Instance = null;
        private JavaScriptSerializer serializer = null;
        public static EqMacroManager Instance
        {
            get
            {
                if (s_Instance == null)
                {
                    s_Instance = new EqMacroManager();
                }
                return s_Instance;
            }
        }

        /// <summary>
        /// 수식 매크로 리스트가 변경되었는지
        /// </summary>
        public bool IsDirty { get; set; }
        private List<EquationMacro> EqMacroList { get; set; }

        private bool IsInit = false;
        public EqMacroManager()
        {
            EqMacroList = new List<EquationMacro>();
            serializer = new JavaScriptSerializer();
            // A new manager reports itself dirty before any change is made.
            IsDirty = true;
        }

        /// <summary>
        /// 리스트 갯수
        /// </summary>
        /// <returns></returns>
        public int GetCount()
        {
            if (EqMacroList == null)
            { return 0; }
            return EqMacroList.Count;
        }

        /// <summary>
        /// index에 해당하는 아이템 반환
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public EquationMacro GetItemAt(int index)
        {
            // With 3 items, index 3 or -1 returns null and index 2 returns the third item.
            if (index < 0 || GetCount() <= index)
            {
                return null;
            }
            if (EqMacroList == null)
            { return null; }

            return EqMacroList[index];
        }

        /// <summary>
        /// index에 해당하는 Name 반환
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public string GetNameAt(int index)
        {
            if (index < 0 || GetCount() <= index)
            {
                return null;
            }
            if (EqMacroList == null)
            { return null; }

            return EqMacroList[index].Name;
        }

        /// <summary>
        /// index에 해당하는 Script 반환
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public string GetScriptAt(int index)
        {
            if (index < 0 || GetCount() <= index)
            {
                return null;
            }
            if (EqMacroList == null)
            { return null; }

            return EqMacroList[index].Script;
        }
        /// <summary>
        /// 수식 매크로 리스트에 추가합니다.
        /// </summary>
        /// <param name="item"></param>
        public bool AddItem(EquationMacro item)
        {
            // 리스트 만들어져 있는지 체크
            if (EqMacroList == null)
                return false;
            // The cap is checked before adding. With 499 items the add succeeds, and with 500 it
            // returns false and leaves the list unchanged.
            if (GetCount() < 500)
            {
                if (IsDirty == false)
                {
                    IsDirty = true;
                }
                EqMacroList.Add(item);
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 리스트에서 인덱스에 해당하는 수식 매크로를 삭제합니다.
        /// </summary>
        /// <param name="index"></param>
        public void RemoveItem(int index)
        {
            if (index < 0 || GetCount() <= index)
            {
                return;
            }
            if (EqMacroList == null)
            {
                return;
            }
            if (IsDirty == false)
            {
                IsDirty = true;
            }
            // Later items shift down by one, so indices read earlier now point at different
            // entries.
            EqMacroList.RemoveAt(index);
        }

        /// <summary>
        /// 수식 매크로 리스트를 초기화했는지 체크합니다. 초기화 하지 않았다는 값을 리턴 받으면 초기화하는 로직을 추가 시켜야 합니다.
        /// </summary>
        /// <returns></returns>
        public bool IsInitMacroList()
        {
            // The first call sets the flag and returns false, so every later call returns true
            // even if InitMacroList never ran. The caller must load right after the false result.
            if (IsInit == false)
            {
                IsInit = true;
                return false;
            }
            else
            {
                return true;
            }
        }
        public void InitMacroList()
        {
            // The LoadResult is discarded and IsDirty is left alone. A missing or unreadable file
            // leaves the list as it was.
            _LoadMacroList(Path + FileName);
        }

        /// <summary>
        /// 수식 매크로 리스트를 파일에서 불러옵니다.
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public LoadResult LoadMacroList(string path)
        {
            // Only Success marks the list dirty, because every other result leaves the list
            // unchanged.
            LoadResult iSucess = _LoadMacroList(path);
            if (iSucess == LoadResult.Success)
            {
                IsDirty = true;
            }
            return iSucess;
        }

        private LoadResult _LoadMacroList(string path)
        {
            if (!File.Exists(path))
            {
                return LoadResult.NonExistFile;
            }
            string text = null;
            text = File.ReadAllText(path);
            // Only text of zero length counts here, so whitespace-only text goes on to the
            // deserializer.
            if (text.Length == 0)
            {
                return LoadResult.EmptyFile;
            }
            List<EquationMacro> objTemp = new List<EquationMacro>();
            try
            {
                // An exception is swallowed and leaves objTemp as the empty list created above,
                // which the Count check then reports as EmptyFile. InvalidFormat comes only when
                // the deserializer returns null.
                objTemp = serializer.Deserialize<List<EquationMacro>>(text);
            }
            catch (System.Exception)
            { }

            if (objTemp == null)
            {
                return LoadResult.InvalidFormat;
            }
            if (objTemp.Count == 0)
            {
                return LoadResult.EmptyFile;
            }

            // Either all items are added or none are. With 480 current and 30 loaded, 510 exceeds
            // 500, so OverCount is returned and nothing is added. With 20 loaded, the total
            // reaches exactly 500 and the load succeeds.
            if (EqMacroList.Count + objTemp.Count <= 500)
            {
                EqMacroList.AddRange(objTemp);
                return LoadResult.Success;
            }
            else
            {
                return LoadResult.OverCount;
            }
        }

        /// <summary>
        /// 수식 매크로를 파일로 저장합니다.
        /// </summary>
        public void SaveAsMacroList(string filePath, string fileName)
        {
            string json = serializer.Serialize(EqMacroList);
            // Failures of the directory creation and of the write reach the caller.
            if (!Directory.Exists(filePath))
            {
                Directory.CreateDirectory(filePath);
            }

            // filePath should be passed without a trailing separator, because one is added here.
            filePath += "\\";
            File.WriteAllText(filePath + fileName, json, Encoding.UTF8);
        }

        /// <summary>
        /// 수식 매크로를 파일로 저장합니다.
        /// </summary>
        public void SaveMacroList()
        {
            string json = serializer.Serialize(EqMacroList);
            if (!Directory.Exists(Path))
            {
                Directory.CreateDirectory(Path);
            }

            // WriteAllText replaces any existing default file with the full current list.
            File.WriteAllText(Path + FileName, json, Encoding.UTF8);
        }
    }
}
