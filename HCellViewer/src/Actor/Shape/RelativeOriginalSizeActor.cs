/*
 * Mirrors a check box into the aspect-ratio lock of the selection by running the actor's action
 * with a one-value set, then disposes the set.
 */
using HclAppModule;
using Hcl;
using BriraTor;
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;

namespace Hcl.Actor.Shape
{
	/// <summary>
	/// 원본비율유지
	/// </summary>
	class RelativeOriginalSizeActor : HclFrameActor
	{
		protected override bool OnRun(RunEventArgs args)
		{
			if( args==null )
				return false;

			Check check = args.Sender as Check;
			if( check==null )
				return false;

			HclFrame frame = HclApp.Instance.Current;
			if( frame==null )
				return false;
			

			TalretecParameterSet param_set = new TalretecParameterSet(SetId);
			// Only IsChecked equal to true writes 1; any other state writes 0 and so clears the
			// lock.
			param_set.SetUInt(PropertyID.TRANS_LOCKASPECTRATIO, 6, check.IsChecked == true ? 1 : 0 );

			bool bResult = frame.ExecuteSetAction( ActionId, param_set );

		    param_set.Dispose();
            param_set = null;
			return bResult;
		}
	}
}
