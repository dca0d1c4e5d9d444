/*
 * Drives one entry of the selection list. Handle stores the callback, logic and entry data, then
 * chooses a layout from the number of difficulties at the entry's current stage. With at most one
 * difficulty it shows a single preview panel with the chain set description. With more it shows
 * the Normal/Hard chooser, filled with text rows cloned from a prefab. Each click handler resolves
 * a difficulty id and calls GoToItemClicked. That method proceeds at once for an already started
 * event, or first sets the difficulty through a command. Dispose clears the callback and destroys
 * the cloned rows.
 */
using System;
using System.Linq;
using Rambo.Gui.Data;
using Rambo.SharedLogic;
using lanvetor.rambo.gameData;
using UnityEngine;
using UnityEngine.UI;
using Elravan.Locale;
using Elravan.Log;

namespace Rambo.Gui.Controllers.NpcChain
{
    public class NpcChainSelectScreenAvailableElementHandler : MonoBehaviour
    {
        /// <summary>
        /// Enum names are lowercased to form the difficulty key, so Normal becomes "normal"; a key
        /// absent from the stage's difficulties only logs a warning in GoToItemClicked.
        /// </summary>
        public enum Difficulties
        {
            Normal,
            Hard,
        }
        [SerializeField]
        private RectTransform _normalAdvantagesContainer;
        
        
        [SerializeField]
        private RectTransform _selectDifficultyContainer;

        [SerializeField]
        private RectTransform _threatsContainer;

        [SerializeField]
        private RectTransform _advantagesContainer;
        
        [SerializeField]
        private Text _itemPrefab;

        [SerializeField]
        private Text _previewNormalHeader;

        [SerializeField]
        private Text _previewHardHeader;

        [SerializeField] 
        private GameObject _previewPanel;

        [SerializeField]
        private Text _previewDescription;

        private NpcChainSelectScreenElementData _data;
        private ISharedLogic _logic;
        private Action _goToAction;
        
        public void Handle(Action goToAction, ISharedLogic logic, NpcChainSelectScreenElementData data)
        {
            _logic = logic;
            _data = data;
            _goToAction = goToAction;

            // Each branch sets the active state of both the chooser and the preview panel, so the
            // layout does not depend on what a previous Handle call left visible.
            if (data.ChainEventDef.stages[data.StageIndex].difficulties.Count <= 1)
            {
                _selectDifficultyContainer.gameObject.SetActive(false);
                
                _previewPanel.SetActive(true);

                string stageDescId = data.ChainEventDef.chainSetDesc;
                _previewDescription.text = stageDescId.Localize();
                _previewDescription.gameObject.SetActive(!string.IsNullOrEmpty(stageDescId));
                
            }
            else
            {
                _selectDifficultyContainer.gameObject.SetActive(true);
                _previewPanel.SetActive(false);
                _previewNormalHeader.text = data.ChainEventDef.name.Localize();
                _previewHardHeader.text = data.ChainEventDef.name.Localize();
                InitNormalTooltipValues();
                InitHardTooltipValues();
            }
        }
        /// <summary>
        /// Rows are appended without clearing the container; only Dispose removes them, so calling
        /// Handle twice without Dispose in between would stack duplicate rows.
        /// </summary>
        private void InitNormalTooltipValues()
        {
            foreach (var i in _data.NormalAdvantagesListForTooltip)
            {
                var positiveDescriptionRow = _itemPrefab.gameObject.InstantiateInParent<Text>(_normalAdvantagesContainer);
                positiveDescriptionRow.text = i;

            }
        }
        private void InitHardTooltipValues()
        {
            foreach (var i in _data.AdvantagesListForTooltip)
            {
                var positiveDescriptionRow = _itemPrefab.gameObject.InstantiateInParent<Text>(_advantagesContainer);
                positiveDescriptionRow.text = i;

            }

            // Hard mode lists disadvantages separately, in the threats container, while advantages
            // go to their own container.
            foreach (var i in _data.DisadvantagesListForTooltip)
            {
                var negativeDescriptionRow = _itemPrefab.gameObject.InstantiateInParent<Text>(_threatsContainer);
                negativeDescriptionRow.text = i;
            }
        }
        public void Dispose()
        {
            _goToAction = null;
            _advantagesContainer.RemoveAllChildren();
            _threatsContainer.RemoveAllChildren();
            _normalAdvantagesContainer.RemoveAllChildren();
        }
        
        private void GoToItemClicked(string difficulty)
        {
            // An event that already exists in player data and is started needs no difficulty
            // setup, so navigation happens immediately and no command is sent.
            if (_logic.Data.self.npcChains.ContainsKey(_data.NpcChainEventDefId)
                && _logic.Queries.NpcChain.IsEventStarted(_data.NpcChainEventDefId))
            {
                _goToAction?.Invoke();
                return;
            }
            
            // An out-of-range stage index or unknown difficulty key is logged and ignored instead
            // of reaching the command.
            if (_data.ChainEventDef.stages.Length <= _data.StageIndex ||
                !_data.ChainEventDef.stages[_data.StageIndex].difficulties.ContainsKey(difficulty))
            {
                Tracer.LogWarning("Invalid npc chain stage or difficultyId");
                return;
            }
                
            // Navigation is handed to the command as its completion callback rather than invoked
            // here.
            _logic.Commands.SetUpChainEventDifficulty(_data.NpcChainEventDefId, difficulty, 
                () => {
                    _goToAction?.Invoke();
                });
        }

        private void GoToItemClicked(Difficulties difficulty)
        {
            GoToItemClicked(difficulty.ToString().ToLowerInvariant());
        }

        public void ClickPreview()
        {
            var stageDef = _data.ChainEventDef.stages[_data.StageIndex];
            // The preview only appears when the stage has at most one difficulty, so the first key
            // is that single difficulty; with none, FirstOrDefault yields null as the id.
            GoToItemClicked(stageDef.difficulties.Keys.FirstOrDefault());
        }

        public void ClickNormal()
        {
            GoToItemClicked(Difficulties.Normal);
        }

        public void ClickHard()
        {
            GoToItemClicked(Difficulties.Hard);
        }
    }
}
