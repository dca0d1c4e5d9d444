// Stand-in for the editor-shared ConditionalFloat field type: a value with a switch saying whether it applies.
using System;

namespace EditorShared
{
	[Serializable]
	public struct ConditionalFloat
	{
		public bool Condition;
		public float Value;
	}
}
