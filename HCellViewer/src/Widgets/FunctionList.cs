/*
 * A submenu list of function names that opens the function dialog for the name the user picks.
 * SetFunctionList fills it in one of two ways. The recent list is reloaded from the document on
 * every call, while every other list is filled once from a resource data source whose id is
 * derived from the command name. Picking an item raises Commanding, whose handler publishes the
 * name in an app property while the FunctionDlg actor runs and then records the category of the
 * list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using BriraTor;

namespace Hcl.Widgets
{
    public sealed class FunctionList : List
    {
        #region 생성자 / 소멸자

        /// <summary>
        /// One fixed column of text-only items, virtualized, without tooltips and shown as a
        /// submenu; the Commanding handler attached here is detached in Dispose.
        /// </summary>
        public FunctionList(Talretec.Controls.Engine engine) : base(engine)
		{
			HorizAlign = AttrType.HorizAlign.Center;
			Width = -2;			// Auto로 지정하고자 할 때는 -2

            this.IsFixColCount = true;
            this.ColCount = 1;
            this.IsForcedVirtual = true;
            this.Style = ListItemStyle.TextOnly;
            this.ToolTipVisibility = false;
            this.ContainerType = ContainerType.Submenu;
            this.Commanding += FunctionList_Commanding;
		}

        /// <summary>
        /// Detaches the handler only on explicit disposal, and does nothing once the list is
        /// disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (this.IsDisposed == true)
            {
                return;
            }

            if (disposing == true)
            {
                this.Commanding -= FunctionList_Commanding;
            }

            base.Dispose(disposing);
        }

		#endregion

        #region Public 함수

        /// <summary>
        /// Always null, so id lookups never match this list or anything in it.
        /// </summary>
        public override ITalretecView Find(string id, bool descendant)
        {
            return null;
        }

        /// <summary>
        /// A hidden list skips refreshing entirely.
        /// </summary>
        public override void Update(int flag)
        {
            if (this.Visibility != AttrType.Visibility.Show)
            {
                return;
            }

            base.Update(flag);
        }

        #endregion

        #region 기타 함수

        #region 최근에 사용한 함수 Update

        /// <summary>
        /// Saves the category of the command bound to this list into app property 132. The lists
        /// are told apart by command name (their commands carry no action id); names not listed
        /// here leave the value at 0, the same as the whole FunctionList.
        /// </summary>
        private void SetRecentlyFunctionGroup(Widget widget)
        {
            // Returns without writing the property when the widget has no HclCommand.
            HclCommand cmd = null;

            if (widget != null && widget.CommandRef != null)
            {
                cmd = widget.CommandRef as HclCommand;
            }

            if (cmd == null)
            {
                return;
            }

            int nFunctionGroup = 0;

            switch (cmd.Name)
            {
                case "FunctionList":
                    {
                        nFunctionGroup = 0;
                        break;
                    }
                case "FinanceFunctionList":
                    {
                        nFunctionGroup = 2;
                        break;
                    }
                case "DateTimeFunctionList":
                    {
                        nFunctionGroup = 3;
                        break;
                    }
                case "TrigonometricFunctionList":
                    {
                        nFunctionGroup = 4;
                        break;
                    }
                case "MathFunctionList":
                    {
                        nFunctionGroup = 5;
                        break;
                    }
                case "StatisticFunctionList":
                    {
                        nFunctionGroup = 6;
                        break;
                    }
                case "SearchFunctionList":
                    {
                        nFunctionGroup = 7;
                        break;
                    }
                case "DatabaseFunctionList":
                    {
                        nFunctionGroup = 8;
                        break;
                    }
                case "StringFunctionList":
                    {
                        nFunctionGroup = 9;
                        break;
                    }
                case "LogicalFunctionList":
                    {
                        nFunctionGroup = 10;
                        break;
                    }
                case "InformationFunctionList":
                    {
                        nFunctionGroup = 11;
                        break;
                    }
                case "ScienceFunctionList":
                    {
                        nFunctionGroup = 12;
                        break;
                    }
            }

            HclDlgApp.Instance.AppProperty.SetProperty(132, nFunctionGroup);
        }

        #endregion

        #region 함수 추가

        /// <summary>
        /// Null or empty names are dropped; the name is passed to the new item and also stored in
        /// its Tag.
        /// </summary>
        private void AddItem(string funcName)
        {
            if (String.IsNullOrEmpty(funcName) == true)
            {
                return;
            }

            var data = new Data(funcName);
            data.Tag = funcName;
            this.Add(data);
        }

        #endregion

        #region 함수 리스트 추가

        /// <summary>
        /// 함수 리스트 추가
        /// </summary>
        public void SetFunctionList(HclAppModule.HclDocProxy doc, Talretec.Controls.Command command)
        {
            if (command == null)
            {
                return;
            }

            // 최근에 사용한 함수 보기일 때는, 최근에 사용한 함수 정보로만 셋팅합니다.
            if (command.Name.Equals("RecentFunctionList"))
            {
                // Cleared and rebuilt on each call, even when no document is given, in which case
                // the list stays empty.
                this.Clear();

                if (doc == null)
                {
                    return;
                }

                // The document loads the recent names into a parameter set; the array of recent
                // entries is read back and each string is added in order.
                var hncparSet = new TalretecParameterSet((int)HclAppModule.TalretecParameterId.RECENTFUNCLIST);
                doc.LoadRecentFuncList(hncparSet);
                var hncparSetRecentFuncArr = hncparSet.GetItemArray((int)HclEngineWrapper.TalretecParId.TALRETEC_RECENT_FUNC);
                if (hncparSetRecentFuncArr == null)
                {
                    return;
                }

                var nArrCount = hncparSetRecentFuncArr.GetCount();

                for (int i = 0; i < nArrCount; ++i)
                {
                    this.AddItem(hncparSetRecentFuncArr.GetString(i));
                }

                return;
            }

            // A filled list is kept on later calls; a list still empty, for example after a
            // missing data source, tries again.
            if (this.ItemsSource.Count > 0)
            {
                return;
            }

            // Library에서 컨트롤의 이름을 변경한 경우에 대한 대응
            System.Text.StringBuilder resID = new System.Text.StringBuilder();
            resID.Append("IDD_");
            resID.Append(command.Name);
            // Removes the last four characters when they are "List". The builder holds "IDD_" plus
            // the name, so index Name.Length lies exactly four before its end. Example:
            // "MathFunctionList" (16 characters) gives "IDD_MathFunctionList", where positions 16
            // to 19 hold "List", leaving "IDD_MathFunction". A name that does not end in "List" is
            // kept whole.
            resID.Replace("List", "", command.Name.Length, 4);
            
            Talretec.Controls.DataSource resDS =  Hcl.HclDlgApp.DataSourceManager.GetAt(resID.ToString());
            
            if (resDS == null)
            {
                return;
            }
            
            // Each entry's Caption becomes one item; null entries are skipped.
            for (int i = 0; i < resDS.Count;  ++i)
            {
                var funcData = resDS.GetAt(i);
                if (funcData != null)
                {
                    this.AddItem(funcData.Caption);
                }
            }
        }

        #endregion

        #region Function 버튼을 클릭했을 때 처리 함수
        /// <summary>
        /// Handles a pick: LastFuncName holds the chosen caption only while the FunctionDlg actor
        /// runs and is reset to empty afterwards.
        /// </summary>
        private void FunctionList_Commanding(object sender, EventArgs e)
        {
            FunctionList list = sender as FunctionList;

            if (list == null)
            {
                return;
            }

            HclDlgApp.Instance.AppProperty.SetProperty((uint)BrineVo.PropID.LastFuncName, list.GetItemAt(list.SelectedIndex).Caption);
            this.Engine.ActorManager.Run("FunctionDlg", null);
            HclDlgApp.Instance.AppProperty.SetProperty((uint)BrineVo.PropID.LastFuncName, "");

            // 삽입한 함수의 그룹을 저장함
            SetRecentlyFunctionGroup(this);
        }
        #endregion

        #endregion
    }
}
