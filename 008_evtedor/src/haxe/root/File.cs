namespace haxe.root {
	/// <summary>
	/// A named source text, the file that JsonParser reads and that its positions point back to.
	/// </summary>
	public class File : global::haxe.lang.HxObject {
		public string name;
		public string content;

		public File(string name, string content) {
			this.name = name;
			this.content = content;
		}
	}
}
