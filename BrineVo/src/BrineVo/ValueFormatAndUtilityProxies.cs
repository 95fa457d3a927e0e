using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using AlbeNia;
using System.Windows.Interop;
using TalretecOfficeUtil.Value;

namespace BrineVo
{
    public partial class ValueFormatProxy : IDisposable
    {
        #region VFCategory
        public enum VFCategory
        {
            /// <summary>
            /// eUnknown is -1 so it stays apart from the zero-based categories that come from the
            /// native value.
            /// </summary>
            eUnknown = -1,
            eGeneral = 0,
            eNumber,
            eCurrency,
            eAccount,
            eDate,
            eTime,
            ePercent,
            eFraction,
            eExponent,
            eString,
            eEtc,
            eUserDefined,
        }
        #endregion

        #region VFCurrency
        public enum VFCurrency : int
        {
            eWon = 0,
            eDollar,
            ePound,
            eEuro,
            eYen,
            eYuan,
            /// <summary>
            /// Marks the end of the currency list; it is a count, not a currency.
            /// </summary>
            eCurrencyEnd,
        }
        #endregion

        protected virtual void Dispose(
        [MarshalAs(UnmanagedType.U1)]
        bool disposing)
        {
            // Only an explicit Dispose frees the native value format; the finalizer path does
            // nothing here.
            if (disposing)
                this.Destroy();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        public VFCategory GetCategory()
        {
            unsafe
            {
                return ((VFCategory)(Module1.cuo(this.valueFormat)));
            }
        }

        public int GetFractionPoint()
        {
            unsafe
            {
                return Module1.cun(this.valueFormat);
            }
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool GetHas1000UnitComma()
        {
            unsafe
            {
                // Native flags are compared with 1, so any other value, including other nonzero
                // values, reads as false.
                return (Module1.cum(this.valueFormat) == 1);
            }
        }

        public int GetMinusIndex()
        {
            unsafe
            {
                return Module1.cul(this.valueFormat);
            }
        }

        public int GetFormatIndex()
        {
            unsafe
            {
                return Module1.cuk(this.valueFormat);
            }
        }

        public int GetCurrencyFormatIndex()
        {
            unsafe
            {
                return Module1.cuj(this.valueFormat);
            }
        }

        public int GetValueLocale()
        {
            unsafe
            {
                return Module1.cuh(this.valueFormat);
            }
        }

        public string GetFormatString()
        {
            unsafe
            {
                // The returned pointer is owned by the native value format and is only read here;
                // MarshalUtil copies the characters into a managed string before returning.
                std.WideString* _top = Module1.ctn(this.valueFormat);
                ushort* _ptr = (ushort*)_top;
                // The native wide string keeps short text inline in the object itself and switches
                // to a separate heap buffer once the capacity field at byte offset 20 reaches 8 or
                // more; reading the wrong storage returns garbage, so this test must match the
                // native layout exactly.
                if (8u <= (uint)(*(int*)((byte*)_top + 20)))
                {
                    // With capacity of 8 or more, the first pointer-sized field of the string
                    // object holds the heap buffer address, so it is dereferenced instead of
                    // reading the inline characters.
                    _ptr = *(ushort**)_top;
                }
                return (MarshalUtil.ToNetString(_ptr));
            }
        }

        public enum MinusPos
        {
            /// <summary>
            /// eNone is -1; the other positions start at 0 and are cast straight from native
            /// values.
            /// </summary>
            eNone = -1,
            ePreCurrencySymbol = 0,
            ePreNumber = 1,
            ePostNumber = 2,
        }

        public static int GetLocaleIndex()
        {
            return Module1.cui();
        }

        public static int GetCurrencyCount()
        {
            return Module1.cug();
        }

        public static string GetCurrencyDescription(
        int index)
        {
            unsafe
            {
                return (MarshalUtil.ToNetString(Module1.cuf(index)));
            }
        }

        public static string GetCurrencySymbol(
        int index)
        {
            unsafe
            {
                return (MarshalUtil.ToNetString(Module1.cue(index)));
            }
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public static bool GetCurrencyIsFront(
        int index)
        {
            // True only when the native side returns exactly 1.
            return (Module1.cud(index) == 1);
        }

        public static MinusPos GetCurrencyMinusPos(
        int index)
        {
            return ((MinusPos)(Module1.cuc(index)));
        }

        public static string GetCurrencyFormatStr(
        int nIndex,
        int nSubIndex)
        {
            unsafe
            {
                return (MarshalUtil.ToNetString(Module1.cub(nIndex, nSubIndex)));
            }
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public static bool HasParenthesis()
        {
            return (Module1.cua() == 1);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public static bool HasPreParen()
        {
            return (Module1.ctz() == 1);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public static bool GetCurrencySkipPostSpace(
        int nIndex)
        {
            return (Module1.cty(nIndex) == 1);
        }

        public static MinusPos GetAccountMinusPos(
        int currencySymbol)
        {
            return ((MinusPos)(Module1.ctx(currencySymbol)));
        }

        public static string GetFormattedStringMinusItems(
        int itemIndex,
        int symbolIndex,
        int nFractionPoint,
        [MarshalAs(UnmanagedType.U1)]
        bool b1000UnitComma)
        {
            unsafe
            {
                // The bool is passed to native code as 1 or 0.
                return (MarshalUtil.ToNetString(Module1.ctw(itemIndex, symbolIndex, nFractionPoint, b1000UnitComma ? 1 : 0)));
            }
        }

        public static int GetItemCount(
        [MarshalAs(UnmanagedType.U1)]
        bool bIsCurrency)
        {
            return Module1.ctv(bIsCurrency ? 1 : 0);
        }

        public static int GetLocaleCount()
        {
            return Module1.ctu();
        }

        public static int GetLocaleDateFormatCount(
        int nLocale)
        {
            return Module1.ctt(nLocale);
        }

        public static int GetLocaleTimeFormatCount(
        int nLocale)
        {
            return Module1.cts(nLocale);
        }

        public static string GetLocaleDateFormatItem(
        int nLocale,
        int nIndex)
        {
            unsafe
            {
                return (MarshalUtil.ToNetString(Module1.ctr(nLocale, nIndex)));
            }
        }

        public static string GetLocaleTimeFormatItem(
        int nLocale,
        int nIndex)
        {
            unsafe
            {
                return (MarshalUtil.ToNetString(Module1.cut(nLocale, nIndex)));
            }
        }

        public static int GetFractionFormatCount()
        {
            return Module1.cte();
        }

        private unsafe CValueFormat* valueFormat;
    }
}
namespace BrineVo
{
    public class FrameAutomationSiteCreator
    {
    }
}
namespace BrineVo
{
    #region HanjaDicManagerProxy
    public partial class HanjaDicManagerProxy : IDisposable
    {
        public HanjaDicManagerProxy()
        {
            unsafe
            {
                m_Native = Module1.cvm();
            }
        }

        private void Destroy()
        {
            this.ReleaseNative();
        }
        
        /// <summary>
        /// 관리자 폐기
        /// <p/>
        /// 외부에서 호출하는 메소드가 아니라 내부에서 소멸 시점에 호출하는 메소드
        /// </summary>
        private unsafe void ReleaseNative()
        {
            TalretecOfficeUtil.HanjaDicManager* _ptr_m_Native_0 = m_Native;
            if (_ptr_m_Native_0 != null)
            {
                TalretecOfficeUtil.HanjaDicManager* _ptr = _ptr_m_Native_0;

                // The native cleanup call runs before the memory is freed, and the field is nulled
                // afterwards so a second Dispose or the finalizer path does nothing.
                Module1.cvl(_ptr);
                Module1.delete(_ptr, 52u);
                m_Native = null;
            }
        }

        /// <summary>
        /// 한자 사전을 연다.
        /// </summary>
        /// <returns>성공시 true</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool Open()
        {
            // Fails if called after Dispose, because the native pointer is null by then.
            return Module1.cvk(m_Native, 0, 0);
        }

        /// <summary>
        /// 한자 사전을 닫는다.
        /// </summary>
        public unsafe void Close()
        {
            Module1.cvj(m_Native);
        }

        /// <summary>
        /// 한자 사전이 열려 있는지 확인한다.
        /// </summary>
        /// <returns>열려 있으면 true, 아니면 false</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IsOpened()
        {
            return Module1.cvi(m_Native);
        }
                
        /// <summary>
        /// 검색 결과 개수를 구한다.<br/> 
        /// GetCurCount() % GetSectorSize() = 0 이면 유효한 결과<br/>
        /// IsValidSearch() 함수를 통하여 계산할 수 있다.
        /// </summary>
        public unsafe int GetCurCount()
        {
            return ((int)(Module1.cvg(m_Native)));
        }
        
        public int SearchMeaning(
        string hangulKeyword,
        string hanjaKeyword)
        {
            return (this.SearchMeaning(hangulKeyword, hanjaKeyword, null));
        }

        /// <summary>
        /// 유효한 검색 결과인지 검사한다.<br/>
        /// 파라미터로 받은 searchResultSectors의 개수가 1 이상일 경우 체크<br/>
        /// GetSectorSize로 리턴된 결과를 나눠서 떨어지는 개수일 때 유효하다.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IsValidSearch(
        List<string> searchResultSectors)
        {
            // The sector size is read before the list is checked, so the native manager must exist
            // even when the list is null or empty.
            int _esi = (int)Module1.cvb(m_Native);
            // A null or empty list is never valid, and a sector size below 1 is rejected before
            // the modulo, which also avoids dividing by zero.
            if (((searchResultSectors != null) && (1 <= searchResultSectors.Count)))
            {
                if (1 <= _esi)
                {
                    // The count must be an exact multiple of the sector size; for example a size
                    // of 3 accepts 6 results as two complete matches but rejects 5.
                    return (((searchResultSectors.Count % _esi) == 0));
                }
            }
            return false;
        }

        /// <summary>
        /// 검색한 결과를 나눌 구역이 몇개인지 구한다. 
        /// </summary>
        /// <remarks>
        /// 리턴하는 개수에 나머지 0 인 횟수 = 검색 성공 횟수<br/>
        /// 리턴하는 개수에 나머지 1 이상 떨어지는 횟수 = 잘못된 결과 이므로 유의 요망<br/>
        /// 예) 리턴되는 구역이 3개라고 가정하고, 전체 GetCurCount() 개수가 6개이면 처음 찾은 결과와 그 다음 결과 2가지가 있다고 보면 된다.<br/>
        ///     전체 GetCurCount() 개수가 5개이면 처음 찾은 결과는 정상이나, 두번째 찾은 결과는 3개가 리턴되지 않은 오류라 볼 수 있다.<br/>
        /// </remarks>
        public unsafe int GetSectorSize()
        {
            return ((int)(Module1.cvb(m_Native)));
        }

        /// <summary>
        /// 한자 사전에서 뜻 검색
        /// </summary>
        /// <remarks>
        /// 반환되는 결과에는 개행 문자가 있음.
        /// </remarks>
        public string GetSearchMeaning(
        string hangulKeyword,
        string hanjaKeyword)
        {
            return (this.GetSearchMeaning(hangulKeyword, hanjaKeyword, null));
        }

        /// <summary>
        /// 기본 한자 사전과 한자 속담 사전을 동시에 검색할 때의 구분 문자열을 한자 사전 검색 용으로 리셋한다.<p/>
        /// 한자 속담 사전은 구분문자열 설정에 따라 결과가 달라지므로 앞, 뒤 구분자를 default로 재정의해야 한다.
        /// </summary>
        /// <param name="searchType">한자 사전 검색에 영향을 미치는 옵션</param>
        public unsafe void ResetDelimiter(
        HanjaSearchType searchType)
        {
            Module1.cux(m_Native, ((TalretecOfficeUtil.HanjaSearchType)(searchType)));
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(
        [MarshalAs(UnmanagedType.U1)]
        bool disposing)
        {
            // Both branches release the native manager, so finalization frees it too when Dispose
            // was never called.
            if (disposing)
                this.ReleaseNative();
            else
            {
                this.ReleaseNative();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private unsafe TalretecOfficeUtil.HanjaDicManager* m_Native;
    }
    #endregion

    #region HanjaParaphraseManagerProxy
    public partial class HanjaParaphraseManagerProxy : IDisposable
    {
        public HanjaParaphraseManagerProxy()
        {
            unsafe
            {
                m_Native = Module1.cwb();
            }
        }

        private void Destroy()
        {
            this.ReleaseNative();
        }

        /// <summary>
        /// 관리자 폐기
        /// <p>
        /// 외부에서 호출하는 메소드가 아니라 내부에서 소멸 시점에 호출하는 메소드
        /// </p>
        /// </summary>
        private unsafe void ReleaseNative()
        {
            TalretecOfficeUtil.HanjaParaphraseManager* _ptr_m_Native_0 = m_Native;
            if (_ptr_m_Native_0 != null)
            {
                TalretecOfficeUtil.HanjaParaphraseManager* _ptr = _ptr_m_Native_0;

                // Cleanup first, then the 32-byte block is freed, and the field is cleared so
                // repeated release is harmless.
                Module1.cwa(_ptr);
                Module1.delete(_ptr, 32u);
                m_Native = null;
            }
        }

        /// <summary>
        /// 한자 속담 사전을 연다.
        /// </summary>
        public unsafe void Open()
        {
            Module1.cvz(m_Native, 0, 0);
        }

        /// <summary>
        /// 한자 속담 사전을 닫는다.
        /// </summary>
        public unsafe void Close()
        {
            Module1.cvy(m_Native);
        }

        /// <summary>
        /// 한자 속담 사전이 열려 있는지 확인한다.
        /// </summary>
        /// <returns>열려 있으면 true, 아니면 false</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IsOpened()
        {
            return Module1.cvx(m_Native);
        }

        /// <summary>
        /// 기본 한자속담 사전을 리턴한다.
        /// </summary>        
        public unsafe List<string> GetHanjaParaphraseSysList()
        {
            std.StringVector* _v_res;
            // A 12-byte block is allocated and its three pointer-sized fields are zeroed so the
            // native call receives an empty vector with no storage yet.
            std.StringVector* _2_1_1 = (std.StringVector*)Module1.@new(12u);
            if (_2_1_1 == null) _v_res = null;
            else
            {
                *((int*)_2_1_1 + 0) = 0;
                *((int*)_2_1_1 + 1) = 0;
                *((int*)_2_1_1 + 2) = 0;
                _v_res = _2_1_1;
            }
            // On failure the vector is destroyed and its 12-byte block freed here, because no list
            // is built from it and nothing else would release it; callers get null rather than an
            // empty list.
            if (!Module1.cvw(m_Native, _v_res))
            {
                if (_v_res != null)
                {
                    Module1.beb(_v_res);
                    Module1.delete(_v_res, 12u);
                }
                return null;
            }
            // On success ownership of the vector passes to GetConvertList, which builds the
            // managed list.
            return (GetConvertList(_v_res));
        }

        /// <summary>
        /// 사용자 한자 속담 사전을 리턴한다.
        /// </summary>        
        public unsafe List<string> GetHanjaParaphraseUserList()
        {
            std.StringVector* _v_res;
            // Same empty 12-byte vector setup as the system list, filled here by the user list
            // call.
            std.StringVector* _2_1_1 = (std.StringVector*)Module1.@new(12u);
            if (_2_1_1 == null) _v_res = null;
            else
            {
                *((int*)_2_1_1 + 0) = 0;
                *((int*)_2_1_1 + 1) = 0;
                *((int*)_2_1_1 + 2) = 0;
                _v_res = _2_1_1;
            }
            // On failure the vector is destroyed and freed before returning null, matching the
            // system list path.
            if (!Module1.cvv(m_Native, _v_res))
            {
                if (_v_res != null)
                {
                    Module1.beb(_v_res);
                    Module1.delete(_v_res, 12u);
                }
                return null;
            }
            return (GetConvertList(_v_res));
        }

        /// <summary>
        /// 검색 가능한 단어 길이의 최대값을 구한다.<br/>
        /// 기본 한자 사전과 한자 속담 사전을 검색할 때, <br/>
        /// 동일한 단어로 한번에 검색이 가능한지 확인을 하기 위하여 사용할 수 있음(예 : 기본 한자 사전과 한자 속담 사전을 모두 검색하는 동사)
        /// </summary>
        public int GetKeywordMax()
        {
            return (Module1.cvn());
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(
        [MarshalAs(UnmanagedType.U1)]
        bool disposing)
        {
            if (disposing)
                this.ReleaseNative();
            else
            {
                this.ReleaseNative();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private unsafe TalretecOfficeUtil.HanjaParaphraseManager* m_Native;
    }
    #endregion
}
namespace BrineVo
{
    #region HanjaUtilProxy
    public partial class HanjaUtilProxy
    {
        /// <summary>
        /// 한자 유틸을 이용할 수 있는 상황인지를 확인한다.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool IsValidInput()
        {
            return Module1.cwy();
        }

        /// <summary>
        /// 한자 상자 혹은 한자 유틸을 이용할 수 있는 상황인지 check
        /// </summary>
        /// <param name="inputType">한자 입력을 가능하게 하는 경우의 수</param>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool IsValid(
        HanjaInputType inputType)
        {
            return Module1.cwx(((TalretecOfficeUtil.HanjaInputType)(inputType)));
        }

        /// <summary>
        /// 부수 개수를 리턴한다.
        /// </summary>
        /// <returns>부수 개수를 리턴</returns>
        public static int GetRadicalSize()
        {
            return ((int)(Module1.cww()));
        }

        /// <summary>
        /// 특정 부수에 대한 한자들의 개수
        /// </summary>
        /// <param name="radicalNumber">-1인 경우에는 총 한자 개수를 리턴하고, 나머지는 특정 부수에 대한 한자 개수의 합을 리턴</param>
        public static int GetRadicalCount(
        int radicalNumber)
        {
            return ((int)(Module1.cwv(radicalNumber)));
        }

        /// <summary>
        /// 총 한자의 개수
        /// </summary>
        /// <returns>총 한자의 개수</returns>
        public static int GetRadicalCount()
        {
            // Passing -1 asks for the total across all radicals instead of a single radical.
            return (GetRadicalCount(-1));
        }

        /// <summary>
        /// 각 부수 별 획수
        /// </summary>
        /// <param name="radicalIndex">0*~213*</param>
        /// <returns>획수를 리턴</returns>
        public static int GetRadicalStrokes(
        int radicalIndex)
        {
            // The index is cast to unsigned, so a negative index reaches native code as a very
            // large value.
            return ((int)(Module1.cwt(((uint)(radicalIndex)))));
        }

        /// <summary>
        /// 각 부수에 해당 되는 번호 획수
        /// </summary>
        /// <param name="radicalStrokesNumber">1*~17* 로 처리하되 0*은 잘못된 입력으로 -1을 리턴</param>
        /// <returns>부수의 인덱스를 리턴</returns>
        public static int GetRadicalIndex(
        int radicalStrokesNumber)
        {
            // A value of 0 is rejected by the native side with -1, as noted above.
            return ((int)(Module1.cws(((uint)(radicalStrokesNumber)))));
        }

        /// <summary>
        /// 부수에 대한 소분류 차수
        /// </summary>
        /// <param name="radicalIndex">0*~213*</param>
        /// <returns>부수에 대한 소분류 획수를 리턴</returns>
        public static int GetStrokesSize(
        int radicalIndex)
        {
            return (Module1.cwr(((uint)(radicalIndex))));
        }

        /// <summary>
        /// 각 부수에 대한 특정 획수에 대한 한자의 개수
        /// </summary>
        /// <param name="radicalIndex">부수 번호</param>
        /// <param name="strokesIndex">각 부수에 대한 차수 인덱스</param>
        /// <returns>개수를 리턴</returns>
        public static int GetCharIncludeRadicalCount(
        int radicalIndex,
        int strokesIndex)
        {
            return (Module1.cwp(((uint)(radicalIndex)), ((uint)(strokesIndex))));
        }

        /// <summary>
        /// 총 한자의 획수
        /// </summary>
        /// <returns>총 한자의 획수</returns>
        public static int GetTotalStrokesSize()
        {
            return ((int)(Module1.cwn()));
        }

        /// <summary>
        /// 획수에 대한 한자의 개수
        /// </summary>
        /// <param name="totalStrokesIndex">획수 인덱스</param>
        /// <returns>해당 획수에 대한 한자 개수를 리턴</returns>
        public static int GetCharTotalStrokesCount(
        int totalStrokesIndex)
        {
            return ((int)(Module1.cwl(((uint)(totalStrokesIndex)))));
        }

        /// <summary>
        /// 입력된 한자가 실제 존재하는 한자인지 검사한다.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool IsValidHanjaUnicodeBlock(
        ushort chineseCharacter)
        {
            return Module1.cwj(chineseCharacter);
        }

        /// <summary>
        /// 입력된 한자의 유니코드 블록을 알아낸다.
        /// </summary>
        /// <param name="chineseCharacter">한자</param>
        /// <returns>유니코드 블록</returns>
        public static HanjaUnicodeBlock GetHanjaUnicodeBlock(
        ushort chineseCharacter)
        {
            return ((HanjaUnicodeBlock)(Module1.cwi(chineseCharacter)));
        }

        /// <summary>
        /// 한글을 한자로 변환할 때 실행되는 옵션을 알아낸다.
        /// </summary>
        /// <param name="option">구할려는 옵션</param>
        /// <returns>문서 환경 설정 - 문서 환경에서의 값</returns>
        public static int GetToHanjaOption(
        ToHanjaOptionType option)
        {
            return Module1.cwg(((TalretecOfficeUtil.ToHanjaOptionType)(option)));
        }

        /// <summary>
        /// 한글을 한자로 변환할 때 실행되는 옵션을 설정한다.
        /// </summary>
        /// <param name="option">설정할 옵션</param>
        /// <param name="boolean">설정할 값</param>
        /// <returns>설정 결과</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool SetToHanjaOption(
        ToHanjaOptionType option,
        [MarshalAs(UnmanagedType.U1)]
        bool boolean)
        {
            return Module1.cwf(((TalretecOfficeUtil.ToHanjaOptionType)(option)), boolean);
        }

        /// <summary>
        /// 값의 문자열을 받아서 길이 순 동음이의어 결과 중에서 값이 가장 긴 단어 반환
        /// </summary>
        /// <param name="result">출력 받을 변수</param>
        /// <param name="source">input 값</param>
        /// <returns>매칭되는 동음이의어 개수</returns>
        public static int SearchMatchWord(
        ref string result,
        string source)
        {
            // Uses 1 and the default input type for the two extra arguments of the full overload.
            return (HanjaUtilProxy.SearchMatchWord(ref result, source, 1, default(InputHanjaType)));
        }
    }
    #endregion

    #region AutoTextProxy
    public partial class AutoTextProxy : IDisposable
    {
        public static AutoTextProxy GetInstance()
        {
            // Lazy singleton with no locking; two threads arriving together may each create an
            // instance, and disposing the shared instance leaves later callers holding a released
            // object.
            if ((AutoTextProxy.s_Instance == null))
            {
                AutoTextProxy.s_Instance = new AutoTextProxy();
            }
            return AutoTextProxy.s_Instance;
        }

        private static AutoTextProxy s_Instance = null;

        private void Destroy()
        {
            this.ReleaseNative();
        }

        /// <summary>
        /// 등록 가능한 키의 최대 길이를 반환한다.
        /// </summary>
        public int MaxKeyLen()
        {
            // Fixed limit of 11 that is not asked of the native side.
            return 11;
        }

        /// <summary>
        /// 변경된 데이터를 저장한다.
        /// </summary>
        public unsafe void Save()
        {
            Module1.cwz(m_Native);
        }

        /// <summary>
        /// 등록되어 있는 테이블의 개수를 반환한다.
        /// </summary>
        public unsafe int GetCount()
        {
            // The entry count is read straight from byte offset 12 of the native object rather
            // than through a call, so it depends on that layout and on m_Native being set.
            return (*(int*)((byte*)m_Native + 12));
        }

        /// <summary>
        /// 해당 인덱스의 데이터를 지운다.<br/>
        /// ※ 주의 : 메모리 상의 리스트에서만 제거한다.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool Delete(
        int index)
        {
            // Only affects the in-memory list; Save must be called to keep the removal.
            return (Module1.cxc(m_Native, index) == 1);
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(
        [MarshalAs(UnmanagedType.U1)]
        bool disposing)
        {
            if (disposing)
                this.ReleaseNative();
            else
            {
                this.ReleaseNative();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private unsafe CIdiomIME* m_Native;
    }
    #endregion
}
namespace BrineVo
{
    public class TalretecCertificationUtilProxy
    {
        public static void WriteTrialDlgHideTime(
        ulong time)
        {
            Module1.cxx(time);
        }

        public static void DeleteTrialDlgHideTime()
        {
            Module1.cxw();
        }

        /// <summary>
        /// 백신 어시스턴트 설치 여부를 확인하여 설치되어있으면 true를 반환
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool IsInstalledAssistant()
        {
            return Module1.cxn();
        }
    }
}
namespace BrineVo
{
    #region TFDriveItemProxy
    public class TFDriveItemProxy : IDisposable
    {
        /// <summary>
        /// Creates the shared native utility the first time it is needed and keeps it in a static
        /// field for all drive items.
        /// </summary>
        private static unsafe TalretecOfficeUtil.NetfficeUtil* GetUtilInstance()
        {
            if ((TFDriveItemProxy.m_pUtil == null))
            {
                unsafe
                {
                    TalretecOfficeUtil.NetfficeUtil* nativeTemp;
                    TalretecOfficeUtil.NetfficeUtil* nativeTemp1 = (TalretecOfficeUtil.NetfficeUtil*)Module1.@new(((uint)(4)));
                    bool isValid = false;
                    try
                    {
                        if (nativeTemp1 == null)
                        {
                            nativeTemp = null;
                        }
                        else
                        {
                            nativeTemp = Module1.czw(nativeTemp1);
                        }
                        isValid = true;
                    }
                    finally
                    {
                        if (!isValid)
                        {
                            // Frees the raw 4-byte block only if construction threw, so a failed
                            // constructor does not leak it.
                            Module1.delete(nativeTemp1, 4u);
                        }
                    }
                    // If the allocation returned null, the field stays null and the next call
                    // tries to create it again.
                    TFDriveItemProxy.m_pUtil = nativeTemp;
                }
            }
            return TFDriveItemProxy.m_pUtil;
        }

        private unsafe CTalretecTFDriveItem* m_Native;

        private static unsafe TalretecOfficeUtil.NetfficeUtil* m_pUtil;

        public string displayName;

        /// <summary>
        /// The item keeps the pointer it is given and does not take over its lifetime.
        /// </summary>
        public unsafe TFDriveItemProxy(
        CTalretecTFDriveItem* native)
        {
            this.m_Native = native;
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(
        [MarshalAs(UnmanagedType.U1)]
        bool disposing)
        {
            // Both branches end in ReleaseNative; Destroy only forwards to it.
            if (disposing)
                this.Destroy();
            else
            {
                this.ReleaseNative();
            }
        }

        private void Destroy()
        {
            this.ReleaseNative();
        }

        /// <summary>
        /// Releases the static utility shared by every item, not the item's own native pointer, so
        /// disposing one item forces the others to build a new utility on their next call; m_Native
        /// itself is never freed here.
        /// </summary>
        private unsafe void ReleaseNative()
        {
            if ((TFDriveItemProxy.m_pUtil != null))
            {
                TalretecOfficeUtil.NetfficeUtil* _ptr_m_Native_0 = TFDriveItemProxy.m_pUtil;
                if (_ptr_m_Native_0 != null)
                {
                    TalretecOfficeUtil.NetfficeUtil* _ptr = _ptr_m_Native_0;

                    Module1.czx(_ptr);
                    Module1.delete(_ptr, 4u);
                }
                // Cleared so the next GetUtilInstance call creates a fresh utility instead of
                // using freed memory.
                TFDriveItemProxy.m_pUtil = (TalretecOfficeUtil.NetfficeUtil*)0;
            }
        }

        public unsafe int GetFolderContent()
        {
            return Module1.dhd(GetUtilInstance(), ((ITalretecTFDriveItem*)(this.m_Native)));
        }

        public unsafe int GetShareContent()
        {
            return Module1.dhc(GetUtilInstance(), ((ITalretecTFDriveItem*)(this.m_Native)));
        }

        public unsafe ITalretecTFDriveItem* GetNative()
        {
            return ((ITalretecTFDriveItem*)(this.m_Native));
        }

        public unsafe string GetUrlPath()
        {
            return MarshalUtil.ToNetString(this.m_Native->GetUrlPath());
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
    #endregion

    #region NetfficeUtilProxy
    public partial class NetfficeUtilProxy : IDisposable
    {
        /// <summary>
        /// 마지막으로 문서를 가져온 폴더 경로.
        /// </summary>
        static public string LastDirPath = null;

        private unsafe TalretecOfficeUtil.NetfficeUtil* m_pUtil;

        public NetfficeUtilProxy()
        {
        }

        private void Destroy()
        {
            this.ReleaseNative();
        }

        private unsafe void ReleaseNative()
        {
            TalretecOfficeUtil.NetfficeUtil* _ptr_m_pUtil_0 = m_pUtil;
            if (_ptr_m_pUtil_0 != null)
            {
                TalretecOfficeUtil.NetfficeUtil* _ptr = _ptr_m_pUtil_0;

                // Cleanup before freeing the 4-byte block, then the field is reset so release runs
                // at most once per created utility.
                Module1.czx(_ptr);
                Module1.delete(_ptr, 4u);
                m_pUtil = (TalretecOfficeUtil.NetfficeUtil*)0;
            }
        }

        public unsafe int IsSessionValid()
        {
            return Module1.czv(getInstance());
        }

        /// <summary>
        /// 파일 탭 작업 창을 오픈하지 않고 로그인을 하기 위해 구현
        /// 미로그인 상태 또는 Failed 상태에서 Session Init 상태로 천이하기 위하여 구현됨
        /// </summary>
        /// <param name="isConnected">최초 연결 상태에서의 인터넷 연결 상태</param>
        public unsafe int InitNetfficeSession(
        [MarshalAs(UnmanagedType.U1)]
        bool isConnected)
        {
            return Module1.czq(getInstance(), isConnected);
        }

        /// <summary>
        /// 드라이브 루트 경로
        /// </summary>
        public unsafe string GetNetfficeDriveRootPath()
        {
            return (MarshalUtil.ToNetString(Module1.czo(getInstance())));
        }

        /// <summary>
        /// 드라이브 루트 item
        /// </summary>
        public unsafe TFDriveItemProxy GetNetfficeDriveRootItem()
        {
            // The returned item wraps the native root item pointer without taking ownership, so
            // disposing it does not free that item.
            return (new TFDriveItemProxy(((CTalretecTFDriveItem*)(Module1.czm(getInstance())))));
        }

        public unsafe TFDriveItemProxy GetNetfficeDriveShareItem()
        {
            return (new TFDriveItemProxy(((CTalretecTFDriveItem*)(Module1.czl(getInstance())))));
        }

        public unsafe void NetfficeLogout()
        {
            // The cached folder path is cleared before the native logout so a later session does
            // not start in the previous account's folder.
            NetfficeUtilProxy.LastDirPath = null;
            Module1.czj(getInstance());
        }

        /// <summary>
        /// mIResult 값을 리턴한다.
        /// </summary>
        public unsafe int GetResult()
        {
            return Module1.czi(getInstance());
        }

        /// <summary>
        /// 계정 이름
        /// </summary>
        public unsafe string GetAccountName()
        {
            return (MarshalUtil.ToNetString(Module1.czh(getInstance())));
        }

        /// <summary>
        /// 드라이브 URL문자열을 리턴한다.
        /// </summary>
        public unsafe string GetNetfficeDriveOriginUrl()
        {
            return (MarshalUtil.ToNetString(Module1.czf(getInstance())));
        }

        /// <summary>
        /// alias를 리턴한다.
        /// </summary>
        public unsafe string GetAlias()
        {
            return (MarshalUtil.ToNetString(Module1.cze(getInstance())));
        }

        public unsafe int DeleteItem(
        TFDriveItemProxy pItem)
        {
            // pItem must not be null; GetNative is called on it with no check.
            return Module1.cyy(getInstance(), (pItem.GetNative()));
        }

        /// <summary>
        /// 삭제가능한 폴더 여부
        /// </summary>
        /// <remarks>
        /// 공유를 받은 폴더는 삭제 불가
        /// </remarks>
        public unsafe int IsDeletableDir(
        TFDriveItemProxy pItem)
        {
            return Module1.cyx(getInstance(), (pItem.GetNative()));
        }

        /// <summary>
        /// 파일 탭에 추가된 외부 클라우드 여부
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IsCustomNetffice()
        {
            // Any nonzero native result counts as true.
            return (Module1.cyv(getInstance()) != 0);
        }

        /// <summary>
        /// NetffieceUtil Session 생성
        /// </summary>
        /// <returns>Session 생성 유무</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool CreateSession()
        {
            return Module1.cyu(getInstance());
        }

        /// <summary>
        /// NetffieceUtil에서 세션을 생성을 중지한다.
        /// </summary>
        public unsafe void AbortCreateSession()
        {
            Module1.cyt(getInstance());
        }

        /// <summary>
        /// NetffieceUtil에서 Session 찾기
        /// </summary>
        /// <param name="nKnownVfsID">VFS ID</param>
        /// <returns>Session 찾음 유무</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool FindSession(
        int nKnownVfsID)
        {
            // The ID is passed as an unsigned value, so a negative ID becomes a large positive
            // one.
            return (Module1.cys(getInstance(), ((uint)(nKnownVfsID))) != 0);
        }

        /// <summary>
        /// Netffice Drive URL 기준으로 Session 찾기
        /// </summary>
        /// <returns>Session 찾음 유무</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool FindSessionByNetfficeDriveUrl()
        {
            return (Module1.cyr(getInstance()) != 0);
        }

        /// <summary>
        /// 보내기 모듈 사용 초기화
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool InitProtocolModule()
        {
            return Module1.cyq(getInstance());
        }

        /// <summary>
        /// 드라이브와 통신중인지 여부
        /// 작업스레드를 운용하는 경우 어플리케이션 시스템 명령이 실행되지 않도록 작업중인지를 판단
        /// </summary>
        /// <returns>드라이브와 통신중이면 true</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IsNetfficeCommunicating()
        {
            return (Module1.cyo(getInstance()) != 0);
        }

        /// <summary>
        /// 드라이브와 통신중이지 않는 지 확인
        /// 통신 중이면 실패한다.
        /// 통신중임을 알리면 계속 실패할 수 있으므로, 사용을 자제함
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IsNotNetfficeCommunicating()
        {
            return (Module1.cyn(getInstance()) != 0);
        }

        /// <summary>
        /// 파일이 Locked 상태인지 확인
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IsFileLocked(
        TFDriveItemProxy pItem)
        {
            return Module1.cyl(getInstance(), (pItem.GetNative()));
        }

        /// <summary>
        /// 업로드할 수 있는지 확인
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool IsUsable()
        {
            // Uses a fixed dialog resource identifier as the default context.
            return IsUsable("IDS_NetfficeDlg");
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool GetAccountProfile()
        {
            return Module1.cyd(getInstance());
        }

        /// <summary>
        /// Each proxy instance creates its own native utility on first use, separate from the
        /// static one in TFDriveItemProxy.
        /// </summary>
        private unsafe TalretecOfficeUtil.NetfficeUtil* getInstance()
        {
            if ((m_pUtil == null))
            {
                unsafe
                {
                    TalretecOfficeUtil.NetfficeUtil* nativeTemp;
                    TalretecOfficeUtil.NetfficeUtil* nativeTemp1 = (TalretecOfficeUtil.NetfficeUtil*)Module1.@new(((uint)(4)));
                    bool isValid = false;
                    try
                    {
                        if (nativeTemp1 == null)
                        {
                            nativeTemp = null;
                        }
                        else
                        {
                            nativeTemp = Module1.czw(nativeTemp1);
                        }
                        isValid = true;
                    }
                    finally
                    {
                        // Only a throwing constructor leaves isValid false; then the raw block is
                        // freed before the exception continues.
                        if (!isValid)
                        {
                            Module1.delete(nativeTemp1, 4u);
                        }
                    }
                    // A null allocation leaves the field null, so every wrapper method passes null
                    // to the native side until a later allocation succeeds.
                    m_pUtil = nativeTemp;
                }
            }
            return m_pUtil;
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(
        [MarshalAs(UnmanagedType.U1)]
        bool disposing)
        {
            // Both branches release the native utility, so finalization also frees it when Dispose
            // was skipped.
            if (disposing)
                this.ReleaseNative();
            else
            {
                this.ReleaseNative();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
    #endregion
}
namespace BrineVo
{
    public class NativePointerUtil
    {
    }
}
namespace BrineVo
{
    public class ProgressEngineSiteUtil
    {
        private static unsafe Talretec.IProgressEngineSite* GetNative(
        IntPtr progressEngineSite)
        {
            // A zero handle maps to a null native pointer instead of being dereferenced.
            if ((IntPtr.Zero == progressEngineSite))
            {
                return ((Talretec.IProgressEngineSite*)0);
            }
            return ((Talretec.IProgressEngineSite*)(progressEngineSite.ToPointer()));
        }

        private static unsafe Talretec.IProgressOkEngineSite* GetNativeOk(
        IntPtr progressEngineSite)
        {
            // Same zero-handle mapping for the OK-capable site interface.
            if ((IntPtr.Zero == progressEngineSite))
            {
                return ((Talretec.IProgressOkEngineSite*)0);
            }
            return ((Talretec.IProgressOkEngineSite*)(progressEngineSite.ToPointer()));
        }
    }
}
namespace BrineVo
{
    #region VirtualPrinterPLCInfo
    public class VirtualPrinterPLCInfo
    {
        /// <summary>
        /// The values are only stored; nothing is checked here.
        /// </summary>
        public VirtualPrinterPLCInfo(string m_Name, int m_VirtualLink, int m_DefaultSourceVirtual, int m_DefaultSourceOriginal)
        {
            this.m_Name = m_Name;
            this.m_VirtualLink = m_VirtualLink;
            this.m_DefaultSourceVirtual = m_DefaultSourceVirtual;
            this.m_DefaultSourceOriginal = m_DefaultSourceOriginal;
        }

        public string Name
        {
            get { return m_Name; }
        }

        public int VirtualLink
        {
            get { return m_VirtualLink; }
        }

        public int DefaultSourceVirtual
        {
            get { return m_DefaultSourceVirtual; }
        }

        public int DefaultSourceOriginal
        {
            get { return m_DefaultSourceOriginal; }
        }

        private string m_Name;
        private int m_VirtualLink;
        private int m_DefaultSourceVirtual;
        private int m_DefaultSourceOriginal;
    }
    #endregion
}
