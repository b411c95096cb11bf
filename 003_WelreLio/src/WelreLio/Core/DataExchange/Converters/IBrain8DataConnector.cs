using System;
using System.Collections.Generic;
using WelreLio.Core.Model;

namespace WelreLio.Core.DataExchange.Converters
{
    /// <summary>
    /// Reads the tables of a Brain 8 brain row by row: ConnectToTable selects a table, and the
    /// matching Next method returns its rows in turn.
    /// </summary>
    public interface IBrain8DataConnector
    {
        bool InitConnector(string brainDataDirectory);

        void SetApplyThoughtBackgroundColor(bool value);

        void ConnectToTable(string tableName);

        int GetRowsCount();

        JavaThought NextThought(Guid brainId);

        JavaLink NextLink(Guid brainId);

        JavaAttachment NextAttachment(Guid brainId);

        JavaAttachment NextEntry(Guid brainId);

        JavaAttachmentToEntry NextAttachmentToEntry();

        JavaEntryToObject NextEntryToObject();

        JavaAttribute NextAttribute(JavaAttribute attr);

        SyncPoint NextSyncPoint(Guid brainId);

        HashSet<int> GetEntryIds();

        string GetEntryText(int entryId);

        void Disconnect();
    }
}
