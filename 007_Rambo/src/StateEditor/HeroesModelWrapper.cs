using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Elravan.Log;
using Elravan.Server;
using Rambo.Models;
using Rambo.SharedLogic;

namespace Rambo.StateEditor
{
	public class HeroesModelWrapper : HeroesModel
	{
		private Dictionary<int, HeroModel> _heroes;
		private HeroesModel _originalHeroesModel;

		public HeroesModelWrapper(ISharedLogic logic, DataCenter dataCenter) : base(logic, dataCenter)
		{}

		public override Dictionary<int, HeroModel> Heroes
		{
			get { return _heroes ?? _originalHeroesModel.Heroes; }
		}

		public override Dictionary<int, HeroModel> OwnerHeroes
		{
			get { return _heroes ?? _originalHeroesModel.OwnerHeroes; }
		}

		public static void Wrap(DataCenter dataCenter, ISharedLogic logic)
		{
			var wrapper = new HeroesModelWrapper(logic, dataCenter)
						  {
							  _originalHeroesModel = dataCenter.HeroesModel
						  };
			// GetProperty finds only a public instance property; if none exists, pi is null and
			// the next line throws.
			PropertyInfo pi = dataCenter.GetType().GetProperty("HeroesModel", BindingFlags.Public | BindingFlags.Instance);
			pi.SetValue(dataCenter, wrapper, null);
		}
		/// <summary>
		/// Each entry's key becomes the int id, and its value must hold heroId and level. Heroes
		/// are matched by heroId among the original heroes, and unmatched entries are skipped. The
		/// level is written into the shared HeroModel, so RestoreHeroes does not undo it.
		/// </summary>
		public void UpdateHeroes(Dictionary<string, object> heroes)
		{
			_heroes = new Dictionary<int, HeroModel>();
			foreach (var h in heroes)
			{
				var values = h.Value as Dictionary<string, object>;
				// A missing heroId makes int.Parse below throw.
				var heroId = values.ContainsKey("heroId") ? values["heroId"].ToString() : null;
				var hero = _originalHeroesModel.Heroes.FirstOrDefault(pair => pair.Value.Data.heroId == int.Parse(heroId));
				if (hero.Value != null)
				{
					var newHero = hero.Value;
					var levelField = newHero.GetType().GetField("_level", BindingFlags.NonPublic | BindingFlags.Instance);
					if (levelField != null)
					{
						// The unboxing cast throws InvalidCastException unless level holds a boxed
						// int.
						levelField.SetValue(hero.Value, (int) values["level"]);
					}
					// Two keys that parse to the same int make Add throw.
					_heroes.Add(int.Parse(h.Key), hero.Value);
				}
			}
		}

		public void RestoreHeroes()
		{
			_heroes = null;
		}

	}
}
