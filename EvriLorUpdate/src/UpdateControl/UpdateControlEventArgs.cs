/*
 * Event data sent by EventManager. State gives the kind of notice, and Value holds an untyped
 * payload whose type depends on the sender.
 */
namespace EvriLor.Update.UpdateControl
{
	public class UpdateControlEventArgs
	{
		public enum States{Prepare, Progress, Error, Step, Success, Abort, Terminate, DeltaFail
			, Download, SelfUpdate, OnlySelfUpdate};
		public States State {get;set;}
		public UpdateServerResult Result {get;set;}
		public object Value {get;set;}
		public string Message { get; set; }
		public bool UserEvent { get; set; }

		public UpdateControlEventArgs()
		{
			UserEvent = false;
		}
	}
}
