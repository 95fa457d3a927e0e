/*
 * Wraps a TextToColumnsImpl as a framework widget that previews text split into columns. GetImpl
 * creates the impl on first use and subscribes three handlers that re-raise its selection and
 * scroll events from this widget; Dispose removes them and disposes the impl. Every property and
 * method forwards to the impl, so even reading a property creates it. Per-column format calls act
 * on the impl's selected column unless an index is given.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Hcl.Native;
using Talretec.Controls;
using Talretec.Foundation.Interface;
using BrineVo;

namespace Hcl.Widgets
{
    public class TextToColumns : Talretec.Controls.Widgets.Widget
    {
        #region protected 멤버 변수

        /// <summary>
        /// 다른 컨트롤에서 사용할수 있도록 Fix해놓은 Impl 객체입니다.
        /// 생성자에서 재정의하지 마세요.
        /// </summary>
        protected TextToColumnsImpl impl;

        #endregion

        /// <summary>
        /// Guards Dispose against running twice; it is set only after the base disposal finishes.
        /// </summary>
        private bool disposed;

        #region Public 프로퍼티

        /// <summary>
        /// 보기의 종류
        /// </summary>
        public ViewMode ViewMode
        {
            get
            {
                return this.GetImpl().ViewMode;
            }
            set
            {
                this.GetImpl().ViewMode = value;
            }
        }

        /// <summary>
        /// 데이터 형식
        /// </summary>
        public DataType DataType
        {
            get
            {
                return this.GetImpl().DataType;
            }
            set
            {
                this.GetImpl().DataType = value;
            }
        }

        /// <summary>
        /// 구분 형식
        /// </summary>
        public DelimiterType DelimiterType
        {
            get
            {
                return this.GetImpl().DelimiterType;
            }
            set
            {
                this.GetImpl().DelimiterType = value;
            }
        }

        /// <summary>
        /// 기타 문자 입력 박스에 입력된 문자
        /// </summary>
        public char? DelimiterEtc
        {
            get
            {
                return this.GetImpl().DelimiterEtc;
            }
            set
            {
                this.GetImpl().DelimiterEtc = value;
            }
        }

        /// <summary>
        /// [연속된 구분 기호를 하나로 처리]옵션을 사용여부를 반환합니다.
        /// </summary>
        public bool IsReDelimiterToOne
        {
            get
            {
                return this.GetImpl().IsReDelimiterToOne;
            }
            set
            {
                this.GetImpl().IsReDelimiterToOne = value;
            }
        }

        /// <summary>
        /// 묶는 형식
        /// </summary>
        public BunchType BunchType
        {
            get
            {
                return this.GetImpl().BunchType;
            }
            set
            {
                this.GetImpl().BunchType = value;
            }
        }

        public int ColumnsCount
        {
            // Reads the impl's column count, creating the impl if it does not exist yet.
            get { return this.GetImpl().Columns.Count; }
        }

        #endregion

        #region Public 이벤트

        /// <summary>
        /// SelectedColumnChanged is raised with this widget as sender and empty args; the two
        /// scroll events pass the impl's own sender and args through unchanged.
        /// </summary>
        public event EventHandler SelectedColumnChanged;
        public event System.Windows.Controls.ScrollChangedEventHandler ScrollChanged;
        public event System.Windows.RoutedPropertyChangedEventHandler<double> VScrollChanged;

        #endregion

        #region 생성자 / 소멸자

        public TextToColumns(Talretec.Controls.Engine engine) :
            base(engine)
        {
        }

        /// <summary>
        /// Handlers are detached before the impl is disposed and cleared; the flag is set after the
        /// base call, so a second Dispose returns at once.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (this.disposed == true)
            {
                return;
            }

            if (disposing == true)
            {
                this.UnregisterEvent();

                if (this.impl != null)
                {
                    this.impl.Dispose();
                    this.impl = null;
                }
            }

            base.Dispose(disposing);
            this.disposed = true;
        }

        /// <summary>
        /// Removes new delegates for the same methods, which compare equal to the ones GetImpl
        /// added, so each removal matches its subscription.
        /// </summary>
        private void UnregisterEvent()
        {
            if (this.impl != null)
            {
                this.impl.SelectedColumnChanged -= new EventHandler(this.impl_SelectedColumnChanged);
                this.impl.ScrollChanged -= new System.Windows.Controls.ScrollChangedEventHandler(impl_ScrollChanged);
                this.impl.VScrollChanged -= new System.Windows.RoutedPropertyChangedEventHandler<double>(impl_VScrollChanged);
            }
        }
        #endregion

        /// <summary>
        /// Reports no mnemonic support for this widget.
        /// </summary>
        public override bool IsSupportMnemonic
        {
            get { return false; }
        }

        #region Public 함수

        /// <summary>
        /// Matches only this widget by exact id; null or empty ids match nothing, and no child is
        /// searched.
        /// </summary>
        public override ITalretecView Find(string id, bool descendant)
        {
            if (string.IsNullOrEmpty(id) == true)
            {
                return null;
            }

            if (this.Id == id)
            {
                return this;
            }

            return null;
        }

        /// <summary>
        /// Hidden widgets skip refreshing.
        /// </summary>
        public override void Update(int flag)
        {
            if (this.Visibility != Talretec.Foundation.Interface.AttrType.Visibility.Show)
            {
                return;
            }

            base.Update(flag);
        }

        /// <summary>
        /// Returns the impl as the native element, creating it on the first call.
        /// </summary>
        public override FrameworkElement GetNativeImpl()
        {
            return this.GetImpl();
        }

        #endregion

        /// <summary>
        /// Re-raises only when a handler is attached.
        /// </summary>
        private void impl_SelectedColumnChanged(object sender, EventArgs e)
        {
            if (this.SelectedColumnChanged != null)
            {
                this.SelectedColumnChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Creates the impl on this widget's engine and attaches the three forwarding handlers
        /// exactly once, since later calls find impl already set.
        /// </summary>
        public virtual TextToColumnsImpl GetImpl()
        {
            if (this.impl == null)
            {
                this.impl = new TextToColumnsImpl(this.Engine);
                this.impl.SelectedColumnChanged += new EventHandler(this.impl_SelectedColumnChanged);
                this.impl.ScrollChanged += new System.Windows.Controls.ScrollChangedEventHandler(impl_ScrollChanged);
                this.impl.VScrollChanged += new System.Windows.RoutedPropertyChangedEventHandler<double>(impl_VScrollChanged);
            }

            return this.impl;
        }

        private void impl_ScrollChanged(object sender, System.Windows.Controls.ScrollChangedEventArgs e)
        {
            if (this.ScrollChanged != null)
            {
                this.ScrollChanged(sender, e);
            }
        }

        private void impl_VScrollChanged(object sender, System.Windows.RoutedPropertyChangedEventArgs<double> e)
        {
            if (this.VScrollChanged != null)
            {
                this.VScrollChanged(sender, e);
            }
        }

        /// <summary>
        /// 텍스트 나누기 옵션 윈도우에서 미리보기 컨트롤 초기화
        /// </summary>
        public void InitTextToColumns(int startRow, int endRow)
        {
            // Stores the row span as endRow minus startRow before the impl initializes; for
            // example, startRow 2 and endRow 10 give 8.
            this.GetImpl().mTotalRows = endRow - startRow;
            this.GetImpl().InitTextToColumns();
        }

        /// <summary>
        /// 텍스트 나누기 옵션 윈도우에서 미리보기 컨트롤에 텍스트 Input 함수
        ///  TextInfo : index[i] 번째 텍스트가 list로 각각 저장됨.
        ///  ex) 지역, 대륙, 50, 100, 70
        ///       안동, 아시아, 0000050, 100000, 70
        ///       나주, 아시아, 55, 890, 80
        /// 이면, Column에는 "지역"   "안동"   "나주"가 각각 list로 저장됨.
        ///        Column에는 "대륙"   "아시아"   "아시아"가 각각 list로 저장됨.
        /// </summary>
        /// <param name="textInfos"></param>
        public void SetTextInfos(List<TextInfo> textInfos)
        {
            this.GetImpl().SetTextInfos(textInfos);
            return;
        }

        /// <summary>
        /// DataFormatType을 설정함.
        /// </summary>
        public void SetDataFormatType(DataFormatType dataFormatType)
        {
            // The impl's selected column index decides which column receives the format.
            int nWorkType = this.GetImpl().GetSelectedColumnIndex();
            this.GetImpl().SetDataFormatType(nWorkType, dataFormatType);
            return;
        }

        /// <summary>
        /// 현재 선택된 Column의 DataFormatType을 반환함.
        /// </summary>
        public DataFormatType GetDataFormatType()
        {
            // Reads the format of whichever column is selected at the moment of the call.
            int nWorkType = this.GetImpl().GetSelectedColumnIndex();
            return this.GetImpl().GetDataFormatType(nWorkType);
        }

        /// <summary>
        /// index 인덱스에 맞는 Column의 DataFormatType을 반환함.
        /// </summary>
        public DataFormatType GetDataFormatType(int index)
        {
            return this.GetImpl().GetDataFormatType(index);
        }

        /// <summary>
        /// index에 맞는 Column의 다음번 구분자 좌표를 반환함.
        /// </summary>
        public int GetBreakLinePos(int index)
        {
            return this.GetImpl().GetBreakLinePos(index);
        }
    }
}
