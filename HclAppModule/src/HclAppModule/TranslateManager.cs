/*
 * Wraps the frame's native translate manager for the translation pane. Each call first resolves
 * the native object through GetNative, which goes through m_Frame. It then either forwards to a
 * Module1 entry point or reads or writes a field at a fixed byte offset of that object. Dispose,
 * whether explicit or from the finalizer, only drops the frame reference, after which GetNative
 * yields null. The login and cancel-session-check flags live only on the managed side.
 * TranslateData carries one item whose native UTF-16 texts are copied into managed strings.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Forms;

namespace HclAppModule
{
    /// <summary>
    /// One translation item. ItemAt fills it from the three text pointers and the eight ints that
    /// _TranslateManager_GetItem writes, passing values[7] != 0 as modify and false as editing.
    /// </summary>
    public class TranslateData
    {
        public string originText;
        public string translatedText;
        public string originTotalText;
        /// <summary>
        /// ActivateTranslateItem passes row, col, shapeId and memoId back to the engine to select
        /// the item's place in the document.
        /// </summary>
        public int row; //位置相关
        public int col; //位置相关
        public int shapeId; //位置相关(图形中的翻译)
        public int memoId; //位置相关(批注中的翻译)
        public int start; //位置相关(批注中的翻译)
        public int end; //位置相关(批注中的翻译)
        public int type; //信息添加
        /// <summary>
        /// Comes from the eighth int of the GetItem buffer: any nonzero value sets it, so 0 gives
        /// false and 1 or 2 give true.
        /// </summary>
        public bool isModify; //知道类型是修改或添加
        public bool isEditing; //状态相关

        /// <summary>
        /// 构造函数.
        /// </summary>
        /// <param name="nOriginText">语种类型.角标.</param>
        /// <param name="nTranslatedText">语种类型.</param>
        /// <param name="nOriginTotalText">语种类型.文档中的类型.</param>
        /// <param name="nRow">行(批注中表示批注编号).</param>
        /// <param name="nCol">列(批注中表示AL理解术语翻译).</param>
        /// <param name="nShapeId">图形中的翻译.</param>
        /// <param name="nMemoId">批注中的翻译.</param>
        /// <param name="nStart">批注中的翻译.</param>
        /// <param name="nEnd">批注中的翻译.</param>
        /// <param name="nType">1: 右键菜单, 增加添加及自动添加状态判断.</param>
        /// <param name="modify">编辑框的状态.</param>
        /// <param name="editing">测否弹出框.</param>
        public unsafe TranslateData(ushort* nOriginText, ushort* nTranslatedText, ushort* nOriginTotalText, Int32 nRow, Int32 nCol, Int32 nShapeId,
            Int32 nMemoId, Int32 nStart, Int32 nEnd, Int32 nType, [MarshalAs(UnmanagedType.U1)] bool modify, [MarshalAs(UnmanagedType.U1)] bool editing)
        {
            // new string(char*) copies up to the first null char, so the item keeps its text after
            // the native buffer changes; a null pointer gives an empty string.
            originText = new string((char*)nOriginText);
            translatedText = new string((char*)nTranslatedText);
            originTotalText = new string((char*)nOriginTotalText);
            row = nRow;
            col = nCol;
            shapeId = nShapeId;
            memoId = nMemoId;
            start = nStart;
            end = nEnd;
            type = nType;
            isModify = modify;
            isEditing = editing;
        }
    }

    /// <summary>
    /// <para>此类用来管理翻译的全部业务, 是全局的.</para>
    /// </summary>
    public partial class TranslateManager : IDisposable
    {
        /// <summary>
        /// The only route to the native object: GetNative returns null once this is null, and every
        /// native call below starts from GetNative.
        /// </summary>
        private HclFrameProxy m_Frame;
        /// <summary>
        /// Kept here only; SetLogin and GetLogin read and write it, and no native call receives it.
        /// </summary>
        private bool m_Login;
        //禁用在线翻译时, 取消会话检测
        private bool m_CancelSessionCheck;

        /// <summary>
        /// 构造函数.
        /// </summary>
        /// <param name="frame">框架.</param>
        public TranslateManager(HclFrameProxy frame)
        {
            m_Frame = frame;
            m_Login = false;
            m_CancelSessionCheck = false;
        }

        /// <summary>
        /// <para>析构函数.</para>
        /// </summary>
        ~TranslateManager()
        {
            // The finalizer path calls Dispose(false), which also only clears m_Frame; no native
            // memory is released by this class.
            Dispose(false);
        }

        /// <summary>
        /// 明确释放.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // Keeps the finalizer from running Dispose(false) again after an explicit Dispose.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// 释放操作.
        /// </summary>
        /// <param name="isDispose">是否明确释放.</param>
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool isDispose)
        {
            // Both branches do the same work, clearing m_Frame, so the disposing flag does not
            // change the outcome.
            if (isDispose)  //提供对象实例显式释放时的操作, 是否释放对象使用资源.
            {
                //可释放对象是实现了接口IDisposable的对象
                //释放对象资源
                _Free_1_0();
            }
            else            //保证在实例未能明确释放分配资源时对其分配资源进行释放.
            {
                _Free_1_1();
            }
        }

        /// <summary>
        /// 释放对象资源.
        /// </summary>
        private void _Free_1_0()
        {
            m_Frame = null;
        }

        /// <summary>
        /// 释放对象资源.
        /// </summary>
        private void _Free_1_1()
        {
            m_Frame = null;
        }

        /// <summary>
        /// 翻译准备.
        /// </summary>
        public unsafe void OnTranslateReady()
        {
            // Passes whatever GetNative resolves at call time, so each call follows the frame
            // currently held in m_Frame.
            Module1._TranslateManager_OnTranslateReady(GetNative());
        }

        /// <summary>
        /// 翻译语种启动.
        /// </summary>
        public unsafe void OnTranslateLanguageStart()
        {
            Module1._TranslateManager_OnTranslateLanguageStart(GetNative());
        }

        /// <summary>
        /// 翻译启动.
        /// </summary>
        public unsafe void OnTranslateStart()
        {
            Module1._TranslateManager_OnTranslateStart(GetNative());
        }

        /// <summary>
        /// 翻译找停止.
        /// </summary>
        public unsafe void OnTranslateAbort()
        {
            Module1._TranslateManager_OnTranslateAbort(GetNative());
        }

        /// <summary>
        /// 翻译结果初始化.
        /// </summary>
        public unsafe void OnTranslateReset()
        {
            Module1._TranslateManager_OnTranslateReset(GetNative());
        }

        /// <summary>
        /// 翻译帮助.
        /// </summary>
        public unsafe void OnTranslateHelp()
        {
            Module1._TranslateManager_OnTranslateHelp(GetNative());
        }

        /// <summary>
        /// 翻译语种类型.
        /// </summary>
        public unsafe void OnTranslateType(Int32 type)
        {
            // Writes type directly into the 4-byte int at byte offset 156 of the native manager,
            // the same field that GetTranslateType reads back, instead of going through an entry
            // point.
            var nTempNativeInstance = GetNative();
            {
                * ((Int32*)((Int64)nTempNativeInstance + 156)) = type;
            }
        }

        /// <summary>
        /// 翻译行动.
        /// </summary>
        public unsafe void OnTranslateAction()
        {
            Module1._TranslateManager_OnTranslateAction(GetNative());
        }

        /// <summary>
        /// 翻译历史初期化.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool OnTranslatePreviousHistory()
        {
            Int32 nTemp;
            // Only a native result of exactly 1 counts as true, so a value such as 2 returns
            // false; the other checks below accept any nonzero value.
            nTemp = Module1._TranslateManager_OnTranslatePreviousHistory(GetNative());
            return nTemp == 1;
        }

        /// <summary>
        /// 文档语种代码.
        /// </summary>
        public unsafe void SetDocumentLanguageCode(Int32 currentLanguage)
        {
            Module1._TranslateManager_SetDocumentLanguageCode(GetNative(), currentLanguage);
        }

        /// <summary>
        /// 翻译语种代码.
        /// </summary>
        public unsafe void SetTranslateLanguageCode(Int32 currentLanguage)
        {
            Module1._TranslateManager_SetTranslateLanguageCode(GetNative(), currentLanguage);
        }

        /// <summary>
        /// 发生错误.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IsErrorState()
        {
            Int32 nTemp;
            // Any nonzero native result maps to true, for example 3 gives true and 0 gives false.
            nTemp = (Module1._TranslateManager_IsErrorState(GetNative()) == 0) ? 0 : 1;
            return nTemp != 0;
        }

        /// <summary>
        /// 设置是否发生错误.
        /// </summary>
        public unsafe void SetErrorState([MarshalAs(UnmanagedType.U1)] bool isError)
        {
            // The flag goes to the engine as the int 1 or 0.
            Module1._TranslateManager_SetErrorState(GetNative(), (Int32)(isError ? 1 : 0));
        }

        /// <summary>
        /// 翻译语种类型.
        /// </summary>
        public unsafe Int32 GetTranslateType()
        {
            // The field that OnTranslateType writes, at byte offset 156.
            return *((Int32*)((Int64)GetNative() + 156));
        }

        /// <summary>
        /// 翻译状态.
        /// </summary>
        public unsafe Int32 GetTranslateState()
        {
            // The state is the int at byte offset 152, in TranslateState numbering: for example 5
            // is Complete and 6 is Abort.
            return *((Int32*)((Int64)GetNative() + 152));
        }

        /// <summary>
        /// 翻译作业的进度值.
        /// </summary>
        public unsafe Double GetProgressValue()
        {
            // A double read from byte offset 144, directly before the state field at 152.
            return *((Double*)((Int64)GetNative() + 144));
        }

        /// <summary>
        /// 对象在线翻译计数.
        /// </summary>
        public unsafe Int32 GetTranslateTotalAmount()
        {
            // The four counts are consecutive ints at byte offsets 28, 32, 36 and 40: total,
            // remaining, charged total and charged remaining.
            return *((Int32*)((Int64)GetNative() + 28));
        }

        /// <summary>
        /// 对象在线翻译计数.
        /// </summary>
        public unsafe Int32 GetTranslateRemainAmount()
        {
            return *((Int32*)((Int64)GetNative() + 32));
        }

        /// <summary>
        /// 对象在线翻译计数.
        /// </summary>
        public unsafe Int32 GetTranslateTotalChargedAmount()
        {
            return *((Int32*)((Int64)GetNative() + 36));
        }

        /// <summary>
        /// 对象在线翻译计数.
        /// </summary>
        public unsafe Int32 GetTranslateRemainChargedAmount()
        {
            return *((Int32*)((Int64)GetNative() + 40));
        }

        /// <summary>
        /// 翻译结果是否更新.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IsUpdateResult()
        {
            Byte nTemp;
            nTemp = (Byte)((Module1._TranslateManager_IsUpdateResult(GetNative()) == 0) ? 0 : 1);
            return nTemp != 0;
        }

        /// <summary>
        /// 重置翻译结果更新状态.
        /// </summary>
        public unsafe void ResetUpdateResult()
        {
            Module1._TranslateManager_ResetUpdateResult(GetNative());
        }

        /// <summary>
        /// 刷新付费剩余量.
        /// </summary>
        public unsafe void RefreshPaidRemainAmount()
        {
            // Asks the engine to refresh the charged remaining amount that
            // GetTranslateRemainChargedAmount reads.
            Module1._TranslateManager_RefreshPaidRemainAmount(GetNative());
        }

        /// <summary>
        /// 最后的错误代码.
        /// </summary>
        public unsafe Int32 GetLastErrorCode()
        {
            // The int at byte offset 168; GetLastErrorMessage passes this code to the native
            // message lookup.
            return *((Int32*)((Int64)GetNative() + 168));
        }

        /// <summary>
        /// 支付标志.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool GetIsPaymentFlag(Int32 flag)
        {
            Byte nTemp;
            // Flag takes the PaymentFlag numbering: Enterprise is 0 and Combo_Team is 1. Any
            // nonzero native answer gives true.
            nTemp = (Byte)((bool)(Module1._TranslateManager_GetIsPaymentFlag(GetNative(), flag) == 0) ? 0 : 1);
            bool result02;
            result02 = (bool)(nTemp != 0);
            return result02;
        }

        /// <summary>
        /// 翻译语种支持与否.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool CheckSelectedLanguagePair()
        {
            Int32 nTemp;
            nTemp = (Module1._TranslateManager_CheckSelectedLanguagePair(GetNative()) == 0) ? 0 : 1;
            return nTemp != 0;
        }

        /// <summary>
        /// 网络状态检查.
        /// </summary>
        /// <returns></returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool CheckTranslateNetworkState()
        {
            Int32 nTemp;
            nTemp = (Module1._TranslateManager_CheckTranslateNetworkState(GetNative()) == 0) ? 0 : 1;
            return nTemp != 0;
        }

        /// <summary>
        /// 翻译文本长度.
        /// </summary>
        public unsafe Int32 GetTranslatedLength()
        {
            // The translated length and its limit are adjacent ints at byte offsets 180 and 184;
            // the limit is read and written by the two methods below.
            return *((Int32*)((Int64)GetNative() + 180));
        }

        /// <summary>
        /// 翻译文本长度.
        /// </summary>
        public unsafe Int32 GetTranslatedLengthLimit()
        {
            return *((Int32*)((Int64)GetNative() + 184));
        }

        /// <summary>
        /// 翻译文本长度.
        /// </summary>
        public unsafe void SetTranslatedLengthLimit(Int32 limitedLength)
        {
            * ((Int32*)((Int64)GetNative() + 184)) = limitedLength;
        }

        /// <summary>
        /// 翻译项大小.
        /// </summary>
        public unsafe Int32 GetTranslateItemsSize()
        {
            // GetTranslateItems returns a pointer to the native item container, and the count is
            // the int at byte 4 of it. GetTranslateList loops this many times and skips the
            // indexes that GetItem rejects.
            return *((Int32*)((Int64)Module1._TranslateManager_GetTranslateItems(GetNative()) + 4));
        }

        /// <summary>
        /// 设置登录状态.
        /// </summary>
        /// <param name="login">登录状态.</param>
        public void SetLogin([MarshalAs(UnmanagedType.U1)] bool login)
        {
            // Only the managed flag changes; the engine is not told.
            m_Login = login;
        }

        /// <summary>
        /// 获取登录状态.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool GetLogin()
        {
            return m_Login;
        }

        /// <summary>
        /// 操纵.
        /// </summary>
        /// <returns></returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool IsCancelSessionCheck()
        {
            // Set only through SetCancelSessionCheck; within this class nothing else reads it.
            return m_CancelSessionCheck;
        }

        /// <summary>
        /// 操纵.
        /// </summary>
        public void SetCancelSessionCheck([MarshalAs(UnmanagedType.U1)] bool cancelSessionCheck)
        {
            m_CancelSessionCheck = cancelSessionCheck;
        }

        /// <summary>
        /// 在线翻译产品认证.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool CheckProductCertification()
        {
            Int32 nResult;
            // A native result of 0 gives false and any other value gives true.
            nResult = (bool)(Module1._TranslateManager_CheckProductCertification(GetNative()) == 0) ? 0 : 1;
            bool result;
            result = (bool)(nResult != 0);
            return result;
        }
    }
}
