using System;
using UnityEngine;

namespace Rambo.Views.Common
{
    /// <summary>
    /// A builder walking between the builders' base and an item under construction. It works at
    /// the item until its work ends, then walks back and goes; without a base to go back to, it
    /// goes at once.
    /// </summary>
    public class BuilderView : MonoBehaviour
    {
        [SerializeField]
        private float _speed = 4f;

        private Vector3 _destination;
        private bool _walking;
        private bool _leaving;

        public event Action<BuilderView> Released;

        /// <summary>
        /// The item the builder works at.
        /// </summary>
        public int MapItemId { get; private set; }

        public void StartWork(IMapItemView target, IMapItemView start = null)
        {
            if (start != null && start != target)
            {
                transform.position = start.Coords;
            }

            MapItemId = target.ItemId;
            _leaving = false;
            WalkTo(target.Coords);
        }

        public void EndWork(IMapItemView buildersBase)
        {
            if (buildersBase == null)
            {
                Release();
                return;
            }

            MapItemId = buildersBase.ItemId;
            _leaving = true;
            WalkTo(buildersBase.Coords);
        }

        private void WalkTo(Vector3 destination)
        {
            _destination = destination;
            _walking = true;
            transform.LookAt(destination);
        }

        private void Update()
        {
            if (!_walking)
            {
                return;
            }

            var step = _speed * Time.deltaTime;
            var offset = _destination - transform.position;
            if (offset.magnitude > step)
            {
                transform.position += offset.normalized * step;
            }
            else
            {
                transform.position = _destination;
                _walking = false;
                if (_leaving)
                {
                    Release();
                }
            }
        }

        private void Release()
        {
            if (Released != null)
            {
                Released(this);
            }

            Destroy(gameObject);
        }
    }
}
