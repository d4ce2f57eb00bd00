/*
 * Holds fixed English UI strings: prompts for each missing sign-in field, the connected and
 * not-connected states, a close caption and an upload-finished note. worry_6 ends with a space and
 * worry_7 starts with a period, so text placed between them reads as one sentence.
 */
namespace LanlaNia
{
	/// <summary>
	/// The messages and captions that Office365 shows.
	/// </summary>
	public static class Dict
	{
		public const string oauth_failed = "Please enter the account name and the password.";
		public const string error_4 = "Please enter the password.";
		public const string error_5 = "Please enter the Exchange server.";
		public const string error_6 = "Please select the Exchange version.";
		public const string error_7 = "Please enter the account name.";
		public const string error_8 = "Please enter a valid e-mail address.";
		public const string success_5 = "Connected";
		public const string worry_5 = "Not connected";
		public const string worry_6 = "Could not sign in to the account ";
		public const string worry_7 = ". Please check the account name and the password.";
		public const string complete = "Close";
		public const string progress_c1 = "The upload is complete.";
	}
}
