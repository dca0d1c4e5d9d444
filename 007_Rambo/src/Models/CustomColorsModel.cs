/*
 * Exposes whether custom colors are available and active, and the chat recolor setting and color
 * id at the current time. Changing the recolor state is passed to the logic only when it differs
 * and the feature is active.
 */
using Rambo.ServcieContainer;
using Rambo.SharedLogic;

namespace Rambo.Models
{
	public class CustomColorsModel : ModelBase
	{
		public bool IsAvailable => Logic.Queries.IsCustomColorsAvailable();
		public bool IsActive => Logic.Queries.IsCustomColorsActive(Logic.TimeProvider.GetTime());

		public bool RecolorChatMessage => Logic.Queries.GetRecolorChatMessageState(Logic.TimeProvider.GetTime());
		public string ChatMessageColorId => Logic.Queries.GetChatMessageColorId(Logic.TimeProvider.GetTime());

		public CustomColorsModel()
		{
		}

		public void SetRecolorChatMessageState(bool recolor)
		{
			// Skips redundant or inactive changes instead of sending them to the logic.
			if (recolor == RecolorChatMessage || !IsActive)
			{
				return;
			}

			Logic.Commands.SetRecolorChatMessageState(recolor);
		}
	}
}
