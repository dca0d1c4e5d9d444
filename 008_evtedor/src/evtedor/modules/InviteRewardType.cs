namespace evtedor.modules {
	/// <summary>
	/// What an invite reward is paid for: the invited player registering, or reaching the reward
	/// level (the inviteRegisterReward and inviteLevelReward services).
	/// </summary>
	public class InviteRewardType : global::haxe.lang.Enum {
		protected InviteRewardType(int index) : base(index) {
		}

		protected static readonly string[] __hx_constructs = new string[]{"Register", "Level"};

		public static readonly InviteRewardType Register = new InviteRewardType_Case(0, "Register");
		public static readonly InviteRewardType Level = new InviteRewardType_Case(1, "Level");
	}

	public sealed class InviteRewardType_Case : InviteRewardType {
		readonly string tag;

		public InviteRewardType_Case(int index, string tag) : base(index) {
			this.tag = tag;
		}

		public override string getTag() {
			return this.tag;
		}
	}
}
