/*
 * Holds one tutorial sub-stage's settings as read by JsonFx, with each property mapped to the JSON
 * key in its JsonName attribute; the model loads the shared instance from Tutorial/common. Setters
 * are private, so outside code cannot change the values, and keys absent from the JSON leave their
 * property null.
 */
using JsonFx.Json;
using System.Collections.Generic;

namespace Rambo.Tutorial
{
	public class TutorialSubStage
	{
		[JsonName("name")]
		public string Name { get; private set; }

		[JsonName("lockButtons")]
		public Dictionary<string, bool> LockButtons { get; private set; }

		[JsonName("messages")]
		public Dictionary<string, string> Messages { get; private set; }

        [JsonName("closeMessages")]
        public List<string> CloseMessages { get; private set; }

		[JsonName("skipActions")]
		public Dictionary<string, string> SkipActions { get; private set; }

		[JsonName("highlightButtons")]
		public Dictionary<string, ArrowTarget> HighlightButtons { get; private set; }

		[JsonName("unhighlightButtons")]
		public List<string> UnhighlightButtons { get; private set; }

		[JsonName("startAction")]
		public Dictionary<string, string> StartAction { get; private set; }

		[JsonName("additionalInfo")]
		public Dictionary<string, string> AdditionalInfo { get; private set; }
	}
}
