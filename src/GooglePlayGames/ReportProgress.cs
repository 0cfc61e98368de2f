/*
 * Declares a delegate that reports progress for an id and passes a bool to a callback.
 */
using System;

namespace GooglePlayGames
{
    internal delegate void ReportProgress(string id, double progress, Action<bool> callback);
}
