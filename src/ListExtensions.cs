/*
 * Adds in-place helpers for lists: a swap of two variables, set-like adds that skip existing
 * elements, and fixed-length shifts that fill vacated slots with default values.
 */
using System;
using System.Linq;
using System.Collections.Generic;

public static class ListExtensions
{
	public static void Swap<T>(ref T a, ref T b)
	{
		T temp = a;
		a = b;
		b = temp;
	}
	
	public static void SetAdd<T>(this IList<T> list, T el)
	{
		// Contains scans the whole list, so each add costs time linear in the list's length.
		if (!list.Contains(el))
			list.Add(el);
	}
	
	public static void SetAdd<T>(this IList<T> list, T el, IEqualityComparer<T> comparer)
	{
		if (!list.Contains(el, comparer))
			list.Add(el);
	}
	
	public static void ShiftLeft<T>( this IList<T> list, int count )
	{
		int i = 0;
		// Shifts toward index 0 without resizing. [a,b,c,d] shifted by 1 becomes [b,c,d,default].
		// A count at or above Count clears every slot.
		for (; i < list.Count - count; i++)
			list[i] = list[i + count];
		
		for (; i < list.Count; i++)
			list[i] = default(T);
	}
	
	public static void ShiftRight<T>( this IList<T> list, int count )
	{
		int i = list.Count - 1;
		// Walks from the end so that no source is overwritten before it is copied. [a,b,c,d]
		// shifted by 1 becomes [default,a,b,c].
		for (; i >= count; i--)
			list[i] = list[i - count];
		
		for (; i >= 0; i--)
			list[i] = default(T);
	}
}
