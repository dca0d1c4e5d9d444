using System;
using UnityEngine;

namespace Rambo.Scrollers
{
	/// <summary>
	/// Put on an animator state under an id, tells when the state is entered and left.
	/// </summary>
	public class StateMachineEventProvider : StateMachineBehaviour
	{
		[SerializeField]
		private string _id;

		public event Action<StateMachineEventProvider> StateEntered;
		public event Action<StateMachineEventProvider> StateExited;

		public string Id
		{
			get { return _id; }
		}

		public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
			if (StateEntered != null)
			{
				StateEntered(this);
			}
		}

		public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
			if (StateExited != null)
			{
				StateExited(this);
			}
		}
	}
}
