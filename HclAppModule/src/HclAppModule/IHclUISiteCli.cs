using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;

namespace HclAppModule
{
    //这些接口是作为URL的端口形式, 实现HCLCore对CLI(w/Foundation, w/.Net Framework, w/CLI参照的工作项......)的访问.

    /// <summary>
    /// 整应用程式的架构接口.使App.cs的一部分实现此.
    /// 处理所有架构生成/消灭, 请求初期化, 
    /// </summary>
    public interface IHclAppSiteCli
    {
        /// <summary>
        /// 创建新架构.
        /// </summary>
        /// <param name="nCmdShow">窗前数值变数.窗前状态指定.</param>
        /// <returns>架构.</returns>
        HclFrameProxy CreateNewFrame(int nCmdShow);

        /// <summary>
        /// 创建试算.
        /// </summary>
        /// <returns>是否附加SmartTag.</returns>
        IHclSmartTagSiteCli CreateSmartTag();
    }


    /// <summary>
    /// 整合模块中的编辑栏接口.
    /// 处理所有编辑栏公用技术.
    /// </summary>
    public interface IHclEqEditSiteCli
    {
        /// <summary>
        /// 编辑栏创建.
        /// </summary>
        void SetFocus();

        /// <summary>
        /// 获取编辑栏窗口.
        /// </summary>
        /// <param name="left">邻域.左.</param>
        /// <param name="top">邻域.上.</param>
        /// <param name="right">邻域.右.</param>
        /// <param name="bottom">邻域.下.</param>
        /// <returns>True: 成功.</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        bool GetWindowRect(ref int left, ref int top, ref int right, ref int bottom);

        /// <summary>
        /// 获取编辑栏字符串.
        /// </summary>
        /// <returns>获取的字符串.</returns>
        string GetText();

        /// <summary>
        /// 在编辑栏设置字符串.
        /// </summary>
        /// <param name="lpszText">设置字符串.</param>
        /// <param name="nSelStart">选择字符串的启示位置.</param>
        /// <param name="nSelEnd">选择字符串的最后位置.</param>
        void SetText(string lpszText, int nSelStart, int nSelEnd);

        /// <summary>
        /// 在选择编辑栏字符创内的某一邻域.
        /// </summary>
        /// <param name="nStart">选择字符串的启示位置.</param>
        /// <param name="nEnd">选择字符串的最后位置.</param>
        void GetSel(ref int nStart, ref int nEnd);

        /// <summary>
        /// 选择编辑栏中的某个字符.
        /// </summary>
        /// <param name="nStart">选择字符串的启示位置.</param>
        /// <param name="nEnd">选择字符串的最后位置.</param>
        void SetSel(int nStart, int nEnd);

        /// <summary>
        /// 复制选择的编辑栏字符.
        /// </summary>
        void Copy();

        /// <summary>
        /// 删除选择的编辑栏字符.
        /// </summary>
        void Cut();

        /// <summary>
        /// 剪贴选择的编辑栏字符.
        /// </summary>
        void Paste();

        /// <summary>
        /// 询问可否返回.
        /// </summary>
        /// <returns>True: 可以返回.</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        bool CanUndo();

        /// <summary>
        /// 询问可否再做.
        /// </summary>
        /// <returns>True: 可以再做.</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        bool CanRedo();

        /// <summary>
        /// 返回前一个编辑栏操作.
        /// </summary>
        /// <returns>True: 成功.</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        bool Undo();

        /// <summary>
        /// 再做前一个编辑栏操作.
        /// </summary>
        /// <returns>True: 成功.</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        bool Redo();

        /// <summary>
        /// 确认编辑栏是否为Overwrite Mode.
        /// </summary>
        /// <returns>True: Overwrite Mode.</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        bool IsOverwriteMode();

        /// <summary>
        /// 把编辑栏的键报告传送到VCL的编辑栏里.
        /// </summary>
        /// <param name="uMsg">窗口发出的消息.</param>
        /// <param name="wParam">发生键盘的对象的窗口的句柄.</param>
        /// <param name="lParam">消息的详细报告.</param>
        /// <returns>True: 成功.</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        bool RelayKeyMessage(int uMsg, int wParam, int lParam);
    }


    /// <summary>
    /// 整合模块中的整架接口.
    /// 处理所有架构公用技术.
    /// </summary>
    public interface IHclFrameSiteCli
    {
        /// <summary>
        /// 获取架构窗口句柄.
        /// </summary>
        /// <returns>取得的架構窗口句柄.</returns>
        IntPtr GetWindowHandle();

        /// <summary>
        /// 架构窗口启动.
        /// </summary>
        void Activate();

        /// <summary>
        /// 关闭架构窗口和架构.
        /// </summary>
        /// <param name="option">未使用选项.</param>
        /// <returns>True: 成功.</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        bool CloseFrame(int option);

        /// <summary>
        /// 显示/隐藏架构窗口.
        /// </summary>
        /// <param name="bShow">True: 架构窗口设置为可见性.</param>
        /// <returns>True: 成功.</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        bool ShowWindow([MarshalAs(UnmanagedType.U1)] bool bShow);

        /// <summary>
        /// 显示/隐藏窗口.
        /// </summary>
        /// <returns>True: 显示架构窗口.</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        bool IsWindowVisible();

        /// <summary>
        /// Designate initializing parameter nOffSet in order to send WM_FRAME_IN_PLACE_ACTIVE.
        /// </summary>
        /// <param name="show">If the value is TRUE then the "WM_FRAME_IN_PLACE_ACTIVATE" event is called.</param>
        /// <returns>成功与不成功.</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        bool SetShowFrameInPlaceActive([MarshalAs(UnmanagedType.U1)] bool show);

        /// <summary>
        /// 設定窗口形式.
        /// </summary>
        /// <param name="nCmdShow">找出,你資訊的表欄窗口的真實數據.</param>
        void SetWindowState(int nCmdShow);

        /// <summary>
        /// 表示整個架构窗口的状态值...
        /// </summary>
        /// <returns>事情窗口状态代码.</returns>
        int GetWindowState();

        /// <summary>
        /// 发牌正现的实线, 回线, 念茹, QVT 输出给他画面领域. 成: Foundation
        /// </summary>
        System.Windows.Size GetViewAreaSize();

        /// <summary>
        /// 架构窗口指标.
        /// </summary>
        /// <param name="type">窗口设置.</param>
        void ArrangeWindow(int type);

        /// <summary>
        /// 编辑模式和查看模式请设置.
        /// </summary>
        /// <param name="layoutType">个人设置模式.</param>
        void SetActiveLayout(int layoutType);

        /// <summary>
        /// 打开文档.
        /// </summary>
        /// <param name="path">文件.</param>
        /// <param name="opentype">只幼阿或人阿.</param>
        /// <param name="openattr">只幼阿或人阿.</param>
        /// <param name="arg">文件前缀.</param>
        /// <returns>True: 成功.</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        bool OpenDocument(String path, UInt32 opentype, UInt32 openattr, string arg);

        /// <summary>
        /// 开启用于字符读取的文件.
        /// 为通过使用树型的浏览器来筛选文件, 在给出之前显示Dialog Box
        /// </summary>
        /// <param name="openattr">文件读取格式.</param>
        /// <returns>True: 成功.</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        bool OpenDocument(UInt32 openattr);

        /// <summary>
        /// 开启用于字符读取的文件.
        /// 为通过使用树型的浏览器来筛选文件, 在给出之前显示Dialog Box
        /// </summary>
        /// <param name="pathList">选中的文件路径.</param>
        /// <param name="openAttr">文件读取格式.</param>
        /// <param name="FileFilter">文件确认过滤.</param>
        /// <param name="filterIndex">筛选组的数值.</param>
        /// <param name="dialogTitle">文档标题.</param>
        /// <param name="allowMultiSelect">是否是多选.</param>
        /// <returns>True: 成功.</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        bool GetOpenFilename(ref List<String> pathList, ref UInt32 openAttr, String FileFilter, Int32 filterIndex, String dialogTitle, [MarshalAs(UnmanagedType.U1)] bool allowMultiSelect);

        /// <summary>
        /// 为通过使用树型的浏览器来筛选文件, 在给出之前显示Dialog Box
        /// </summary>
        /// <param name="path">选中的文件路径.</param>
        /// <param name="saveAttr">文件保存格式.</param>
        /// <param name="filterIndex">筛选组的数值.</param>
        /// <param name="initialFileName">将要以原名字储存的文件.</param>
        /// <param name="fileFilter">文件确认过滤.</param>
        /// <param name="dialogTitle">文档标题.</param>
        /// <returns>True: 成功.</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        bool GetSaveAsFilename(ref string path, ref uint saveAttr, ref int filterIndex, string initialFileName, string fileFilter, string dialogTitle);

        /// <summary>
        /// 开始全升屏.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        bool StartFullScreen();

        /// <summary>
        /// 全萌屏结束.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        bool EndFullScreen();

        /// <summary>
        /// 全萌屏形态.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        bool IsFullScreen();

        /// <summary>
        /// 恶性读取模式.
        /// </summary>
        void SetHclView();

        /// <summary>
        /// 格式读取模式.
        /// </summary>
        void SetPageLayoutView();

        /// <summary>
        /// 获取当前皮肤.
        /// </summary>
        /// <param name="skinName">皮肤.</param>
        void GetCurSkinName(ref string skinName);

        /// <summary>
        /// 调剂编辑栏和等式的大小差额.
        /// </summary>
        void SetSplitPos(int x, int y);

        /// <summary>
        /// 如果编辑栏太大, 设置编辑栏和等式空间的大小差额
        /// </summary>
        void NeedsRecoverSplitHorz(int height);

        /// <summary>
        /// 如果编辑栏太大, 设置编辑栏和等式空间的大小差额.
        /// </summary>
        void NeedsRecoverSplitVert(int width);

        /// <summary>
        /// 编辑栏的全部大小.
        /// </summary>
        int GetEqBarHeight();

        /// <summary>
        /// 获取编辑栏区域的行.
        /// </summary>
        int GetEqBarVisibleLines();

        /// <summary>
        /// 增大编辑栏区域的变更.
        /// </summary>
        void SetEqBarVisibleLines(int nLines);

        /// <summary>
        /// 对象名字的准备文本.
        /// </summary>
        void SetNameDefineText(string lpszText);

        /// <summary>
        /// 编辑一个大小.
        /// </summary>
        int GetEqResizerHeight();

        /// <summary>
        /// 对象名字的准备文本.
        /// </summary>
        void SetStatusBarText(string lpszText);

        /// <summary>
        /// 对象名字的准备文本.
        /// </summary>
        string GetStatusBarText();

        /// <summary>
        /// 架构Key.
        /// </summary>
        string GetFrameId();

        /// <summary>
        /// 读取条.
        /// </summary>
        void ProgressStatus(int value, string text);

        /// <summary>
        /// 以窗口的当前. 强制执行标题.
        /// </summary>
        void UpdateCaption();

        /// <summary>
        /// 改变大小.
        /// </summary>
        void UpdateLayout(int layoutType);

        /// <summary>
        /// 选择查看窗格.
        /// </summary>
        void ShowWorkSpace(int nID, [MarshalAs(UnmanagedType.U1)] bool show);

        /// <summary>
        /// 筛选工作窗格的打开或关闭.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        bool IsWorkSpaceVisible(int nID);

        /// <summary>
        /// 当工作窗格是标签形式.
        /// </summary>
        void UpdateWorkspace(string id);

        /// <summary>
        /// 将会Options返回架构.
        /// </summary>
        void GetSavePdfOptions(ref int nRange, ref int nTarget, ref int nQuality, ref int nHiddenSheet, ref int nStartPage, ref int nEndPage);

        /// <summary>
        /// 清除用户目录.
        /// </summary>
        void ClearUserCatalog();

        /// <summary>
        /// 读取默认数词.
        /// </summary>
        /// <param name="type">数词类型.</param>
        /// <param name="isShape">True: 对象试算重视.</param>
        /// <returns>改变的函数.</returns>
        int GetDefaultPrecision(Int32 type, [MarshalAs(UnmanagedType.U1)] bool isShape);

        /// <summary>
        /// 询问家庭助手是否设置.
        /// </summary>
        /// <returns>True: 设置家庭助手.</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        bool IsInstalledAssistant();
    }


    /// <summary>
    /// 我从工具架通长.
    /// </summary>
    public interface IHclSmartTagSiteCli
    {
        /// <summary>
        /// 读取工具库状态.
        /// </summary>
        /// <returns></returns>
        [return: MarshalAs(UnmanagedType.U1)]
        bool IsOpen();

        /// <summary>
        /// 请求显示工具库.
        /// </summary>
        /// <param name="leftPos">锚点信息 => 左</param>
        /// <param name="topPos">锚点信息 => 上</param>
        /// <param name="rightPos">锚点信息 => 右</param>
        /// <param name="bottomPos">锚点信息 => 下</param>
        /// <param name="leftInterval">锚点信息 => 左 => 间隔</param>
        /// <param name="topInterval">锚点信息 => 上 => 间隔</param>
        /// <param name="rightInterval">锚点信息 => 右 => 间隔</param>
        /// <param name="bottomInterval">锚点信息 => 下 => 间隔</param>
        /// <param name="bContainsRow">锚点信息 => 包含: True</param>
        /// <param name="bContainsCol">锚点信息 => 包含: True</param>
        /// <param name="bRTL">锚点信息 => 包含: True</param>
        /// <param name="type">状态值 => 不要对Clear作业采取任何行动.</param>
        /// <param name="paneID">状态值 => 不要对Clear作业采取任何行动.</param>
        void ShowCtrl(int leftPos, int topPos, int rightPos, int bottomPos, int leftInterval, int topInterval, int rightInterval, int bottomInterval, [MarshalAs(UnmanagedType.U1)] bool bContainsRow, [MarshalAs(UnmanagedType.U1)] bool bContainsCol, [MarshalAs(UnmanagedType.U1)] bool bRTL, int type, int paneID);

        /// <summary>
        /// 请求更新一下. 假头如力强制更新.
        /// </summary>
        /// <param name="leftPos">锚点信息 => 左</param>
        /// <param name="topPos">锚点信息 => 上</param>
        /// <param name="rightPos">锚点信息 => 右</param>
        /// <param name="bottomPos">锚点信息 => 下</param>
        /// <param name="leftInterval">锚点信息 => 左 => 间隔</param>
        /// <param name="topInterval">锚点信息 => 上 => 间隔</param>
        /// <param name="rightInterval">锚点信息 => 右 => 间隔</param>
        /// <param name="bottomInterval">锚点信息 => 下 => 间隔</param>
        /// <param name="bContainsRow">锚点信息 => 包含: True</param>
        /// <param name="bContainsCol">锚点信息 => 包含: True</param>
        /// <param name="bRTL">锚点信息 => 包含: True</param>
        /// <param name="paneID">状态值 => 不要对Clear作业采取任何行动.</param>
        void UpdateCtrl(int leftPos, int topPos, int rightPos, int bottomPos, int leftInterval, int topInterval, int rightInterval, int bottomInterval, [MarshalAs(UnmanagedType.U1)] bool bContainsRow, [MarshalAs(UnmanagedType.U1)] bool bContainsCol, [MarshalAs(UnmanagedType.U1)] bool bRTL, int paneID);

        /// <summary>
        /// 功能未使用. 反过来只能帮对象试算. 不算是该类的事件.
        /// </summary>
        void HideCtrl();

        /// <summary>
        /// 清除工具库的技术.
        /// </summary>
        void DestroyCtrl();
    }


    /// <summary>
    /// hwpviewscroll.h在此定义存根用于完成.
    /// </summary>
    public interface IHclViewScrollSiteCli
    {
        /// <summary>
        /// 获取滚动杆的信息.
        /// </summary>
        /// <param name="bar">滚动杠杆.</param>
        /// <param name="pinfo">滚动杆的信息.</param>
        /// <returns>成功与不成功.</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        bool GetScrollInfo(int bar, ScrollInfo pinfo);

        /// <summary>
        /// 把滚动杆的信息设置好. 当当前滚动杆的滚动杆杆信息太可以的情况下, 这项功能可以用.
        /// </summary>
        /// <param name="bar">滚动杠杆.</param>
        /// <param name="pinfo">滚动杆的信息.</param>
        void SetScrollInfo(int bar, ScrollInfo pinfo);

        /// <summary>
        /// 请求滚动杆的用法栏里, 确认说明.
        /// 备注: 是原来Old-Style的GWP转移过来的.
        /// </summary>
        /// <param name="tooltip">确认说明</param>
        void SetScrollTooltip(string tooltip);
    }
}
