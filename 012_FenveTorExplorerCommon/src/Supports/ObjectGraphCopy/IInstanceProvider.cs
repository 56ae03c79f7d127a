/*
 * Contracts for objects that create copies of instances, either untyped or typed by T.
 */
using System;

namespace FenveTor.Explorer.Common.Supports.ObjectGraphCopy
{
    public interface IInstanceProvider
    {
        Type Provided { get; }

        object CreateCopy(object toBeCopied);
    }

    /// <summary>
    /// The generic form inherits the untyped members, so implementers must supply both copy
    /// methods.
    /// </summary>
    public interface IInstanceProvider<T> : IInstanceProvider
    {
        T CreateTypedCopy(T toBeCopied);
    }
}
