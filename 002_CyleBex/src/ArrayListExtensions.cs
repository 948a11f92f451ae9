/*
 * Copies a non-generic ArrayList into a typed List, keeping element order.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public static class ArrayListExtensions
{
	public static List<T> ToList<T>( this ArrayList arrayList )
	{
		var data = new List<T>( arrayList.Count );
		// Each element is cast to T, so mismatched elements throw.
		foreach( T item in arrayList )
		{
			data.Add( item );
		}
		return data;
	}
}
