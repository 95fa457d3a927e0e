namespace Hwp.Dlg
{
    using System;
    using global::Talretec.Controls.Widgets;
    using global::Talretec.Foundation.Interface;
    using global::Talretec.Office.Controls.Widgets;
    using global::Hwp.XControl;

    using Edit = global::Talretec.Controls.Widgets.Edit;
    using Password = global::Talretec.Controls.Widgets.Password;
    using Spin = global::Talretec.Controls.Widgets.Spin;

    /// <summary>
    /// 다이얼로그 컨트롤을 감싸는 추상 컨트롤입니다.
    /// </summary>
    public sealed class AbstractControl : DialogObject
    {
        public AbstractControl(Dialog dialog, string id)
            : base(dialog)
        {
            // The cast throws if Find returns a view that is not a View; a null result leaves
            // m_View null, and every member then falls back to its default.
            this.m_View = (global::Talretec.Controls.Views.View)this.Dialog.Find(id, true);
        }

        /// <summary>
        /// This wrapper disposes the control it wraps, so disposing a group also disposes the
        /// dialog's views.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.m_View != null)
                {
                    this.m_View.Dispose();
                }

                this.m_View = null;
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// 컨트롤이 유효한지 조사합니다.
        /// </summary>
        /// <returns>존재하면 true가 반환됩니다.</returns>
        public bool IsValid()
        {
            return this.m_View != null;
        }

        /// <summary>
        /// Only an exact interface match counts; base interfaces of type itself are not walked.
        /// </summary>
        public bool IsSupported(Type type)
        {
            if (this.m_View != null)
            {
                Type[] arrTypes = this.m_View.GetType().GetInterfaces();
                foreach (Type itfType in arrTypes)
                {
                    if (itfType == type)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        #region ITalretecView

        /// <summary>
        /// 원래 컨트롤의 아이디입니다.
        /// </summary>
        public string Id
        {
            get
            {
                // A missing control reports an empty id rather than null.
                if (this.m_View == null)
                {
                    return "";
                }
                else
                {
                    return this.m_View.Id;
                }
            }
        }

        /// <summary>
        /// 원래 컨트롤의 Enable이 설정되었는지 확인합니다, true if this instance is enabled; otherwise, false.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is enabled; otherwise, <c>false</c>.
        /// </value>
        public bool IsEnabled
        {
            get
            {
                if (this.m_View == null)
                {
                    return false;
                }
                else
                {
                    return this.m_View.IsEnabled;
                }
            }
            set
            {
                if (this.m_View != null)
                {
                    this.m_View.IsEnabled = value;
                }
            }
        }

        /// <summary>
        /// 원래 컨트롤의 가시성입니다.
        /// </summary>
        public global::Talretec.Foundation.Interface.AttrType.Visibility Visibility
        {
            get
            {
                if (this.m_View == null)
                {
                    return global::Talretec.Foundation.Interface.AttrType.Visibility.Collapse;
                }
                else
                {
                    return this.m_View.Visibility;
                }
            }
            set
            {
                if (this.m_View != null)
                {
                    this.m_View.Visibility = value;
                }
            }
        }

        /// <summary>
        /// 원래 컨트롤에 포커스를 설정합니다.
        /// </summary>
        /// <returns>원래 컨트롤이 존재해서 실행되면 true를 반환합니다.</returns>
        public bool Focus()
        {
            if (this.m_View == null)
            {
                return false;
            }

            this.m_View.Focus();
            return true;
        }

        /// <summary>
        /// Focused 상태를 설정합니다.
        /// </summary>
        public bool IsFocused
        {
            // m_IsFocused is a stored flag set by callers; the control's real focus is not
            // queried.
            get
            {
                if (this.m_View == null)
                {
                    return false;
                }
                else
                {
                    return this.m_IsFocused;
                }
            }
            set
            {
                if (this.m_View != null)
                {
                    this.m_IsFocused = value;
                }
            }
        }
        #endregion

        #region ITalretecDontCareable Members

        /// <summary>
        /// DontCare 상태를 설정합니다. 
        /// </summary>
        public bool IsDontCare
        {
            get
            {
                // Controls other than Spin or SpinCombo, including a missing one, report true. The
                // setter ignores them.
                bool value = true;
                if (this.m_View is Spin)
                {
                    value = (this.m_View as Spin).IsDontCare;
                }
                else if (this.m_View is SpinCombo)
                {
                    value = (this.m_View as SpinCombo).IsDontCare;
                }

                return value;
            }
            set
            {
                if (this.m_View is Spin)
                {
                    (this.m_View as Spin).IsDontCare = value;
                }
                else if (this.m_View is SpinCombo)
                {
                    (this.m_View as SpinCombo).IsDontCare = value;
                }
            }
        }
        #endregion

        #region ITalretecTextable

        /// <summary>
        /// 문자를 설정합니다.
        /// </summary>
        public string Text
        {
            get
            {
                ITalretecTextable textable = this.m_View as ITalretecTextable;
                if (textable == null)
                {
                    return null;
                }
                else
                {
                    return textable.Text;
                }
            }
            set
            {
                ITalretecTextable textable = this.m_View as ITalretecTextable;
                if (textable != null)
                {
                    textable.Text = value;
                }
            }
        }

        /// <summary>
        /// 사용자 입력 중인 문자를 반환합니다.
        /// </summary>
        public string EditingText
        {
            get
            {
                string value = null;
                // Only Combo and IncSearchCombo expose in-progress text; other controls fall back
                // to Text.
                if (this.m_View is Combo)
                {
                    value = (this.m_View as Combo).EditingText;
                }
                else if (this.m_View is IncSearchCombo)
                {
                    value = (this.m_View as IncSearchCombo).EditingText;
                }
                else
                {
                    value = this.Text;
                }

                return value;
            }
        }

        /// <summary>
        /// 사용자가 입력 중인 문자인지 설정합니다.
        /// </summary>
        public bool IsEditingText
        {
            get
            {
                if (this.m_View == null)
                {
                    return false;
                }
                else
                {
                    return this.m_IsEditingText;
                }
            }
            set
            {
                if (this.m_View != null)
                {
                    this.m_IsEditingText = value;
                }
            }
        }

        /// <summary>
        /// 현재 텍스트를 반환합니다.
        /// </summary>
        public string CurrentText => this.IsEditingText ? this.EditingText : this.Text;

        /// <summary>
        /// 최대 내용의 길이를 설정합니다.
        /// </summary>
        public int MaxLength
        {
            get
            {
                // Returns 0 for controls without a length limit.
                int length = 0;
                if (this.m_View is Edit)
                {
                    length = (this.m_View as Edit).MaxLength;
                }
                else if (this.m_View is Password)
                {
                    length = (this.m_View as Password).MaxLength;
                }
                else if (this.m_View is Combo)
                {
                    length = (this.m_View as Combo).MaxLength;
                }

                return length;
            }
            set
            {
                if (this.m_View is Edit)
                {
                    (this.m_View as Edit).MaxLength = value;
                }
                else if (this.m_View is Password)
                {
                    (this.m_View as Password).MaxLength = value;
                }
                else if (this.m_View is Combo)
                {
                    (this.m_View as Combo).MaxLength = value;
                }
            }
        }
        #endregion

        #region ITalretecCheckable

        /// <summary>
        /// 체크 값을 설정합니다.
        /// </summary>
        public bool? IsChecked
        {
            get
            {
                var value = this.m_View as ITalretecCheckable;
                if (value == null)
                {
                    return null;
                }
                else
                {
                    return value.IsChecked;
                }
            }
            // Ignored when the control is missing or not ITalretecCheckable, matching the getter,
            // which returns null.
            set
            {
                var checkable = this.m_View as ITalretecCheckable;
                if (checkable != null)
                {
                    checkable.IsChecked = value;
                }
            }
        }
        #endregion

        #region ITalretecSelectable

        /// <summary>
        /// 선택된 인덱스 값을 설정합니다. 여러개가 선택된 경우 가장 작은 인덱스가 선택됩니다.
        /// </summary>
        public int SelectedIndex
        {
            get
            {
                ITalretecSelectable talretecSelectable = this.m_View as ITalretecSelectable;
                if (talretecSelectable == null)
                {
                    // A non-selectable control reads as 0, which is the same as selecting the
                    // first item.
                    return 0;
                }
                else
                {
                    return talretecSelectable.SelectedIndex;
                }
            }
            set
            {
                ITalretecSelectable talretecSelectable = this.m_View as ITalretecSelectable;
                if (talretecSelectable != null)
                {
                    talretecSelectable.SelectedIndex = value;
                }
            }
        }
        #endregion

        #region ITalretecRangeable

        /// <summary>
        /// 지정한 범위를 설정합니다.
        /// </summary>
        /// <param name="min">최소 값</param>
        /// <param name="max">최대 값</param>
        /// <returns>
        /// 성공하면 true를 반환합니다.
        /// </returns>
        public bool SetRange(double min, double max)
        {
            ITalretecRangeable talretecRangeable = this.m_View as ITalretecRangeable;
            if (talretecRangeable == null)
            {
                return false;
            }

            talretecRangeable.Min = min;
            talretecRangeable.Max = max;
            return true;
        }

        /// <summary>
        /// 지정한 범위를 설정하고, 범위의 변경을 앞뒤로 동기화할 것인지 선택합니다.
        /// </summary>
        /// <param name="min">최소 값</param>
        /// <param name="max">최대 값</param>
        /// <param name="bUpdate">범위 설정 후 동기화 여부</param>
        /// <returns>
        /// 성공하면 true를 반환합니다.
        /// </returns>
        public bool SetRange(double min, double max, bool bUpdate)
        {
            ITalretecRangeable talretecRangeable = this.m_View as ITalretecRangeable;
            if (talretecRangeable == null)
            {
                return false;
            }

            double orgValue = 0.0;
            if (bUpdate)
            {
                // The current value is read before the bounds change and written back afterwards,
                // so the control re-applies it against the new range.
                orgValue = talretecRangeable.Value;
                talretecRangeable.Min = min;
                talretecRangeable.Max = max;
                talretecRangeable.Value = orgValue;
            }
            else
            {
                talretecRangeable.Min = min;
                talretecRangeable.Max = max;
            }

            return true;
        }

        /// <summary>
        /// 최소 값을 반환 및 설정합니다.
        /// </summary>
        /// <value>
        /// 최소 값입니다.
        /// </value>
        public double Min
        {
            get
            {
                ITalretecRangeable talretecRangeable = this.m_View as ITalretecRangeable;
                if (talretecRangeable == null)
                {
                    return 0.0;
                }

                return talretecRangeable.Min;
            }
        }

        /// <summary>
        /// 최대 값을 반환 및 설정합니다.
        /// </summary>
        /// <value>
        /// 최대 값입니다.
        /// </value>
        public double Max
        {
            get
            {
                ITalretecRangeable talretecRangeable = this.m_View as ITalretecRangeable;
                if (talretecRangeable == null)
                {
                    return 0.0;
                }

                return talretecRangeable.Max;
            }
        }

        /// <summary>
        /// 현재 값을 반환 및 설정합니다. 값을 설정하는 경우 최소, 최대 범위에 Clipping합니다.
        /// </summary>
        /// <value>
        /// 현재 값입니다.
        /// </value>
        public double Value
        {
            get
            {
                ITalretecRangeable talretecRangeable = this.m_View as ITalretecRangeable;
                if (talretecRangeable == null)
                {
                    return 0.0;
                }

                // The value is clipped to [Min, Max] on read; the setter passes the value through
                // unclipped.
                return ValueHelper.GetValidValue(talretecRangeable.Value, talretecRangeable.Min, talretecRangeable.Max);
            }
            set
            {
                ITalretecRangeable talretecRangeable = this.m_View as ITalretecRangeable;
                if (talretecRangeable != null)
                {
                    talretecRangeable.Value = value;
                }

                // Setting the value invalidates the CurrentValue cache so the next read reflects
                // it.
                this.m_LastCurrentValue = null;
            }
        }
        #endregion

        #region ITalretecEditorable
        /// <summary>
        /// 사용자가 입력한 값을 클리핑하여 반환합니다.
        /// </summary>
        public double EditingValue
        {
            get
            {
                ITalretecRangeable talretecRangeable = this.m_View as ITalretecRangeable;
                if (talretecRangeable == null)
                {
                    return 0.0;
                }

                // Uses CurValue, the value being typed, clipped the same way as Value.
                return ValueHelper.GetValidValue(talretecRangeable.CurValue, talretecRangeable.Min, talretecRangeable.Max);
            }
        }

        /// <summary>
        /// 현재 텍스트나 값을 클리핑하여 반환합니다. 
        /// </summary>
        public double CurrentValue
        {
            get
            {
                // The value is computed once and cached until Value is set or one of the two
                // methods below refreshes or clears it; changes the user makes in the control are
                // not seen until then.
                if (!this.m_LastCurrentValue.HasValue)
                {
                    this.m_LastCurrentValue = this.m_IsEditingText ? this.EditingValue : this.Value;
                }

                return this.m_LastCurrentValue.Value;
            }
        }

        /// <summary>
        /// 변경을 감지한 경우 호출합니다, 이 과정에서 CurrentValue 값을 갱신합니다.
        /// </summary>
        public void OnCurrentValueChanged_for_HWP10_3129()
        {
            this.m_LastCurrentValue = this.m_IsEditingText ? this.EditingValue : this.Value;
        }

        /// <summary>
        /// CurrentValue 캐쉬를 삭제합니다. 
        /// </summary>
        public void ResetLastCurrentValue_for_HWP10_3129()
        {
            this.m_LastCurrentValue = null;
        }
        #endregion

        #region ITalretecListable

        /// <summary>
        /// 지정한 인덱스에 아이템을 삽입합니다. 인덱스 값이 -1이면 마지막에 삽입됩니다.
        /// </summary>
        /// <param name="index">삽입할 인덱스 값입니다.</param>
        /// <param name="data">삽입할 데이터입니다.</param>
        /// <returns>성공하면 실제 행의 개수, 실패하면 -1이 반환됩니다.</returns>
        public int InsertItem(int index, Talretec.Controls.Data data)
        {
            int value = -1;
            if (this.m_View is Combo)
            {
                value = ComboHelper.InsertItem(this.m_View as Combo, index, data);
            }
            else if (this.m_View is List)
            {
                value = ListHelper.InsertItem(this.m_View as List, index, data);
            }
            else if (this.m_View is ListView)
            {
                value = ListViewHelper.insertItem(this.m_View as ListView, index, data);
            }
            else
            {
                // Returns -1 for non-list controls. For list controls the helper's row count is
                // returned.
                return -1;
            }

            return value;
        }

        /// <summary>
        /// 지정한 인덱스에 아이템을 삽입합니다. 인덱스 값이 -1이면 마지막에 삽입됩니다.
        /// </summary>
        /// <param name="index">삽입할 인덱스 값입니다.</param>
        /// <param name="text">삽입할 문자입니다.</param>
        /// <param name="image">삽입할 이미지입니다.</param>
        /// <param name="tag">추가한 데이터의 태그입니다.</param>
        /// <returns>성공하면 실제 행의 개수, 실패하면 -1이 반환됩니다.</returns>
        public int InsertItem(int index, string text, Talretec.Controls.Image image = null, object tag = null)
        {
            return this.InsertItem(index, new Talretec.Controls.Data(text, image, tag));
        }

        /// <summary>
        /// 데이터를 리스트의 끝에 추가합니다. 
        /// </summary>
        /// <param name="data">추가할 데이터입니다.</param>
        /// <returns>성공하면 실제 행의 개수, 실패하면 -1이 반환됩니다.</returns>
        public int AddItem(Talretec.Controls.Data data)
        {
            return this.InsertItem(-1, data);
        }

        /// <summary>
        /// 지정한 문자열, 이미지, 태그 값을 리스트의 끝에 추가합니다. 
        /// </summary>
        /// <param name="text">추가할 문자열입니다.</param>
        /// <param name="image">추가할 이미지입니다.</param>
        /// <param name="tag">추가할 태그입니다.</param>
        /// <returns>성공하면 실제 행의 개수, 실패하면 -1이 반환됩니다.</returns>
        public int AddItem(string text, Talretec.Controls.Image image = null, object tag = null)
        {
            return this.InsertItem(-1, new Talretec.Controls.Data(text, image, tag));
        }

        /// <summary>
        /// 첫번째 또는 정확하게 일치하는 문자열을 검색해서 인덱스를 반환합니다.
        /// </summary>
        /// <param name="text">검색할 문자열입니다.</param>
        /// <param name="exact">정확한 문자열 검색 여부입니다.</param>
        /// <returns>
        /// 성공하면 0 이상의 인덱스가 반환되고, 실패하면 -1이 반환됩니다.
        /// </returns>
        public int FindItem(string text, bool exact = true)
        {
            int value = -1;
            if (this.m_View is Combo)
            {
                value = ComboHelper.FindItem(this.m_View as Combo, text, exact);
            }
            else if (!(this.m_View is List || this.m_View is ListView))
            {
                return -1;
            }

            return value;
        }

        /// <summary>
        /// 지정한 인덱스에서 문자열을 가져옵니다.
        /// </summary>
        /// <param name="index">가져올 인덱스입니다.</param>
        /// <returns>
        /// 성공하면 지정한 인덱스의 문자열이 반환되고, 실패하면 null이 반환됩니다.
        /// </returns>
        public string GetItemText(int index)
        {
            string value = null;
            if (this.m_View is Combo)
            {
                value = ComboHelper.GetItemText(this.m_View as Combo, index);
            }
            else if (this.m_View is List)
            {
                return null;
            }
            else if (this.m_View is ListView)
            {
                value = ListViewHelper.GetItemText(this.m_View as ListView, index);
            }
            else
            {
                return null;
            }

            return value;
        }

        /// <summary>
        /// 지정한 인덱스에 문자열을 설정합니다.
        /// </summary>
        /// <param name="index">설정할 인덱스입니다.</param>
        /// <param name="text">설정할 문자열입니다.</param>
        /// <returns>
        /// 설정한 인덱스에 문자열이 들어가 있으면 true가 반환되고, 그렇지 않으면 false가 반환됩니다.
        /// </returns>
        public bool SetItemText(int index, string text)
        {
            // SetItemText(int, string)은 ListView만 가능
            bool value = false;
            // Combo and List fall through with false; only ListView writes the text.
            if (!(this.m_View is Combo || this.m_View is List))
            {
                if (this.m_View is ListView)
                {
                    value = ListViewHelper.SetItemText(this.m_View as ListView, index, text);
                }
                else
                {
                    return false;
                }
            }

            return value;
        }

        /// <summary>
        /// 리스트 아이템의 개수를 반환합니다.
        /// </summary>
        public int GetItemCount()
        {
            int value = 0;
            if (this.m_View is Combo)
            {
                value = (this.m_View as Combo).Count;
            }
            else if (this.m_View is List)
            {
                value = (this.m_View as List).Count;
            }
            else if (this.m_View is ListView)
            {
                value = (this.m_View as ListView).RowCount;
            }
            else
            {
                return 0;
            }

            return value;
        }

        /// <summary>
        /// 현재 리스트의 선택된 인덱스를 반환합니다.
        /// </summary>
        public int GetCurSel()
        {
            int value = -1;
            if (this.m_View is Combo)
            {
                value = (this.m_View as Combo).SelectedIndex;
            }
            else if (this.m_View is List)
            {
                value = (this.m_View as List).SelectedIndex;
            }
            else if (this.m_View is ListView)
            {
                value = (this.m_View as ListView).SelectedIndex;
            }
            else
            {
                // A non-list control returns 0 instead of -1, so it looks like the first item is
                // selected.
                return 0;
            }

            return value;
        }

        /// <summary>
        /// 현재 리스트의 선택된 인덱스를 설정합니다.
        /// </summary>
        /// <param name="index">설정할 인덱스입니다.</param>
        /// <returns>성공하면 true가 반환됩니다.</returns>
        public bool SetCurSel(int index)
        {
            if (this.m_View is Combo)
            {
                // Out-of-range indexes are ignored, yet the method still returns true for any list
                // control.
                if (index >= 0 && index < (this.m_View as Combo).Count)
                {
                    (this.m_View as Combo).SelectedIndex = index;
                }
            }
            else if (this.m_View is List)
            {
                if (index >= 0 && index < (this.m_View as List).Count)
                {
                    (this.m_View as List).SelectedIndex = index;
                }
            }
            else if (this.m_View is ListView)
            {
                if (index >= 0 && index < (this.m_View as ListView).RowCount)
                {
                    (this.m_View as ListView).SelectedIndex = index;
                }
            }
            else
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 모든 리스트 아이템을 삭제합니다.
        /// </summary>
        public void RemoveAll()
        {
            if (this.m_View is Combo)
            {
                (this.m_View as Combo).Clear();
            }
            else if (this.m_View is List)
            {
                (this.m_View as List).Clear();
            }
        }

        /// <summary>
        /// 리스트 아이템을 삭제합니다.
        /// </summary>
        /// <param name="index">삭제할 인덱스입니다.</param>
        public void RemoveAt(int index)
        {
            if (this.m_View is Combo)
            {
                if (index >= 0 && index < (this.m_View as Combo).Count)
                {
                    (this.m_View as Combo).RemoveAt(index);
                }
            }
            else if (this.m_View is List)
            {
                if (index >= 0 && index < (this.m_View as List).Count)
                {
                    (this.m_View as List).RemoveAt(index);
                }
            }
            else if (this.m_View is ListView)
            {
                // ListViewHelper does its own bounds check; the boolean it returns is dropped.
                ListViewHelper.DeleteItem(this.m_View as ListView, index);
            }
        }

        /// <summary>
        /// 리스트가 없을 때 출력하는 문자열을 설정합니다.
        /// </summary>
        /// <param name="text">
        /// 표시할 문자열입니다.
        /// </param>
        public void SetNoListText(string text)
        {
            // SetNoList(string, Image)는 ListView만 가능
            if (this.m_View is List)
            {
                return;
            }

            if (this.m_View is ListView)
            {
                (this.m_View as ListView).SetNoList(text, null);
            }
        }
        #endregion

        #region ITalretecOwnerDrawAppearance
        public bool UpdatePreview(string previewName, global::BriraTor.TalretecParameterSet set)
        {
            if (this.m_View == null)
            {
                return false;
            }

            // The control is found again by id because the preview needs the OwnerDrawWidget type,
            // not the base View.
            var ctrl = this.Dialog.Find(this.m_View.Id, true) as OwnerDrawWidget;
            // A zero-sized widget, for example one not yet laid out, is skipped because the
            // preview would have no area.
            if (ctrl != null && ctrl.ActualWidth != 0 && ctrl.ActualHeight != 0)
            {
                global::BriraTor.TalretecParameterSet inSet = this.Dialog.CreateManagedParameterSet(
                    (int)global::BriraTor.PreviewIndex.In);
                global::BriraTor.TalretecParameterSet outSet = this.Dialog.CreateManagedParameterSet(
                    (int)global::BriraTor.PreviewIndex.Out);
                // The native command name is formed from a fixed prefix and the caller's preview
                // name, such as "Preview::Foo".
                string name = "Preview::" + previewName;

                inSet.SetInt(
                    (int)global::BriraTor.PreviewItemIndex.Width,
                    (int)global::BriraTor.TalretecParameterItemType.Integer,
                    (int)ctrl.ActualWidth);
                inSet.SetInt(
                    (int)global::BriraTor.PreviewItemIndex.Height,
                    (int)global::BriraTor.TalretecParameterItemType.Integer,
                    (int)ctrl.ActualHeight);
                inSet.SetItemSet((int)global::BriraTor.PreviewItemIndex.Args, set);

                // inSet and outSet are passed by ref, so the native call can replace them.
                bool ret = this.Dialog.Native.Invoke(name, ref inSet, ref outSet);
                if (ret)
                {
                    // The output image item holds a bitmap handle as an integer; zero means no
                    // image was produced.
                    var handle = (IntPtr)outSet.GetInt((int)global::BriraTor.PreviewItemIndex.Image);
                    if (handle != IntPtr.Zero)
                    {
                        ctrl.Source = Utility.CreateBitmapSourceFromHBitmap(handle);
                        return true;
                    }
                }
            }

            return false;
        }

        public Talretec.Controls.Native.RECT GetPreviewRect()
        {
            if (this.m_View == null)
            {
                return Talretec.Controls.Native.RECT.Empty;
            }

            var ctrl = this.Dialog.Find(this.m_View.Id, true) as OwnerDrawWidget;
            Talretec.Controls.Native.RECT rect = Talretec.Controls.Native.RECT.Empty;
            if (ctrl != null)
            {
                rect = new Talretec.Controls.Native.RECT(0, 0, (int)ctrl.ActualWidth, (int)ctrl.ActualHeight);
            }

            return rect;
        }

        /// <summary>
        /// 컨트롤의 내용을 선택 합니다, Spin 인 경우만 기능 동작됩니다. 
        /// </summary>
        public void SelectAll()
        {
            if (this.m_View is Spin)
            {
                (this.m_View as Spin).SelectAll();
            }
        }

        /// <summary>
        ///  컨트롤의 단위와 단위 표현 설정을 초기화 합니다, Spin 인 경우만 기능 동작됩니다. 
        /// </summary>
        /// <param name="nUnit">단위 타입</param>
        /// <param name="nPrecision">Precision 값, 소수점 오른쪽 표시 자리수 설정</param>
        public void ComboSpinInit(Talretec.Controls.UnitType nUnit, int nPrecision)
        {
            if (this.m_View is Spin)
            {
                Spin ctrl = this.m_View as Spin;
                // The base unit is fixed at 7200 before the unit and precision are applied.
                ctrl.BaseUnit = 7200;
                ctrl.Unit = nUnit;
                ctrl.Precision = nPrecision;
            }
        }
        #endregion

        private global::Talretec.Controls.Views.View m_View;
        private bool m_IsFocused;
        private bool m_IsEditingText;
        private double? m_LastCurrentValue;
    }
}
