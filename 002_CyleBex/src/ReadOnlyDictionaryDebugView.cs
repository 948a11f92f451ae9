/*
 * Presents a ReadOnlyDictionary to a debugger as a flat array of key/value pairs. RootHidden shows
 * those pairs directly in place of an Items node, and each read of Items copies the dictionary
 * into a new array sized to Count.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System;
using System.Diagnostics;
using UnityEngine;

internal sealed class ReadOnlyDictionaryDebugView<TKey, TValue>
{
    IDictionary<TKey, TValue> dict;
    
    public ReadOnlyDictionaryDebugView( ReadOnlyDictionary< TKey, TValue> dictionary )
    {
        if( dictionary == null )
        {
            throw new ArgumentNullException( "dictionary" );
        }
        
        dict = dictionary;
    }
    
    [DebuggerBrowsable( DebuggerBrowsableState.RootHidden )]
    public KeyValuePair< TKey, TValue >[] Items
    {
        get
        {
            KeyValuePair< TKey, TValue>[] items = new KeyValuePair< TKey, TValue>[ dict.Count ];
            dict.CopyTo( items, 0 );
            return items;
        }
    }
}
