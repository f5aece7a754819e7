/*
 * Declares a component base-type query and a read-only singleton flag.
 */
using System;

public interface IRegisteredComponent
{
    Type GetRegisteredComponentBaseClassType();
}

internal interface ISingletonMonoBehaviour
{
    bool isSingletonObject { get; }
}
