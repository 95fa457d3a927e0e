/*
 * Holds one preview row for text splitting: a row index, a converted text and an original text,
 * all fixed by the constructor. TextArr is a string collection created empty on first access, and
 * every later access returns that same instance.
 */
using System.Collections.ObjectModel;

namespace Hcl.Widgets
{
    /// <summary>
    /// 텍스트 나누기 옵션 윈도우에서 미리보기 컨트롤에 필요한 정보
    /// </summary>
    public sealed class TextInfo
    {
        ObservableCollection<string> textArr;

        public TextInfo(int rowIndex, string convertText, string originText)
        {
            this.RowIndex = rowIndex;
            this.ConvertText = convertText;
            this.OriginText = originText;
        }

        public int RowIndex { get; private set; }

        public string ConvertText { get; private set; }

        public string OriginText { get; private set; }

        public ObservableCollection<string> TextArr
        {
            get
            {
                if (this.textArr == null)
                {
                    this.textArr = new ObservableCollection<string>();
                }

                return this.textArr;
            }
        }
    }
}
