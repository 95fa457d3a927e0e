/*
 * Plain data shapes for a JSON request and for a named action carrying numbered parameter entries,
 * plus string constants naming three actions.
 */
using System.Collections.Generic;

namespace Talretec.Foundation.InternalInterface
{
	public class JsonRequest
	{
		public string Method;
		public object Params;
		public object Id;
	}

	public class HNCACTION
	{
		public const string GetDefault = "GetDefault";
		public const string Execute = "Execute";
		public const string PopupDialog = "PopupDialog";
	}

	public class ActionSet
	{
		public string FuncName;
		public int Id;
		public ParameterSet Set;
	}

	public class ParameterSet
	{
		public int Id;
		public List<ParameterEntry> ParameterEntry;
	}

	public class ParameterEntry
	{
		public int Key;
		/// <summary>
		/// Nullable, so a parameter entry may carry no type at all.
		/// </summary>
		public int? Type;
		public object Value;
	}
}
