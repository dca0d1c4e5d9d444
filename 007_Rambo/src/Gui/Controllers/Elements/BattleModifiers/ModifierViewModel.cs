/*
 * Supplies the icon names and level for one battle modifier. Setting ModifierId, directly or
 * through Init, looks the id up in Logic.Defs.battleModifiers and pushes mainIcon, additionalIcon
 * and level into properties with change notifications.
 */
using System.Linq.Expressions;
using Rambo.Gui.Controllers.Elements.BattleModifiers;
using lanvetor.rambo.defData;

namespace Rambo.Gui.Controllers.Elements.BattleModifiers
{
	public class ModifierViewModel : ViewModelBase
	{
		private string _modifierId;

		public ModifierViewModel(IViewModelFactory factory) : base(factory)
		{
		}
		
		public override bool CanRefreshBindings
		{
			// Bindings refresh only once a non-empty id has been set.
			get { return !string.IsNullOrEmpty(ModifierId); }
		}

		public string ModifierId
		{
			get { return _modifierId; }

			set
			{
				TrySetModifierId(value);
			}
		}

		public string MainIconName { get; private set; }

		public string AdditionalIconName { get; private set; }
		
		public int Level { get; private set; }


		public void Init(string modifierId)
		{
			ModifierId = modifierId;
		}
		
		private void TrySetModifierId(string modifierId)
		{
			// Setting the same id again returns here, skipping the lookup and all notifications.
			if (_modifierId == modifierId)
				return;
			
			_modifierId = modifierId;
			
			PropertyChanged(() => ModifierId);
			BattleModifier def = Logic.Defs.battleModifiers[_modifierId];
			
			ChangeProperty(() => MainIconName, def.mainIcon);
			ChangeProperty(() => AdditionalIconName, def.additionalIcon);
			ChangeProperty(() => Level, def.level);
		}
	}
}
