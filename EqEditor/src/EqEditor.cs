/*
 * Runs the equation editor as a modal session and links named commands to the numeric ids in
 * EqAID. Run initializes the EqEditorApp singleton with the caller's data set, owner handle and
 * mode, and shows it inside a ComponentDispatcher modal scope. Commands are created by
 * EqEditorCommandFactory as EqEditorCommand objects carrying an ActionId. InitCommands stamps ids
 * onto them by name, and GetCommand finds them again by id.
 */
using System;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;
using System.IO;
using System.IO.MemoryMappedFiles;

using Talretec.Office.UI;

using BrineVo;
using Talretec.Frame;
using Talretec.Controls;

namespace EqEditor
{
	public sealed class EqEditor
	{
		/// <summary>
		/// Returns true only when InitInstance succeeds. ExitInstance and PopModal run whether or
		/// not it succeeded.
		/// </summary>
		public static bool Run(BrineVo.CEqDataSet managedSet, IntPtr ownerHandle, int appMode)
		{
			bool ret = false;

			if (EqEditorApp.Instance.InitInstance(managedSet, ownerHandle, appMode))
			{
				System.Windows.Interop.ComponentDispatcher.PushModal();
				ret = true;
				EqEditorApp.Instance.Show();
			}

			EqEditorApp.Instance.ExitInstance();
			System.Windows.Interop.ComponentDispatcher.PopModal();

			return ret;
		}
	}

	#region Overrides

	#region Command

	internal sealed class EqEditorCommandManager : IAppCommandManager
	{
		/// <summary>
		/// Looks each command up by name, so it must run after the engine's manager holds the
		/// commands. A later Set on the same command replaces the earlier id.
		/// </summary>
		public void InitCommands()
		{
			// xml command commands.
			Set("EqSubSupList", EqAID.HNCAID_EQ_SUP);
			Set("EqDecoratorList", EqAID.HNCAID_EQ_DECORATOR);
			Set("EqVec", EqAID.HNCAID_EQ_DECORATOR1);
			Set("EqOver", EqAID.HNCAID_EQ_OVER);
			Set("EqSqrt", EqAID.HNCAID_EQ_SQRT);
			Set("EqSumList", EqAID.HNCAID_EQ_SUM);
			Set("EqSum", EqAID.HNCAID_EQ_SUM1);
			Set("EqIntegralList", EqAID.HNCAID_EQ_INTEGRAL);
			Set("EqIntegral", EqAID.HNCAID_EQ_INTEGRAL1);
			Set("EqLimList", EqAID.HNCAID_EQ_LIM);
			Set("EqLim", EqAID.HNCAID_EQ_LIM1);
			Set("EqLongDiv", EqAID.HNCAID_EQ_LONGDIV);
			Set("EqLadder", EqAID.HNCAID_EQ_LADDER);
			Set("EqSladder", EqAID.HNCAID_EQ_SLADDER);
			Set("EqRelList", EqAID.HNCAID_EQ_REL);
			Set("EqRel", EqAID.HNCAID_EQ_REL3);
			Set("EqParenList", EqAID.HNCAID_EQ_PAREN);
			Set("EqParen", EqAID.HNCAID_EQ_PAREN1);
			Set("EqCases", EqAID.HNCAID_EQ_CASES);
			Set("EqPiles", EqAID.HNCAID_EQ_PILES);
			Set("EqMatrixList", EqAID.HNCAID_EQ_MATRIX);
			Set("EqMatrix", EqAID.HNCAID_EQ_MATRIX5);
			Set("EqAmp", EqAID.HNCAID_EQ_AMP);
			Set("EqEnter", EqAID.HNCAID_EQ_ENTER);
			Set("EqGoLeft", EqAID.HNCAID_EQ_GO_LEFT);
			Set("EqGoRight", EqAID.HNCAID_EQ_GO_RIGHT);
			Set("OpenMathMLFileDlg", EqAID.HNCAID_MATHML_FILE_OPEN);
			Set("SaveMathMLFileDlg", EqAID.HNCAID_MATHML_FILE_SAVE);
			Set("EqExit", EqAID.HNCAID_EQ_EXIT);
			Set("EqGreekUpperList", EqAID.HNCAID_EQ_GREEK_1);
			Set("EqGreeklowerList", EqAID.HNCAID_EQ_GREEK_2);
			Set("EqGreekSymbolList", EqAID.HNCAID_EQ_GREEK_3);
			Set("EqSetSymbolList", EqAID.HNCAID_EQ_SET_SYMBOL);
			Set("EqArithSymbolList", EqAID.HNCAID_EQ_ARITH_SYMBOL);
			Set("EqArrowSymbolList", EqAID.HNCAID_EQ_ARROW_SYMBOL);
			Set("EqETCSymbolList", EqAID.HNCAID_EQ_ETC_SYMBOL);
			Set("EqFontSizeCombo", EqAID.HNCAID_EQ_TEXT_SIZE);
			Set("EqFontColor", EqAID.HNCAID_EQ_TEXT_COLOR);
			Set("EqZoomCombo", EqAID.HNCAID_EQ_ZOOM_RATIO);
			Set("EqScriptCombo", EqAID.HNCAID_EQ_SCRIPT_COMBO);
			Set("EqLineModeChar", EqAID.HNCAID_EQ_LINEMODE_CHAR);
			Set("EqLineModeLine", EqAID.HNCAID_EQ_LINEMODE_LINE);
			Set("EqHelp", EqAID.HNCAID_EQ_HELPER);
			Set("EqScriptZoomIn", EqAID.HNCAID_EQ_SCRIPT_ZOOMIN);
			Set("EqScriptZoomOut", EqAID.HNCAID_EQ_SCRIPT_ZOOMOUT);

			// command ID 
			Set("", EqAID.HNCAID_EQ_MATRIX_ADD_ROW);
			Set("", EqAID.HNCAID_EQ_MATRIX_ADD_COL);
			Set("", EqAID.HNCAID_EQ_MATRIX_DEL_ROW);
			Set("", EqAID.HNCAID_EQ_MATRIX_DEL_COL);
			Set("", EqAID.HNCAID_EQ_ZOOM_MINUS);
			Set("", EqAID.HNCAID_EQ_ZOOM_PLUS);
			Set("", EqAID.HNCAID_EQ_ZOOM_DEFAULT);
			Set("", EqAID.HNCAID_EQ_EDIT_1);
			Set("", EqAID.HNCAID_EQ_EDIT_2);
			Set("", EqAID.HNCAID_EQ_CHAR_TABLE);
			Set("", EqAID.HNCAID_EQ_OPER_TABLE);
			Set("", EqAID.HNCAID_EQ_INPUT_CODE_TABLE);
			Set("EqChangeEditor", EqAID.HNCAID_EQ_CHANGE_EDITOR);
			Set("", EqAID.HNCAID_EQ_GO_UP);
			Set("", EqAID.HNCAID_EQ_GO_DOWN);
			Set("", EqAID.HNCAID_EQ_TAB_PREV);
			Set("", EqAID.HNCAID_EQ_TAB_NEXT);
			Set("", EqAID.HNCAID_EQ_DEL);
			Set("", EqAID.HNCAID_EQ_BACK);
			Set("", EqAID.HNCAID_EQ_GO_HOME);
			Set("", EqAID.HNCAID_EQ_GO_END);
			Set("", EqAID.HNCAID_MOVE_LEFT);
			Set("", EqAID.HNCAID_MOVE_RIGHT);
			Set("", EqAID.HNCAID_MOVE_UP);
			Set("", EqAID.HNCAID_MOVE_DOWN);
		}

		/// <summary>
		///	Delayed Command Initialize
		/// </summary>
		public void InitDelayCommands()
		{
		}

		/// <summary>
		/// Does a linear search and returns the first command whose ActionId equals actionID, or
		/// null if none matches.
		/// </summary>
		public Command GetCommand(int actionID)
		{
			// The typed foreach casts every value to EqEditorCommand and would throw on any other
			// Command type. This holds while commands come from EqEditorCommandFactory.
			foreach (EqEditorCommand cmd in EqEditorApp.Instance.Engine.CommandManager.Commands.Values)
			{
				if (cmd != null)
				{
					if (cmd.ActionId == actionID) return cmd;
				}
			}
			return null;
		}

		#region Private Methods

		/// <summary>
		/// A name that resolves to nothing, or to another command type, is left unchanged.
		/// </summary>
		private static void Set(string commandName, int actionId = -1)
		{
			EqEditorCommand cmd = EqEditorApp.Instance.Engine.CommandManager.GetCommand(commandName) as EqEditorCommand;
			if (cmd != null)
				cmd.ActionId = actionId;
		}

		#endregion
	}

	internal sealed class EqEditorCommandFactory : ICommandFactory
	{
		public Command Create(string commandName)
		{
			return EqEditorCommand.Create(commandName);
		}
	}

	internal sealed class EqEditorCommand : Command
	{
		public int ActionId { get; set; }

		/// <summary>
		/// Hides the base Create with new, so the factory returns a type that can hold an ActionId,
		/// which starts at 0.
		/// </summary>
		public static new EqEditorCommand Create(string commandName)
		{
			EqEditorCommand cmd = new EqEditorCommand();
			cmd.Init(commandName);
			return cmd;
		}
	}

	#endregion

	#endregion

	#region BrineVo

	/// <summary>
	/// Each nonzero value is a distinct bit (1, 2, 4, 8, 16), so it can be tested with a bitwise
	/// AND. The normal mode 0 sets no bit and can only be checked by equality.
	/// </summary>
	public class AppMode
	{
		// AppMode
		public const int HWPAPP_NORMAL_MODE = 0;
		public const int HWPAPP_PREVIEW_MODE = 1;
		public const int HWPAPP_FULLSCREEN_MODE = 2;
		public const int HWPAPP_CUSTOMIZE_MODE = 4;
		public const int HWPAPP_INPLACE_ACTIVATE = 8;
		public const int HWPAPP_ACTIVEX = 16;
	}
	#endregion
}
