// Stand-in for the Dropbox API client library (Dropbox.Api): the calls Talretec.Dropbox makes, done
// on a local folder that stands for the account's cloud storage. The folder is the environment
// variable DROPBOX_STUB_ROOT, else "DropboxStub" in the user's home folder; the account's e-mail is
// DROPBOX_STUB_EMAIL, else <user name>@localhost. The calls accept only an access token that
// stubs/OAuthProviders issued (IssuedTokens); with another each fails with AuthException.
using System;
using System.IO;
using System.Threading.Tasks;
using Dropbox.Api.Files;
using Dropbox.Api.Users;
using LocalHttpStub;

namespace Dropbox.Api
{
	public class DropboxClient : IDisposable
	{
		public DropboxClient(string oauth2AccessToken)
		{
			if (string.IsNullOrEmpty(oauth2AccessToken))
				throw new ArgumentNullException("oauth2AccessToken");
			string root = Environment.GetEnvironmentVariable("DROPBOX_STUB_ROOT");
			if (string.IsNullOrEmpty(root))
				root = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "DropboxStub");
			Directory.CreateDirectory(root);
			Files = new FilesUserRoutes(root, oauth2AccessToken);
			Users = new UsersUserRoutes(oauth2AccessToken);
		}

		public FilesUserRoutes Files { get; private set; }

		public UsersUserRoutes Users { get; private set; }

		public void Dispose()
		{
			// no connection is held
		}
	}

	/// <summary>An error the service answers with; the calls throw it inside their task.</summary>
	public class ApiException : Exception
	{
		public ApiException(string message) : base(message)
		{
		}
	}

	/// <summary>The service's answer to an access token it did not issue (HTTP 401).</summary>
	public class AuthException : ApiException
	{
		public AuthException() : base("invalid_access_token/")
		{
		}

		internal static void Check(string accessToken)
		{
			if (!IssuedTokens.IsIssued(accessToken))
				throw new AuthException();
		}
	}

	/// <summary>A download's answer: the file's content.</summary>
	public interface IDownloadResponse<T> : IDisposable
	{
		Task<Stream> GetContentAsStreamAsync();
	}
}

namespace Dropbox.Api.Users
{
	public class FullAccount
	{
		public string Email { get; internal set; }
	}

	public class UsersUserRoutes
	{
		private readonly string accessToken;

		internal UsersUserRoutes(string accessToken)
		{
			this.accessToken = accessToken;
		}

		public Task<FullAccount> GetCurrentAccountAsync()
		{
			return Task.Run(() =>
			{
				AuthException.Check(accessToken);
				string email = Environment.GetEnvironmentVariable("DROPBOX_STUB_EMAIL");
				return new FullAccount { Email = string.IsNullOrEmpty(email) ? Environment.UserName + "@localhost" : email };
			});
		}
	}
}
