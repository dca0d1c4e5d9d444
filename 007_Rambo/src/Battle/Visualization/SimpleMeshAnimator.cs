/*
 * Plays a flipbook effect by swapping whole meshes into a MeshFilter at a fixed frame rate.
 * BeginAnimation resets the index and start time and shows the first mesh. Each Update then
 * derives the frame from elapsed time: when looping it wraps the frame, otherwise it holds the
 * last mesh and calls Done.
 */
using System.Collections.Generic;
using Elravan.Log;

using UnityEngine;

namespace Rambo.Battle.Visualization
{
    public class SimpleMeshAnimator : EffectMeshAnimator
    {
        [SerializeField]
        private float _frameRate;

        [SerializeField]
        private List<Mesh> _meshes;

        [SerializeField]
        private MeshFilter _renderer;

        [SerializeField]
        private bool _loop;

        private int _curMesh;
        private float _startAnimation;

        private int CurMesh
        {
            set
            {
                // Only assigns the mesh when the index changes, so the MeshFilter is not
                // reassigned on every Update.
                if (_curMesh != value)
                {
                    _curMesh = value;
                    _renderer.mesh = _meshes[value];
                }
            }
        }

        public override void BeginAnimation()
        {
            _curMesh = 0;
            _startAnimation = Time.time;
            _renderer.mesh = _meshes[_curMesh];
        }

        public override void EndAnimation()
        {
        }

        private void Update()
        {
            // Example: 0.25 s elapsed at 12 frames per second gives frame 3.
            int meshFrame = (int)((Time.time - _startAnimation) * _frameRate);
            if (meshFrame >= _meshes.Count && !_loop)
            {
                CurMesh = _meshes.Count - 1;
                Done();
            }
            else
            {
                CurMesh = meshFrame % _meshes.Count;
            }
        }
    }
}
