/*
 * Declares an insert actor that adds nothing to what HclParamActor already provides.
 */
namespace Hcl.Actor.Insert
{
	internal class EquationEditorDlgActor : HclParamActor
	{
	}
}
