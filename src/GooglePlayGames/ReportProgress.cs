/*
 * A delegate type that takes an id, a double progress value and a boolean result callback.
 */
namespace GooglePlayGames
{
    using System;

    internal delegate void ReportProgress(string id, double progress, Action<bool> callback);
}
