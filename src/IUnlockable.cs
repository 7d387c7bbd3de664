using UnityEngine;

public interface IUnlockable
{
    Statistics GetUnlockRequirements();
}

/// <summary>
/// An unlockable shown in the menus with a name and a sprite.
/// </summary>
public interface IUnlockableProfile : IUnlockable
{
    string GetObjectName();
    Sprite GetSprite();
}
