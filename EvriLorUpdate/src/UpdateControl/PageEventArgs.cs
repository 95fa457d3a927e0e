/*
 * Event data for page-level notifications. The constructor sets an empty message, all flags to
 * false and Result to Not_Set, and State starts at None as the enum's first value.
 */
namespace EvriLor.Update.UpdateControl
{
	public class PageEventArgs
	{
		public enum States{None, Progress, Abort, Error, Rollback, NextPage, Complete, NoUpdate, Continue
			, UserCancel, Terminate, Download, SelfUpdate, OnlySelfUpdate, Delay, NoCompleteFileDownload
			, ProductAuth, LightSize};
		public States State {get;set;}
		public string Message {get;set;}
		public bool Terminate {get;set;}
		public bool NoReport {get;set;}
		public bool UserEvent { get; set; }
		public UpdateServerResult Result {get; set;}

		public PageEventArgs()
		{
			Message = string.Empty;
			Terminate = false;
			NoReport = false;
			UserEvent = false;
			Result = UpdateServerResult.Not_Set;
		}
	}
}
