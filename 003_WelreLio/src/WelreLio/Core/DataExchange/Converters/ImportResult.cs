/*
 * Immutable outcome of an import, created through Failure or Ok, carrying a message, the root drop
 * folder id, a node count and the pending relationships.
 */
using System;
using System.Collections.Generic;
using WelreLio.Core.Model;

namespace WelreLio.Core.DataExchange.Converters;

public sealed class ImportResult
{
    public bool Success { get; }

    public string Message { get; }

    public Guid RootDropFolderId { get; }

    public int NodeCount { get; }

    public List<PendingRelationship> PendingRelationships { get; }

    private ImportResult(bool success, string message, Guid rootDropFolderId, int nodeCount, List<PendingRelationship> pendingRelationships)
    {
        Success = success;
        Message = message;
        RootDropFolderId = rootDropFolderId;
        NodeCount = nodeCount;
        PendingRelationships = pendingRelationships;
    }

    public static ImportResult Failure(string message)
    {
        // Failures get an empty, non-null list, Guid.Empty and zero, so callers can enumerate
        // PendingRelationships without a null check.
        return new ImportResult(false, message, Guid.Empty, 0, new List<PendingRelationship>());
    }

    public static ImportResult Ok(string message, Guid rootDropFolderId, int nodeCount, List<PendingRelationship> pendingRelationships)
    {
        return new ImportResult(true, message, rootDropFolderId, nodeCount, pendingRelationships);
    }
}
