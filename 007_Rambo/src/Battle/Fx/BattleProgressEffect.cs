/*
 * Sends a progress value to the _Progress float of its renderer's material.
 */
using UnityEngine;

namespace Rambo.Battle.Fx
{
    internal class BattleProgressEffect : MonoBehaviour
    {
        [SerializeField] private Renderer _progressRenderer;

         public void SetProgress(float progress) {
            _progressRenderer.material.SetFloat("_Progress", progress);
        }
    }
}
