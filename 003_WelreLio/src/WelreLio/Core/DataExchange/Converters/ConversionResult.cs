/*
 * Immutable outcome of one conversion, built only through the static factories: success carries
 * the created root id and a node count, and failure carries only an optional status message.
 */
using System;

namespace WelreLio.Core.DataExchange.Converters;

public sealed class ConversionResult
{
    public bool Success { get; }

    public Guid CreatedRootId { get; }

    public int CreatedNodeCount { get; }

    public string StatusMessage { get; }

    private ConversionResult(bool success, Guid createdRootId, int createdNodeCount, string statusMessage)
    {
        Success = success;
        CreatedRootId = createdRootId;
        CreatedNodeCount = createdNodeCount;
        StatusMessage = statusMessage;
    }

    public static ConversionResult Ok(Guid createdRootId, int createdNodeCount)
    {
        return new ConversionResult(true, createdRootId, createdNodeCount, "");
    }

    /// <summary>
    /// Both Fail overloads report Guid.Empty and zero nodes, so callers should test Success rather
    /// than the id.
    /// </summary>
    public static ConversionResult Fail()
    {
        return new ConversionResult(false, Guid.Empty, 0, "");
    }

    public static ConversionResult Fail(string statusMessage)
    {
        return new ConversionResult(false, Guid.Empty, 0, statusMessage);
    }
}
