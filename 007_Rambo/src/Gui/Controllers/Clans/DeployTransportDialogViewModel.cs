/*
 * Supplies the deploy dialog's data. PrefabId follows the definitions from the first level of the
 * "lockedArea" map item to its clan base location, then to that location's deploy type and its
 * default type. Each property list yields a single localized row built from the current slot count
 * or remaining attack count.
 */
using System.Collections.Generic;
using Rambo.Gui.Data;
using Elravan.Gui;
using Rambo.SharedLogic;
using System.Linq;
using Elravan.Locale;

namespace Rambo.Gui.Controllers.Clans
{
	public class DeployTransportDialogViewModel : ViewModelBase
	{
		#region MVVM bindings
		private string PlayerId
		{
			get
			{
				return DataCenter.PlayerModel.PlayerId;
			}
		}

		private int AvailableTemplateSlotsCount
		{
			get
			{
				return DataCenter.TroopsTemplates.AvailableSlotsCount;
			}
		}

		private int ClanWarRemaningAttacks
		{
			get
			{
				return DataCenter.ClanManager.GetRemainingAttacks( PlayerId );
			}
		}

		public string PrefabId
		{
			get
			{
				var lockedAreaDef        = Logic.Defs.mapItems[ "lockedArea" ].levels;
				// An empty levels list makes First throw. A first level that is not a
				// LockedAreaLevelDef turns the cast into null, and the member access then throws.
				var clanBaseLocationName = ( lockedAreaDef.First() as lanvetor.rambo.defData.LockedAreaLevelDef).clanBaseLocation;
				var locationId           = Logic.Defs.locations[ clanBaseLocationName ].deployType;
				var deployTypes          = Logic.Defs.deploy [ locationId ];

				return deployTypes.defaultType;
			}
		}

		public IEnumerable< ItemDetailsEntry > TemplateProperties
		{
			get
			{
				// The row is yielded lazily, so the count is read each time the sequence is
				// enumerated, not when the property is read.
				yield return CreateProperty( "troops_template_property_name", "troops_template_property_desc", "troops", AvailableTemplateSlotsCount );
			}
		}

		public IEnumerable< ItemDetailsEntry > CartelWarProperties
		{
			get
			{
				yield return CreateProperty( "clan_war_attacks_available_property_name", "clan_war_attacks_available_property_desc", "truck", ClanWarRemaningAttacks );
			}
		}
		#endregion

		#region construction and destruction
		public DeployTransportDialogViewModel ( IViewModelFactory factory ) : base(factory)
		{
		}
		#endregion


		#region inner stuff
		static ItemDetailsEntry CreateProperty ( string label, string hint, string iconId, int value )
		{
			return new ItemDetailsEntry( label.Localize(), iconId, value.ToString(), hint.Localize() );
		}
		#endregion
	}
}
