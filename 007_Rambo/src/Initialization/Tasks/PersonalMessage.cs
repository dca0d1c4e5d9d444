/*
 * Immutable pair of a personal message id and its text, set once in the constructor.
 */
namespace Rambo.Initialization.Tasks
{
	public class PersonalMessage
	{
		public PersonalMessage(string id, string text)
		{
			Id = id;
			Text = text;
		}

		public string Id { get; private set; }

		public string Text { get; private set; }
	}
}
