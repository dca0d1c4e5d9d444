/*
 * Holds an editable copy of the player's squads, one SquadBuffer per squad id, used to compose
 * troops and compare them with the stored squads or a saved template. Buffers are created in three
 * ways: one per known squad id when the container is set, by Init from the squads model, and when
 * SquadChanged reports an unseen squad. Each buffer gets the container and is watched for hero
 * changes, so another buffer holding the same hero is cleared. Enumeration is ordered by squad id,
 * which fixes the order of comparisons and of the converter's output.
 */
namespace Rambo.Models {
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using Common;
    using Services.ModelServices;
    using lanvetor.rambo.gameData;

    public class TroopBuffer : ContainerDependent, IEnumerable<SquadBuffer> {
        /// <summary>
        /// Keyed by squad id. Dictionary.Add in AddSquadBuffer throws on a repeated id, so each
        /// caller checks the key first.
        /// </summary>
        private readonly Dictionary<int, SquadBuffer> _squads = new Dictionary<int, SquadBuffer>();

        public TroopBuffer() {
        }

        public event Action<SquadBuffer> SquadBufferAdded;

        /// <summary>
        /// Also true when there are no buffers at all, since All over an empty set is true.
        /// </summary>
        public bool IsEmpty => _squads.Values.All((squadBuffer) => squadBuffer.IsEmpty);

        public override void OnContainerSet() {
            base.OnContainerSet();

            // Buffers created before the container existed receive it now.
            foreach (SquadBuffer squad in _squads.Values) {
                ShareContainer(squad);
            }

            AddDefaultSquads();


            // Subscribed only once the container is set, since the data center is taken from it.
            Container.Use<IDataCenter>().SquadsModel.SquadChanged += OnSquadChanged;
        }

        private void OnSquadChanged( int squadId, SquadModel squadModel ) {
            var hasBuffer = _squads.ContainsKey(squadId);
            // Only new, non-null squads are added; changes to squads already buffered are not
            // copied in.
            var canAdd = !hasBuffer && squadModel != null;

            if( canAdd ) {
                AddSquadBuffer(squadModel);
            }
        }

        public void Init( ISquadsModel squadsModel ) {
            foreach( SquadModel squad in squadsModel ) {
                SquadBuffer buffer;
                if( _squads.TryGetValue(squad.Id, out buffer)) {
                    // Existing buffers are overwritten with the model's hero, unit type and count.
                    buffer.SetHero(squad.heroId);
                    buffer.SetUnits(squad.defId, squad.count);
                } else {
                    AddSquadBuffer(squad);
                }
            }
        }

        public bool Equals(ISquadsModel squadsModel, bool strict ) {
            // A non-strict comparison drops empty squads on both sides first. If squad 2 is empty
            // in the model and absent from the buffer, non-strict compares only the rest, while
            // strict returns false.
            var modelsDictionary = squadsModel.Where(model=>strict||!model.IsEmpty()).ToDictionary(model=>model.Id,model=>model);
            var bufferDictionary = this.Where(buffer=>strict||!buffer.IsEmpty).ToDictionary(buffer => buffer.SquadId, buffer => buffer);

            // An id present on only one side makes the result false.
            return modelsDictionary.Keys.Union(bufferDictionary.Keys).All(squadId => {
                SquadModel model;
                if(!modelsDictionary.TryGetValue(squadId, out model)) {
                    return false;
                }

                SquadBuffer buffer;
                if(!bufferDictionary.TryGetValue(squadId, out buffer)) {
                    return false;
                }

                return model.heroId == buffer.HeroId
                       && model.defId == buffer.UnitDefId
                       && model.count == buffer.UnitsCount;
            });
        }

        public bool Equals(TroopTemplate template) {
            // Only hero and unit type are compared; counts are ignored, and template squads
            // without a buffer have no effect.
            return this.All(buffer => {
                SquadTemplate squadTemplate;
                template.squads.TryGetValue(buffer.SquadId, out squadTemplate);
                return squadTemplate != null && squadTemplate.heroId == buffer.HeroId
                                             && squadTemplate.unitDefId == buffer.UnitDefId;
            });
        }

        public void SetMaxUnitsCount() {
            foreach( var squad in _squads.Values ) {
                squad.SetMaxUnitsCount();
            }
        }

        private void AddDefaultSquads() {
            var squadsModel = Container.Use<IDataCenter>().SquadsModel;
            foreach( var squadId in squadsModel.SquadIds) {
                if(_squads.ContainsKey(squadId)) {
                    continue;
                }

                var buffer = CreateSquadBuffer(squadId);
                AddSquadBuffer(buffer);
            }
        }

        private void AddSquadBuffer( SquadBuffer squadBuffer ) {
            _squads.Add(squadBuffer.SquadId, squadBuffer);

            if( SquadBufferAdded != null ) {
                SquadBufferAdded(squadBuffer);
            }
        }

        private void AddSquadBuffer( SquadModel squadModel ) {
            var buffer = CreateSquadBuffer(squadModel.Id);
            buffer.SetHero(squadModel.heroId);
            buffer.SetUnits(squadModel.defId, squadModel.count);
            AddSquadBuffer(buffer);
        }

        private SquadBuffer CreateSquadBuffer(int squadId) {
            var buffer = new SquadBuffer(squadId);
            ShareContainer(buffer);
            // Each buffer reports its hero changes here so duplicates can be cleared.
            buffer.HeroChanged += OnHeroChanged;
            return buffer;
        }

        private void OnHeroChanged(SquadBuffer buffer) {
            RemoveDuplicatedHero(buffer);
        }

        private void RemoveDuplicatedHero(SquadBuffer sourceBuffer) {
            foreach(var squadBuffer in _squads.Values) {
                if( squadBuffer == sourceBuffer ) {
                    continue;
                }

                // Any other buffer with the same hero loses it, so the buffer whose hero just
                // changed keeps it.
                if( squadBuffer.HeroId == sourceBuffer.HeroId ) {
                    squadBuffer.SetHero(null);
                }
            }
        }

        public void Clear() {
            foreach(var squad in _squads.Values) {
                // Empties each buffer; the buffers themselves stay in place.
                squad.Clear();
            }
        }

        public bool Contains(int id) {
            return _squads.ContainsKey(id);
        }

        public void Apply(TroopTemplate troopTemplate) {
            foreach( var kv in troopTemplate.squads ) {
                SquadBuffer squadBuffer;
                // Template squads with no matching buffer are skipped.
                if( !_squads.TryGetValue(kv.Key, out squadBuffer) ) {
                    continue;
                }

                squadBuffer.Apply(kv.Value);
            }
        }

        public Dictionary<string, Dictionary<string, string>> ToDictionary(TroopBufferConverter converter = null) {
            // Without a converter, the default one is used.
            converter = converter ?? new DefaultTroopBufferConverter();
            return converter.ToDictionary(this);
        }

        public void RemoveHeroes(HashSet<int> heroes) {
            foreach (var squadBuffer in _squads.Values) {
                if (squadBuffer.HeroId == null ) {
                    continue;
                }

                var heroId = squadBuffer.HeroId.Value;
                if ( !heroes.Contains(heroId) ) {
                    continue;
                }

                squadBuffer.SetHero(null);
            }
        }

        public IEnumerator<SquadBuffer> GetEnumerator() {
            // Sorting by squad id keeps enumeration independent of dictionary order.
            return _squads.Values.OrderBy(buffer=>buffer.SquadId).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator() {
            return GetEnumerator();
        }
    }

    /// <summary>
    /// Turns a TroopBuffer into a map from squad id string to a map holding the hero and unit def
    /// entries; subclasses decide how those two ids are written as strings.
    /// </summary>
    public abstract class TroopBufferConverter {
        protected abstract string ExtractHeroId(SquadBuffer squadBuffer);

        protected abstract string ExtractUnitDefId(SquadBuffer squadBuffer);

        #region Constructors

        protected TroopBufferConverter() {
        }

        #endregion

        #region Private

        private Dictionary<string, string> ToDictionary(SquadBuffer squadBuffer) {
            return new Dictionary<string, string> {
                { evtedor.SquadBuffer.heroIdKey, ExtractHeroId(squadBuffer) },
                { evtedor.SquadBuffer.unitDefIdKey, ExtractUnitDefId(squadBuffer) }
            };
        }

        #endregion

        public Dictionary<string, Dictionary<string, string>> ToDictionary(TroopBuffer troopBuffer) {
            var dict = new Dictionary<string, Dictionary<string, string>>();

            foreach (var squadBuffer in troopBuffer) {
                // Keys are squad ids as strings, one entry per buffer in squad id order.
                dict[squadBuffer.SquadId.ToString()] = ToDictionary(squadBuffer);
            }

            return dict;
        }
    }
}
