/*
 * Shows the sign object for one unit definition id and hides every other sign. The id-to-object
 * map is built lazily from the serialized fields on first use.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Rambo.Fx
{
    public class UnitSignEffect : MonoBehaviour
    {
        [SerializeField] private GameObject _riflemanSign;
        [SerializeField] private GameObject _heavySign;
        [SerializeField] private GameObject _bazookaSign;
        [SerializeField] private GameObject _flamethrowerSign;
        [SerializeField] private GameObject _pickupSign;
        [SerializeField] private GameObject _medicSign;
        [SerializeField] private GameObject _buggyFlamethrowerSign;
        [SerializeField] private GameObject _molotovthrower;
        [SerializeField] private GameObject _acidgunner;

        private Dictionary<string, GameObject> _signsGroup;
        private Dictionary<string, GameObject> SignsGroup
        {
            // Built on first access rather than in a field initializer, so the serialized
            // references are read only when the sign is first set.
            get { return _signsGroup ?? (_signsGroup = CreateSignsGroup()); }    
        }

        private Dictionary<string, GameObject> CreateSignsGroup()
        {
            // Keys are matched exactly and case-sensitively against unitDefId.
            return new Dictionary<string, GameObject>()
            {
                {"rifleman", _riflemanSign },
                {"heavy", _heavySign },
                {"bazooka", _bazookaSign },
                {"flamethrower", _flamethrowerSign },
                {"pickup", _pickupSign },
                {"medic", _medicSign },
                {"firebuggy", _buggyFlamethrowerSign },
                {"molotovthrower", _molotovthrower},
                {"acidgunner", _acidgunner},
            };
        }

        /// <summary>
        /// An id with no key, or an empty one, hides every sign.
        /// </summary>
        public void SetActive(string unitDefId)
        {
            foreach (var sign in SignsGroup)
            {
                sign.Value.SetActive(sign.Key == unitDefId);
            }
        }
    }
}
