/*
 * Contract for skipping, validating and reporting authentication and the assistant install.
 */
namespace Talretec.Foundation.InternalInterface
{
	public interface IAuthentication
	{
		bool IsSkipAuth();
		bool HasValidAuth();
		bool CheckAuthentication();
		string GetSessionId();
		bool IsInstalledAssistant();
		string GetAssistantUrl();
	}
}
