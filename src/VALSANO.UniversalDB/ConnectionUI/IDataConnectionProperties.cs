/*
 * Describes an editable set of named connection properties. It can be filled by parsing a string,
 * read or changed through the indexer or Add and Remove, and reset, tested, and written back out
 * as display or full strings.
 */
using System;
using System.ComponentModel.Design;

namespace VALSANO.UniversalDB.ConnectionUI
{
    public interface IDataConnectionProperties
    {
        void Add(string propertyName);        
        bool Contains(string propertyName);
        bool IsComplete { get; }
        bool IsExtensible { get; }
        void Parse(string s);
        event EventHandler PropertyChanged;
        void Remove(string propertyName);
        void Reset();
        void Reset(string propertyName);
        void Test();
        object this[string propertyName] { get; set; }      
        string ToDisplayString();
        string ToFullString();   
    }
}
