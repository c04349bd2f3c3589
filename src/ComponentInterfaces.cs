/*
 * Contracts for components that report a base class type, plus internal ones exposing a read-only
 * singleton flag.
 */
using System;

public interface IMComponent
{
    Type GetMComponentBaseClassType();
}

internal interface ISingletonComponent
{
    bool isSingletonObject
    {
        get;
    }
}

public interface IUIComponent
{
    Type GetUIComponentBaseClassType();
}

internal interface IUISingletonComponent
{
    bool isSingletonObject
    {
        get;
    }
}
