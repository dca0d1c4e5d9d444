/*
 * Index that wraps around a fixed length: Next moves past len - 1 to 0, and Prev moves below 0 to
 * len - 1. For example, with len 3, Next from 2 gives 0 and Prev from 0 gives 2.
 */
using System;

namespace Rambo.Gui.Controllers.MapLayouts
{
    public class CycleCounter
    {
        private int currentVal;
        private int len;

        public CycleCounter(int len, int startFrom = 0)
        {
            this.len = len;
            this.currentVal = startFrom;
        }

        /// <summary>
        /// Throws ArgumentOutOfRangeException when val is len or more.
        /// </summary>
        public void Set(int val)
        {
            if (val >= this.len)
            {
                throw new ArgumentOutOfRangeException(string.Format("Val should be less than len of CycleCounter, len: {0}, val: {1}", this.len, val));
            }

            this.currentVal = val;
        }

        public int Current()
        {
            return this.currentVal;
        }

        public int Next()
        {
            this.currentVal++;
            if (this.currentVal >= this.len)
            {
                this.currentVal = 0;
            }

            return this.currentVal;
        }

        public int Prev()
        {
            this.currentVal--;
            if (this.currentVal < 0)
            {
                this.currentVal = this.len - 1;
            }

            return this.currentVal;
        }
    }
}
