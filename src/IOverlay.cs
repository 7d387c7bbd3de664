using System;

/// <summary>
/// A panel that covers the game; it reports true while open and false when closed.
/// </summary>
public interface IOverlay
{
    Action<bool> OnStatusChanged { get; set; }
}
