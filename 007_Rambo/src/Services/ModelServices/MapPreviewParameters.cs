using System.Collections.Generic;
using Rambo.Models;

namespace Rambo.Services.ModelServices
{
    /// <summary>
    /// Класс для передачи данных, необходимых для посторения карты.
    /// Служит для одной конкретной карты и клетки на ней.
    /// </summary>
    public class MapPreviewParameters : IMapPreviewParameters
    {
        /// <summary>
        /// Defaults: the standard stat modifier, and damage taken from the item state.
        /// </summary>
        public MapPreviewParameters()
        {
            StatModifier = MapItemStatModifier.Default;
            DamageSource = DamageSource.ItemState;
        }

        /// <summary>
        /// Идентификатор локации (город/<см. далее>).
        /// </summary>
        public string LocationId { get; set; }

        /// <summary>
        /// Идентификатор префаба для фона карты.
        /// </summary>
        public string AmbientPrefabId { get; set; }

        /// <summary>
        /// Изменитель характеристик юнитов для этой карты 
        /// (возможно должен быть в параметрах <see cref="IMapModelParameters"/>).
        /// </summary>
        public MapItemStatModifier StatModifier { get; set; }

        /// <summary>
        /// Идентификатор клетки (здания) на карте.
        /// </summary>
        public string MapCellId { get; set; }

        /// <summary>
        /// <see cref="IMapModelParameters.NpcChainCellId"/>
        /// </summary>
        public int? NpcChainCellId
        {
            // Always null; this preview has no NPC chain cell.
            get { return null; }
        }

        /// <summary>
        /// Только для чтения - нельзя пользоваться кнопками.
        /// </summary>
        public bool ReadOnlyMode { get; set; }

        /// <summary>
        /// Источник повреждений - атака или кликер.
        /// </summary>
        public DamageSource DamageSource { get; set; }

        /// <summary>
        /// Идентификаторы боевых модификаторов
        /// </summary>
        public List<string> BattleModifierIds { get; set; }
    }
}
