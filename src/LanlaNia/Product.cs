namespace LanlaNia
{
	/// <summary>
	/// The product's title and the Outlook folder names and classes that SaveData and Office365
	/// use.
	/// </summary>
	public class Product
	{
		public string pd_title = "Thunderbird to PST Converter";
		public string mailbox_calendar = "Calendar";
		public string mailbox_contacts = "Contacts";
		public string mailbox_tasks = "Tasks";

		// The type of the entries Form1 makes for a chosen folder, which SaveData and Office365 test for.
		public const string profile_type = "KThunderbirdProfile";

		public const string normalfolder = "IPF.Note";
		public const string appointmentfolder1 = "IPF.Appointment";
		public const string contactfolder1 = "IPF.Contact";
		public const string taskfolder1 = "IPF.Task";
		public const string taskfolder2 = "IPF.ToDo";
		public const string notefolder1 = "IPF.StickyNote";
		public const string notefolder2 = "IPF.Notes";
		public const string journalfolder1 = "IPF.Journal";
		public const string ipm_appointmentfolder = "IPM.Appointment";
		public const string ipm_taskfolder = "IPM.Task";
		public const string ipm_normalfolder = "IPM.Note";

		public const string mailfolder = "Mail";
		public const string contactfolder = "Contacts";
		public const string calendarfolder = "Calendar";
		public const string deleteditemsfolder = "Deleted Items";
		public const string taskfolder = "Tasks";
		public const string outboxfolder = "Outbox";
	}
}
