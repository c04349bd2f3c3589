using System;
using UnityEngine.EventSystems;

/// <summary>
/// Base of the kit's UI components; subclasses override UIBehaviour's Awake, Start, OnDisable,
/// OnDestroy and IsActive.
/// </summary>
public class UIComponent : UIBehaviour, IUIComponent
{
    public Type GetUIComponentBaseClassType()
    {
        return typeof(UIComponent);
    }
}
