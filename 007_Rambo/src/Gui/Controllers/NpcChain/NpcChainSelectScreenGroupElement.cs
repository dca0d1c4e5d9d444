/*
 * Builds the child cards of a chain set header. Init stores the services and data passed in by the
 * header card, shows the container and creates one scaled NpcChainSelectScreenElement per entry in
 * Data.ChildsData; Clear removes them again.
 */
using Rambo.Gui.Data;
using Rambo.Services.ModelServices;
using Rambo.Services.ViewServices;
using Rambo.SharedLogic;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using UnityEngine;

namespace Rambo.Gui.Controllers.NpcChain
{
    public class NpcChainSelectScreenGroupElement : MonoBehaviour
    {
        [SerializeField] private RectTransform _setItemsContainer;
        [SerializeField] private NpcChainSelectScreenElement _itemPrefab;
        [SerializeField] private float _childItemsScale = 0.84f;

        private IDataCenter _dataCenter;
        private IGuiManager _guiManager;
        private ISharedLogic _logic;

        public RectTransform ItemsContainer => _setItemsContainer;
        
        public NpcChainSelectScreenElementData Data { get; private set; }
        
        public void Init(ISharedLogic logic, IDataCenter dataCenter, IGuiManager guiManager, NpcChainSelectScreenElementData data)
        {
            Data = data;
            _dataCenter = dataCenter;
            _guiManager = guiManager;
            _logic = logic;

            _setItemsContainer.gameObject.SetActive(true);
            
            CreateSetItems();
        }

        private void CreateSetItems()
        {
            // ChildsData is filled only by SetChildsData, so data that never went through it logs
            // a warning and yields no children.
            if (Data == null || Data.ChildsData == null)
            {
                Debug.LogWarning("Childs data is null");
                return;
            }
            
            foreach (var childData in Data.ChildsData)
            {
                // Each child gets its environment before Init, because Init reads the shared logic
                // immediately.
                NpcChainSelectScreenElement item = _itemPrefab.gameObject.InstantiateInParent<NpcChainSelectScreenElement>(_setItemsContainer, false);
                // With the default scale of 0.84 a child is drawn at 84% of its width and height,
                // and depth is left at 1.
                item.transform.localScale = new Vector3(_childItemsScale, _childItemsScale, 1f);
                item.SetEnvironment(_dataCenter, _guiManager, _logic);
                item.Init(childData);
            }
        }
        
        public void Clear()
        {
            // Nothing else removes earlier children, so Clear must run before Init is called again
            // or the set items pile up.
            _setItemsContainer.transform.RemoveAllChildren();
        }
    }
}
