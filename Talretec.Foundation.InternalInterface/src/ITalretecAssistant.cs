/*
 * Exposes the authentication contract through one read-only property.
 */
namespace Talretec.Foundation.InternalInterface
{
	public interface ITalretecAssistant
	{
		IAuthentication Authentication { get; }
	}
}
