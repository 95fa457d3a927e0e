using BriraTor;
using Talretec.Office.Dlg;

namespace Hwp.Dlg
{
	public interface IDlgDelegator
	{
        //ParameterSetDlg를 사용하는 대화상자와 통신하기 위한 delegator입니다.
        //패러미터셋을 작성하는 모듈에서 작성하고,
        //대화상자는 이를 구현해서 패러미터셋 컨버터, 패러미터셋 초기화 메소드를 구현합니다
        IParameterSetConverter OnParameterSetConverter();
        /// <summary>
        /// The engine and dialog parameter sets travel separately, so each direction has its own
        /// update call.
        /// </summary>
        void OnUpdateEngineSet(TalretecParameterSet engineSet);
		void OnUpdateDlgSet(TalretecParameterSet dlgSet);

        bool OnInitDlg(ParameterSetDlg dlg);
    }
}
