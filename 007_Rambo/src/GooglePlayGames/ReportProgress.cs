/*
 * Delegate signature for reporting progress by id, with a bool completion callback.
 */
using System;

namespace GooglePlayGames {

internal delegate void ReportProgress(String id, double progress,
                                      Action<bool> callback);
}
