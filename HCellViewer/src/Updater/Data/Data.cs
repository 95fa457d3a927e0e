/*
 * Declares updaters for data-menu commands such as sparklines, queries, grouping, records, text
 * splitting and analysis dialogs. Nearly all are empty subclasses of HclUpdater with an empty
 * constructor, so their enabled state and update behaviour come entirely from the base class. Only
 * the ungroup button and the what-if analysis button override OnIsEnabled. They ask the current
 * frame whether a specific action id is enabled and return false when there is no current frame.
 */
using Talretec.Foundation.Interface;
using Talretec.Office;
using Talretec.Office.UI;
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Foundation;
using Talretec.Foundation.UI.Views;
using System.Windows;
using System.Windows.Controls.Primitives;
using Talretec.Foundation.UI;

namespace Hcl.Updater.Data
{
	/// <summary>
	/// Construction adds nothing beyond the base class defaults; the same holds for every updater
	/// in this file that has no override.
	/// </summary>
	class SmartTableToRangeUpdater : HclUpdater
	{
		public SmartTableToRangeUpdater() { }
	}

	class SparklineLineSparkDlgUpdater : HclUpdater
	{
		public SparklineLineSparkDlgUpdater() { }
	}

	class SparklineColumnSparkDlgUpdater : HclUpdater
	{
		public SparklineColumnSparkDlgUpdater() { }
	}

	class SparklineStackedSparkDlgUpdater : HclUpdater
	{
		public SparklineStackedSparkDlgUpdater() { }
	}

	class SparklineEditGroupAndDataDlgUpdater : HclUpdater
	{
		public SparklineEditGroupAndDataDlgUpdater() { }
	}

	class SparklineEditSingleDataDlgUpdater : HclUpdater
	{
		public SparklineEditSingleDataDlgUpdater() { }
	}

	class SparklineDeleteCurrentUpdater : HclUpdater
	{
		public SparklineDeleteCurrentUpdater() { }
	}

	class SparklineDeleteGroupUpdater : HclUpdater
	{
		public SparklineDeleteGroupUpdater() { }
	}
	class ImportExternalDataButtonUdater : HclUpdater
	{
		public ImportExternalDataButtonUdater() { }
	}

	class ExecuteQueryDlgUpdater : HclUpdater
	{
		public ExecuteQueryDlgUpdater() { }
	}

	class NewQueryDlgUpdater : HclUpdater
	{
		public NewQueryDlgUpdater()	{ }
	}

	class EditQueryDlgUpdater : HclUpdater
	{
		public EditQueryDlgUpdater(){ }
	}
	class OpenFolderDlgUpdater : HclUpdater
	{
		public OpenFolderDlgUpdater()
		{
		}
	}

	class ExternalDataRefreshUpdater : HclUpdater
	{
		public ExternalDataRefreshUpdater()	{ }
	}
	class PartialSumDlgUpdater : HclUpdater
	{
		public PartialSumDlgUpdater()
		{
		}
	}


	class HideDataGroupUpdater : HclUpdater
	{
		public HideDataGroupUpdater() { }
	}


	class ShowDataGroupUpdater : HclUpdater
	{
		public ShowDataGroupUpdater() { }
	}

	class GroupDataDlgUpdater : HclUpdater
	{
		public GroupDataDlgUpdater() { }
	}

	class UnGroupDataButtonUpdater : HclUpdater
	{
		/// <summary>
		/// Replaces the base enabled check with the frame's answer for action 54195; with no
		/// current frame the button is disabled.
		/// </summary>
		protected override bool OnIsEnabled()
		{
			HclFrame currframe = HclApp.Instance.Current;
			if (currframe == null)
			{
				return false;
			}

			return currframe.IsEnabledAction(54195);
		}

		public UnGroupDataButtonUpdater() { }
	}

	class UnGroupDataDlgUpdater : HclUpdater
	{
		public UnGroupDataDlgUpdater() { }
	}

	class ResetDataGroupUpdater : HclUpdater
	{
		public ResetDataGroupUpdater() { }
	}

	class RemoveDuplicatesDlgUpdater : HclUpdater
	{
		public RemoveDuplicatesDlgUpdater() { }
	}

	class DataValidateDlgUpdater : HclUpdater
	{
		public DataValidateDlgUpdater() { }
	}

	class DataMergeDlgUpdater : HclUpdater
	{
		public DataMergeDlgUpdater() { }
	}

	class DataRecordDlgUpdater : HclUpdater
	{
		public DataRecordDlgUpdater() { }
	}

	class DataRecordUpdateUpdater : HclUpdater
	{
		public DataRecordUpdateUpdater() { }
	}

	class DataRecordAddUpdater : HclUpdater
	{
		public DataRecordAddUpdater() { }
	}

	class DataRecordDeleteUpdater : HclUpdater
	{
		public DataRecordDeleteUpdater() { }
	}

	class SplitTextDlgUpdater : HclUpdater
	{
		public SplitTextDlgUpdater() { }
	}
	class MergeTextDlgUpdater : HclUpdater
	{
		public MergeTextDlgUpdater() { }
	}

	class DataScenarioDlgUpdater : HclUpdater
	{
		public DataScenarioDlgUpdater() { }
	}

	class FindTargetValueDlgUpdater : HclUpdater
	{
		public FindTargetValueDlgUpdater() { }
	}

	class DataAnalysisDlgUpdater : HclUpdater
	{
		public DataAnalysisDlgUpdater() { }
	}

	class BenfordAnalysisDlgUpdater : HclUpdater
	{
		public BenfordAnalysisDlgUpdater() { }
	}

	class AnalysisWhatIfButtonUpdater : HclUpdater
	{
		/// <summary>
		/// Same pattern as UnGroupDataButtonUpdater, asking the frame about action 54025 instead;
		/// with no current frame the button is disabled.
		/// </summary>
		protected override bool OnIsEnabled()
		{
			HclFrame currFrame = HclApp.Instance.Current;
			if (currFrame == null)
			{
				return false;
			}

			return currFrame.IsEnabledAction(54025);
		}

		public AnalysisWhatIfButtonUpdater() { }
	}
}
