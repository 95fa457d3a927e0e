using System;
using System.Collections.Generic;
using System.Text;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using BriraTor;
using Talretec.Controls.Native;

namespace Hwp.Dlg
{
    internal sealed class QCorrectDlg : Hwp.XControl.Dialog
    {
        public QCorrectDlg(Engine engine) : base(engine, "common_quick_correct_dlg_hwp.xml", "QCorrectDlg")
        {
        }

        protected override bool OnUserDefinedMethod(string method, ref TalretecParameterSet args, ref TalretecParameterSet result)
        {
            if (method == "UDM_InitQCorrectList")
            {
                ListViewImpl UI_View = (ListViewImpl)(Find("QCorrectUserDlg::IDC_LIST_QCORRECT_USER", true) as ListView).GetNativeImpl();
                Hwp.XControl.Properties properties = GetControlProperties("QCorrectUserDlg::IDC_LIST_QCORRECT_USER"/*p_IdOrName*/);

                string szQCorrectType = Engine.StringManager.GetString("IDS_QCORRECT_TYPE_CORRECT");

                char ch = (char)1; // 구분자
                int count = args.GetInt(1);
                string szQCorrList = args.GetString(2);
                string[] strList2 = szQCorrList.Split(ch);

                if (properties.Data1 == null)
                {
                    properties.Data1 = new Dictionary<string, string>();
                }

                Dictionary<string, string> dic = properties.Data1 as Dictionary<string, string>;
                dic.Clear();

                for (int i = 0; i < count; i++)
                {
                    UI_View.DataTable.Rows.Add(UI_View.DataTable.NewRow());
                }

                for (int i = 0; i < count; i++)
                {
#if DEBUG
					System.Diagnostics.Debug.Assert(2 == UI_View.DataTable.Columns.Count);
#endif
                    UI_View.DataTable.Rows[i][0] = strList2[i * 2];
                    UI_View.DataTable.Rows[i][1] = strList2[(i * 2) + 1];
                    // 조건부교정 종류 형식은 '인덱스+':'+다른 언어에 비의존적 정보값'+':2' 형식을 유지해야함.
                    // 여기서는 조건부 교정 종류 값만 다른 것으로 바꿔서 처리하고, 정확한 에러/교정 정보를 저장하고 있는 실제 콜렉션(QCorrectList)은
                    // UM 측에서 수정된 내용을 OnExitDlg() 에서 반영함.
#if DEBUG
					System.Diagnostics.Debug.Assert(2 == int.Parse(args.GetString(15)));
#endif
                    dic.Add(i.ToString() + ":2", szQCorrectType);
                }
                return true;
            }

            return false;
        }
    }
}
