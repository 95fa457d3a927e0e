using System;
using System.Globalization;
using System.Windows;
using System.Windows.Media;

namespace Talretec.Foundation.Interface
{
    /// <summary>
    /// 사용자 정의 기호 아이템 컨테이너의 인터페이스
    /// </summary>
    /// <remarks>
    /// 사용자 정의 기호에 넣을 수 있는 아이템을 정의한다.
    /// 아이템은 조판부호(ParaMark), 특수문자(빈칸, 탭 등), 그림글자(SecChar), 에디터 컨트롤이 있다.
    /// 문자 코드 범위는 다음과 같다.
    ///  - 모음 코드(중성): 0x1161 ~ 0x11A7
    ///  - 자음 코드(초성): 0x1100 ~ 0x1159
    ///  - 자음 코드(종성): 0x11A8 ~ 0x11FF
    ///  - 코드 영역: 0x3000 ~ 0x9FFF (0x3000 ~ 0x33FF, 0x3400 ~ 0x4DFF, 0x4E00 ~ 0x9FFF)
    /// </remarks>
    public interface ISymbolItems
    {
        /// <summary>
        /// 다이얼로그가 닫힐 때() 발생한다.
        /// </summary>
        event EventHandler Removed;

        /// <summary>
        /// 아이템의 갯수를 반환한다.
        /// </summary>
        int Count { get; }

        /// <summary>
        /// 언어 코드에 해당하는 문화권 정보를 수집하여 UICultureInfo 형태로 반환한다.
        /// </summary>
        CultureInfo GetCultureInfo();

        /// <summary>
        /// 자음+모음 등으로 만들어진 폰트 이름을 반환한다.
        /// </summary>
        /// <param name="index">아이템 인덱스</param>
        /// <remarks>
        /// 호출될 때 마다 문자열을 새로 반환한다.
        /// 가령 '가'의 경우 '한/글옛/ㄱ+/ㅏ+'을 반환한다.
        /// </remarks>
        string GetFontName(int index);

        /// <summary>
        /// 폰트명을 반환한다. {ㄱ}{ㄸ}{ㄸ}{ㅏ}형 폰트명을 반환한다.
        /// 가령 '가'의 경우 '한/글옛/ㄱ+/ㅏ+'을 반환한다.
        /// </summary>
        /// <param name="index">아이템 인덱스</param>
        /// <param name="fontFamily"> 해당 fontFamily에서 얻을 수 없는 텍스트는 {} 처리한다.</param>
        /// <returns></returns>
        /// <remarks>
        /// 사용자 정의 기호 컨트롤에 버튼을 추가할 때 치환문자열을 결정짓기 위해
        /// 이 메서드를 호출하기 때문에 반드시 입력 받은 index를 사용해야 한다.
        /// </remarks>
        string GetFontName(int index, FontFamily fontFamily);

        /// <summary>
        /// 폰트 텍스트 또는 캡션(한글 등)을 반환한다.
        /// </summary>
        /// <param name="index">아이템 인덱스</param>
        /// <remarks>
        /// 폰트 텍스트는 정의된 유니코드다.
        /// 컨트롤은 캡션을 GetCaption()으로 얻고 특수문자/조판부호는 ASSCII를 얻는다.
        /// 예를 들어 개행문자는 modifierConfig.xml 에 공식 ASSCII(UTF-8)와 함께
        /// 0x0D을 리턴한다.
        /// 치환 문자열 얻는다. \u2460 그대로의 문자를 리턴한다.
        /// </remarks>
        string GetString(int index);

        /// <summary>
        /// [그림글자]가 포함된 문자열을 반환한다.
        /// </summary>
        /// <param name="index">아이템 인덱스</param>
        /// <remarks>
        /// 캡션에는 그림글자 요소가 없는 문자로 보여지고,
        /// 세부 항목 설정창 미리보기영역과 인라인 텍스트 넣기 편집창 상단 미리보기 영역과
        /// 최근항목 사용한 텍스트에는 그림글자 요소가 있는 문자로 보여진다.
        /// 또한 tooltip 또는 나중에 putActiveStringToLastInput() 등에 사용된다.
        /// </remarks>
        string GetCaption(int index);

        /// <summary>
        /// 텍스트의 방향(가로/세로)를 반환한다.
        /// </summary>
        FlowDirection GetDirection(int index);

        /// <summary>
        /// 반환값이 null이 아닌 값을 반환하게 정의해야 한다.
        /// </summary>
        FontFamily GetFontFamily(string fontName);

        /// <summary>
        /// 반환값이 null이 아닌 값을 반환하게 정의해야 한다.
        /// </summary>
        Brush GetFontColor(int index);

        /// <summary>
        /// 지정된 위치의 아이템을 삭제한다.
        /// </summary>
        /// <param name="Index"></param>
        void RemoveAt(int Index);

        /// <summary>
        /// 해제할 사항이 있으면 해제한다.
        /// </summary>
        void Dispose();
    } /* ISymbolItems */
}
