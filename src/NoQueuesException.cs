/*
 * Exception type with the usual constructors, including the protected serialization constructor
 * that [Serializable] needs so instances can be restored from serialized data.
 */
using System;
using System.Runtime.Serialization;

[Serializable]
public class NoQueuesException : Exception
{
    public NoQueuesException()
    {
    }

    public NoQueuesException(string message)
        : base(message)
    {
    }

    public NoQueuesException(string message, Exception inner)
        : base(message, inner)
    {
    }
    protected NoQueuesException(
                SerializationInfo info,
        StreamingContext context) : base(info, context) { }
}
