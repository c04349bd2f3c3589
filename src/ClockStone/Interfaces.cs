/*
 * Declares two contracts: one exposes a read-only singleton flag, the other reports a registration
 * base type.
 */
using System;

namespace ClockStone
{
    internal interface ISingletonMonoBehaviour
    {
        bool isSingletonObject
        {
            get;
        }
    }
    
    public interface IRegisteredComponent
    {
        Type GetRegisteredComponentBaseClassType();
    }
}
