/*
 * Ticking state info that can also be sped up, aborted and disposed.
 */
using System;

namespace Rambo.Models {
	public interface ITickingStateStrategy : ITickingStateInfo, IDisposable {
        void SpeedUp();
        void SpeedUpClanMapItem(long time, bool freeSpeedup);
	    void Abort();
	}
}
