/*
 * Two callback contracts: one is told when a dex has loaded, the other calls an API by identifier
 * with arguments.
 */
using UnityEngine;

namespace Helpshift {
public interface IDexLoaderListener {
    void onDexLoaded();
}

public interface IWorkerMethodDispacther {
    void resolveAndCallApi (string methodIdentifier,string api,object[] args);
}

}
