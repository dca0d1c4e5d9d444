/*
 * Generic container that keeps child models keyed by string id. Each model is created through the
 * base CreateChildModel and then given its id through Initialize. Models are exposed through the
 * base as IChildModel, and to callers through the indexer and enumeration.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Rambo.ServcieContainer;

namespace Rambo.Models
{
    public abstract class ModelsContainer<TChildModel> : ModelsContainer, IEnumerable<TChildModel>
        where TChildModel : ModelBase, IChildModel, new()
    {
        private readonly Dictionary<string, TChildModel> _models = new Dictionary<string, TChildModel>();

        protected override IEnumerable<IChildModel> ChildModels
        {
            get { return _models.Values.Cast<IChildModel>(); }
        }

        private TChildModel CreateChildModel(string id)
        {
            var childModel = CreateChildModel<TChildModel>();
            childModel.Initialize(id);
            return childModel;
        }

        public TChildModel this[string id]
        {
            // Throws KeyNotFoundException for an id that was never created or has been destroyed;
            // check Contains first.
            get { return _models[id]; }
        }

        protected override void CreateModel(string id)
        {
            // Assigning by key replaces any model already stored under the same id.
            _models[id] = CreateChildModel(id);
        }

        /// <summary>
        /// Returns false for an unknown id; otherwise it disposes the model before removing it, so
        /// callers never get a removed model that is still live.
        /// </summary>
        protected bool TryDestroyModel(string id)
        {
            if (!Contains(id))
                return false;
            _models[id].Dispose();
            _models.Remove(id);
            return true;
        }

        public bool Contains(string id)
        {
            return _models.ContainsKey(id);
        }

        public IEnumerator<TChildModel> GetEnumerator()
        {
            return _models.Values.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
