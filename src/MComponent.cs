using System;
using UnityEngine;

/// <summary>
/// Base of the kit's plain components.
/// </summary>
public class MComponent : MonoBehaviour, IMComponent
{
    protected virtual void Awake()
    {
    }

    public Type GetMComponentBaseClassType()
    {
        return typeof(MComponent);
    }
}
