/*
 * Keeps a TrueType table directory as entries keyed by table name. It is used both to locate
 * tables when reading and to build the directory when writing. addDirectoryEntry registers each
 * table once, and calculateTableChecksums and write then visit every entry in the map's iteration
 * order.
 */
using System.Collections.Generic;
using ibex4.collections;
using ibex4.formattingobjects;
using ibex4.exceptions;
using ibex4.logging;

namespace ibex4.fonts.truetype.tables;

class TableDirectory
{
    private int _numTablesRead = 0;
    private ExtendedMap<object, object> _entries = new ExtendedMap<object, object>();

    public long searchRange, entrySelector, rangeShift;

    public void setNumTablesRead(int count)
    {
        this._numTablesRead = count;
    }

    public int getNumTables()
    {
        // A count set through setNumTablesRead wins over the number of stored entries; a count of
        // zero falls back to the entry count.
        if (this._numTablesRead != 0)
        {
            return this._numTablesRead;
        } else if (this._entries != null)
        {
            return this._entries.Count;
        } else
        {
            return 0;
        }
    }

    public bool tableExists(string name)
    {
        var t = this.getEntry(name);
        return (t != null);
    }

    public int getOffsetForTable(string name)
    {
        // Missing tables are handled differently: this method logs and throws
        // NoSuchTableException, while getLengthForTable returns 0.
        TableDirectoryEntry entry = this.getEntry(name);
        if (entry != null)
        {
            return entry.getOffsetOfTable();
        } else
        {
            Logger.getLogger().fine("Table " + name + " not found in true type font file");
            throw new NoSuchTableException(name);
        }
    }

    public int getLengthForTable(string name)
    {
        TableDirectoryEntry entry = this.getEntry(name);
        if (entry != null)
        {
            return entry.getLength();
        } else
        {
            return 0;
        }
    }

    public TableDirectoryEntry? getEntry(string name)
    {
        if (name == null)
        {
            return null;
        }
        return (TableDirectoryEntry)this._entries[name];
    }

    public TableDirectoryEntry addDirectoryEntry(string name) 
    {
        // Duplicate names are rejected with IbexException, so one name never maps to two entries.
        if (this.getEntry(name) != null) {
            throw new IbexException(
                    "Attempted to add duplicate " + name + " table to TTF header ");
        }
        TableDirectoryEntry retEntry = new TableDirectoryEntry(name);
        this._entries[name] = (retEntry);
        return retEntry;
    }

    public int getTableCount() 
    {
        return this._entries.Count;
    }

    /**
     * This will calculate all of the check sums for each of the tables.
     */
    public void calculateTableChecksums(TTFileInMemory file)
    {
        foreach (KeyValuePair<object, object> entry in this._entries)
        {
            var tde = (TableDirectoryEntry)entry.Value;
            tde.calculateChecksum(file);
        }
    }

    /**
     * This will write the directory data.
     */
    public void write(TTFileInMemory file)
    {
        int currentOffset = file.getOffset();

        // 0x0C skips the 12-byte font header that precedes the directory records. The caller's
        // position is restored afterwards, so writing the directory doesn't disturb where the body
        // is being written.
        file.setOffset(0x0C);

        foreach (KeyValuePair<object, object> entry in this._entries)
        {
            TableDirectoryEntry tableDirEntry = (TableDirectoryEntry)entry.Value;
            tableDirEntry.write(file);
        }

        file.setOffset(currentOffset);
    }

}
