/*
 * Defense item that draws an arcing line from its effect point to the shot position, shows it
 * after the hit delay and hides it after the level's duration, then fires the base shot. The arc
 * is a parabola through the start, a raised midpoint and the end.
 */
using System.Collections;
using Assets.Rambo.Utils;
using Elravan.Log;
using evtedor.battle;
using UnityEngine;

namespace Rambo.Battle.View
{
	public class TeslaTower : DefenseMapItem
	{
		[SerializeField]
		private LineRenderer _lightning;
		[SerializeField]
		private int _interpolationPoints = 5;
        
		public override void MakeShot(Vector3 pos, LocationEffectDamageType type, int hitDelay)
		{
			if (_lightning != null)
			{
				var dir = pos - _attackVisualizer.EffectPos;
				var len = dir.magnitude;
				dir.Normalize();
				var center = _attackVisualizer.EffectPos + (dir * (len / 2f));
				// Sets the midpoint's world height to 0.6 times the distance, for example 6 for a
				// 10-unit shot.
				center.y = len * 0.6f;
				var abc = ParabolicUtils.GetParabolicAbc(_attackVisualizer.EffectPos, center, pos);
				_lightning.positionCount = _interpolationPoints;
				for (var i = 0; i < _interpolationPoints; i++)
				{
					// Samples evenly along the straight line; with 5 points and length 8, samples
					// fall at 0, 2, 4, 6 and 8.
					var p = ParabolicUtils.GetParabolicPosByLength(_attackVisualizer.EffectPos + (dir * i * len / (_interpolationPoints - 1)), abc);
					_lightning.SetPosition(i, p);
				}

				StartCoroutine(LightOn(hitDelay / 1000f));
			}
            
			base.MakeShot(pos, type, hitDelay);
		}

		private IEnumerator LightOn(float delay)
		{
            yield return new WaitForSeconds(delay);
            _lightning.enabled = true;
            // The visible time comes from the level entry for Level, in milliseconds like
            // hitDelay; for example, 500 gives half a second.
            var duration = ((MapObjectLevelDef)Definition.levels.get(Level)).duration;
            StartCoroutine(LightOff((float)duration / 1000));
        }
        
        private IEnumerator LightOff(float delay)
        {
            yield return new WaitForSeconds(delay);
            _lightning.enabled = false;
		}
	}
}
