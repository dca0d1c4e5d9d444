/*
 * Fills a list of war members, one text row each, with place, name, damage and successful attacks
 * out of all attacks.
 */
using System.Collections.Generic;
using Rambo.Clans.Data;
using Rambo.Gui.Data;
using Rambo.Utils;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Clans
{
    /// <summary>
    /// The attacks of each member in the current war: name, damage and how many attacks went well.
    /// </summary>
    public class WarAttackCounterDialog : GuiController
    {
        [SerializeField] private Transform _container;
        [SerializeField] private Text _rowPrefab;

        public void Init(List<WarAttackCounterData> members)
        {
            // Removes the rows of an earlier Init but keeps the row prefab, which sits in the same
            // container.
            _container.RemoveAllChildren(go => go != _rowPrefab.gameObject);
            foreach (var member in members)
            {
                var row = _rowPrefab.gameObject.InstantiateInParent<Text>(_container, false);
                // A member with no deploy list shows 0/0.
                var succeeded = member.Deploys != null ? member.Deploys.FindAll(d => d == ClanDeployState.Success).Count : 0;
                var attacks = member.Deploys != null ? member.Deploys.Count : 0;
                // Places count from zero, so place 0 is shown as "1.". Example: place 0, two
                // successes in three deploys gives "1. Name  damage  2/3".
                row.text = (member.Place + 1) + ". " + member.PlayerData.Name + "  " + Formatter.SplitNumber(member.Damage) + "  " + succeeded + "/" + attacks;
                row.gameObject.SetActive(true);
            }
        }
    }
}
