/*
 * Turns the ExtendedEventTrigger on this object on or off, and throws NullReferenceException when
 * the object has none.
 */
using System;
using UnityEngine;

using Rambo.Input;

namespace Rambo.Tutorial
{
    public class FakeSpecialButtonBubbleWrapper : SpecialButton
    {
        public void SetActive(bool val)
        {
            var framework = GetComponent<ExtendedEventTrigger>();
            if (framework == null)
            {
                throw new NullReferenceException("FakeSpecialButtonBubbleWrapper ::  have no EventTrigge to set active to " + val);
            }
            framework.enabled = val;
        }
    }
}
