/*
 * Keeps open GUI entries in a linked list whose last node is the top, and answers queries about
 * them. Entries come in through AddGuiToStack, which drops out-of-stack modes, or
 * AddScreenToStack, which slots a screen under the first Persistent entry. They leave through
 * Remove and Clear. TopChanged reports the view now on top, or null when the stack is empty.
 * OnGuiStackChanged reports a view with true when it is added and false when it is removed.
 * GetTopVisibleDialog ranks dialogs by their canvas to find the one drawn frontmost.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using Elravan.Gui;
using UnityEngine;

namespace Rambo.Gui
{
    public class GuiStack
    {
        private readonly LinkedList<DisplayVO> _guiStack = new LinkedList<DisplayVO>();

        public event Action<IGuiView, bool> OnGuiStackChanged;
        public event Action<IGuiView> TopChanged;
        
        /// <summary>
        /// Raises TopChanged with a null view, since the emptied list has no top; OnGuiStackChanged
        /// is not raised.
        /// </summary>
        public void Clear()
        {
            _guiStack.Clear();
            
            OnTopChanged();
        }

        /// <summary>
        /// Yields only the views assignable to T, in bottom-to-top order.
        /// </summary>
        public IEnumerable<T> GetAll<T>() where T : class
        {
            return _guiStack.Select(vo => vo.View).OfType<T>();
        }

        public DisplayVO GetTop()
        {
            return _guiStack.Last?.Value;
        }

        /// <summary>
        /// LastOrDefault returns the highest matching entry, or null when nothing matches.
        /// </summary>
        public DisplayVO GetTop([NotNull] Func<DisplayVO, bool> predicate)
        {
            return _guiStack.LastOrDefault(predicate);
        }
        
        public bool HasOpenWindows()
        {
            return Contains(IsCanvasRequired);
        }

        private bool IsCanvasRequired(DisplayVO vo)
        {
            return vo.View != null && vo.View.IsCanvasRequired();
        }
        
        public bool ModalWindowOpened()
        {
            return Contains(GuiExtensions.IsDialog);
        }

        /// <summary>
        /// Only views that need a canvas count. With none it returns 0, but if every counted order
        /// is negative the largest is returned: -3 and -1 give -1.
        /// </summary>
        public int GetCurrentMaxSortingOrder()
        {
            return _guiStack
                .Select(element => element.View)
                .Where(view => view.IsCanvasRequired())
                .Select(view => view.SortingOrder)
                .DefaultIfEmpty(0)
                .Max();
        }

        /// <summary>
        /// The entry is inserted just before the first Persistent entry so persistent views stay
        /// above it in the list. When the screen's transform sits after the persistent view, taking
        /// its sibling index moves the persistent view one slot later, so it is still drawn over
        /// the screen. Without a Persistent entry this is a plain AddGuiToStack.
        /// </summary>
        public void AddScreenToStack(DisplayVO vo, IGuiView screen)
        {
            var persistentVoiew = _guiStack.FirstOrDefault(gui => gui.DisplayMode == DisplayMode.Persistent);

            if (persistentVoiew != null)
            {
                _guiStack.AddBefore(_guiStack.Find(persistentVoiew), vo);
                screen.Component.gameObject.transform.SetSiblingIndex(persistentVoiew.View.Component.gameObject.transform.GetSiblingIndex());
                
                if (OnGuiStackChanged != null)
                {
                    OnGuiStackChanged(vo.View, true);
                }
            }
            else
            {
                AddGuiToStack(vo);
            }
        }
        
        private void OnTopChanged()
        {
            if (TopChanged != null)
            {
                var vo = GetTop();
                TopChanged(vo?.View);
            }
        }

        /// <summary>
        /// Modes reporting IsOutOfGuiStack are ignored and raise no events. Otherwise the entry
        /// becomes the new top, and TopChanged fires before OnGuiStackChanged.
        /// </summary>
        public void AddGuiToStack(DisplayVO vo)
        {
            if (vo.DisplayMode.IsOutOfGuiStack())
            {
                return;
            }
            _guiStack.AddLast(vo);
            OnTopChanged();
            if (OnGuiStackChanged != null)
            {
                OnGuiStackChanged(vo.View, true);
            }
        }
        
        /// <summary>
        /// Copies the list in reverse so the checker runs from the top entry downward and stops at
        /// the first match. The result matches a check in list order; only the visiting order
        /// differs.
        /// </summary>
        public bool Contains(Func<DisplayVO, bool> checker)
        {
            var reversedStack = new LinkedList<DisplayVO>();
            foreach (var displayVo in _guiStack)
            {
                reversedStack.AddFirst(displayVo);
            }
            return reversedStack.Any(checker);
        }

        /// <summary>
        /// TopChanged fires only when the top reference differs after removal, that is, when the
        /// removed entry was last. Removing a lower entry raises only OnGuiStackChanged with false.
        /// An absent entry returns false with no events.
        /// </summary>
        public bool Remove(DisplayVO vo)
        {
            if (!_guiStack.Contains(vo))
            {
                return false;
            }
            
            var topBeforeRemove = GetTop();
            _guiStack.Remove(vo);
            if (!ReferenceEquals(topBeforeRemove, GetTop()))
            {
                OnTopChanged();
            }
            
            if (OnGuiStackChanged != null)
            {
                OnGuiStackChanged(vo.View, false);
            }
            return true;
        }

        /// <summary>
        /// Matches by view, removes the first matching entry counted from the bottom, and returns
        /// whether one was found.
        /// </summary>
        public bool Remove(IView view)
        {
            DisplayVO vo = _guiStack.FirstOrDefault(v => v.View == view);
            if (vo != null)
            {
                _guiStack.Remove(vo);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Among non-hidden dialogs, ranks by sorting layer value, then by the sortingOrder of the
        /// nearest Canvas on the view or its parents, then by sibling index, and keeps the highest.
        /// Example: A (layer 0, order 5, index 2) against B (layer 0, order 5, index 3) gives B. A
        /// tie on all three keeps the earlier entry. Returns null when no visible dialog exists.
        /// </summary>
        public IGuiView GetTopVisibleDialog()
        {
            int topSiblingIndex = -1;
            int topLayer = int.MinValue;
            int topOrder = -1;
            
            IGuiView topView = null;
            foreach (DisplayVO guiElement in _guiStack)
            {
                if (!guiElement.IsDialog() || guiElement.View.IsHidden)
                {
                    continue; 
                }

                var elementTransform = ((Component) guiElement.View).transform;
                
                Canvas elementCanvas = elementTransform.GetComponentInParent<Canvas>();
                int elementLayer = SortingLayer.GetLayerValueFromID(elementCanvas.sortingLayerID);
                int elementOrder = elementCanvas.sortingOrder;
                int elementSiblingIndex = elementTransform.GetSiblingIndex();
                
                if (  elementLayer > topLayer
                      || elementLayer >= topLayer && elementOrder > topOrder
                      || elementLayer >= topLayer && elementOrder >= topOrder && elementSiblingIndex > topSiblingIndex)
                {
                    topView = guiElement.View;
                    topLayer = elementLayer;
                    topOrder = elementOrder;
                    topSiblingIndex = elementSiblingIndex;
                }
            }
            
            return topView;
        }
    }
}
