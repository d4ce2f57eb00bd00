namespace LanlaNia
{
	/// <summary>
	/// One source in the checkable tree of SaveData and Office365. TreePath must equal the FullPath
	/// of the node the tree builds for it, or the source is not imported.
	/// </summary>
	public class folder_tree_node
	{
		public string TreePath { get; set; }
		public string rootPath { get; set; }
		public string type { get; set; }
	}
}
