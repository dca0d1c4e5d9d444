using haxe.lang;
using haxe.root;

namespace evtedor.modules.tutorial {
	/// <summary>
	/// What a tutorial stage runs in place of a command (a stage action's "execute" names the method),
	/// and the resources the tutorial hands out so that the player can afford its steps (the amounts
	/// are defs.commonVariables.tutorialResources.battleCoins, dockWoods and openCellCoins).
	/// </summary>
	public class CommandsOverride : HxObject {
		public evtedor.Context context;

		public CommandsOverride(evtedor.Context context) {
			this.context = context;
		}

		/// <summary>
		/// Runs the override named by the stage action. "skip" runs nothing: the stage only waited
		/// for the player to ask for the command.
		/// </summary>
		public virtual object run(string name, Array args, double time) {
			switch (name) {
				case "skip": return null;
				case "AddTutorialBattleCoins": this.AddTutorialBattleCoins(); return null;
				case "AddTutorialDockWoods": this.AddTutorialDockWoods(); return null;
				case "AddTutorialOpenCellCoins": this.AddTutorialOpenCellCoins(); return null;
				default: throw HaxeException.wrap("Unknown tutorial override " + name);
			}
		}

		void addTutorialResources(string name) {
			object resources = this.context.defs._get(new Array(new object[]{"commonVariables", "tutorialResources", name}));
			if (resources == null) {
				throw HaxeException.wrap("Value is null! (commonVariables.tutorialResources." + name + ")");
			}
			this.context.modules.player.addResources(resources, ResourceChangeReason.Tutorial);
		}

		public virtual void AddTutorialBattleCoins() {
			this.addTutorialResources("battleCoins");
		}

		public virtual void AddTutorialDockWoods() {
			this.addTutorialResources("dockWoods");
		}

		public virtual void AddTutorialOpenCellCoins() {
			this.addTutorialResources("openCellCoins");
		}
	}
}
