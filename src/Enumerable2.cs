/*
 * Adds LINQ-style helpers over sequences: flattening, searching, arg-min and arg-max by key or by
 * index, pairwise zipping with inner products, breadth-first expansion and shuffling. The min and
 * max helpers share one pattern: take the first element as the current best, then replace it only
 * on a strict improvement.
 */
using System.Collections.Generic;
using System.Linq;
using System;

public static class Enumerable2
{
	/// <summary>
	/// Flattens one level of nesting in order. For example {{1,2},{},{3}} yields 1,2,3.
	/// </summary>
	public static IEnumerable<T> SelectMany<T>(this IEnumerable<IEnumerable<T>> source)
    {
		foreach (var outer in source)
            foreach (var item in outer)
                yield return item;
    }
	
	/// <summary>
	/// Compares with each element's own Equals and returns the zero-based position of the first
	/// match, or -1 when none matches.
	/// </summary>
	public static int IndexOf<TSource>(this IEnumerable<TSource> source, TSource value)
	{
		int index = 0;
		foreach (TSource i in source)
		{
			if (i.Equals(value))
				return index;
			index++;
		}
		return -1;
	}
	
	public static TSource MinBy<TSource, TKey>(this IEnumerable<TSource> source, Func<TSource, TKey> keySelector)
	{
		return source.MinBy(keySelector, Comparer<TKey>.Default);
	}
	
	public static TSource MinBy<TSource, TKey>(this IEnumerable<TSource> source, Func<TSource, TKey> keySelector, IComparer<TKey> comparer)
	{
		using (var iter = source.GetEnumerator())
		{
			// Expects a non-empty source, because the result of this first MoveNext is not checked
			// before Current is read.
			iter.MoveNext();
			TSource min = iter.Current;
			TKey minKey = keySelector(min);
			
			while (iter.MoveNext())
			{
				var item = iter.Current;
				var itemKey = keySelector(item);
				
				// The strict < keeps the earliest of equal keys. For keys 3,1,1 the element at
				// position 1 is returned, not the one at position 2.
				if (comparer.Compare(itemKey, minKey) < 0)
				{
					min = item;
					minKey = itemKey;
				}
			}
			return min;
		}
	}
	
	public static TSource MaxBy<TSource, TKey>(this IEnumerable<TSource> source, Func<TSource, TKey> keySelector)
	{
		return source.MaxBy(keySelector, Comparer<TKey>.Default);
	}
	
	public static TSource MaxBy<TSource, TKey>(this IEnumerable<TSource> source, Func<TSource, TKey> keySelector, IComparer<TKey> comparer)
	{
		using (var iter = source.GetEnumerator())
		{
			iter.MoveNext();
			TSource max = iter.Current;
			TKey maxKey = keySelector(max);
			
			while (iter.MoveNext())
			{
				var item = iter.Current;
				var itemKey = keySelector(item);
				
				if (comparer.Compare(itemKey, maxKey) > 0)
				{
					max = item;
					maxKey = itemKey;
				}
			}
			return max;
		}
	}
	
	public static int MinIndex<TSource>(this IEnumerable<TSource> source)
	{
		return source.MinIndex(Comparer<TSource>.Default);
	}
	
	public static int MinIndex<TSource>(this IEnumerable<TSource> source, IComparer<TSource> comparer)
	{	
		using (var iter = source.GetEnumerator())
		{
			iter.MoveNext();
			// Only the index is tracked, counted by the pre-increment below. For {5,2,7,2} the
			// result is 1, because the later 2 is not strictly smaller.
			int minIndex = 0, index = 0;
			TSource min = iter.Current;
			
			while (iter.MoveNext())
			{
				++index;
				TSource item = iter.Current;
				
				if (comparer.Compare(item, min) < 0)
				{
					minIndex = index;
					min = item;
				}
			}
			return minIndex;
		}
	}
	
	public static int MaxIndex<TSource>(this IEnumerable<TSource> source)
	{
		return source.MaxIndex(Comparer<TSource>.Default);
	}
	
	public static int MaxIndex<TSource>(this IEnumerable<TSource> source, IComparer<TSource> comparer)
	{
		using (var iter = source.GetEnumerator())
		{
			iter.MoveNext();
			int maxIndex = 0, index = 0;
			TSource max = iter.Current;
			
			while (iter.MoveNext())
			{
				++index;
				TSource item = iter.Current;
				
				if (comparer.Compare(item, max) > 0)
				{
					maxIndex = index;
					max = item;
				}
			}
			return maxIndex;
		}
	}
	
	public static IEnumerable<TResult> Zip<T, U, TResult>(this IEnumerable<T> seq1, IEnumerable<U> seq2, 
	                                                      Func<T,U,TResult> resultSelector)
	{
		// Stops as soon as either sequence runs out, so the longer sequence's tail is ignored.
		// Both enumerators are disposed when iteration ends or is abandoned.
		using (var iter1 = seq1.GetEnumerator())
		using (var iter2 = seq2.GetEnumerator())
		    while (iter1.MoveNext() && iter2.MoveNext())
				yield return resultSelector(iter1.Current, iter2.Current);			
	}
	
	public static float InnerProduct(this IEnumerable<float> seq1, IEnumerable<float> seq2)
	{
		// Overload resolution picks the float Multiply to match the element type. For {1,2,3} and
		// {4,5,6} the result is 4+10+18 = 32.
		return seq1.Zip(seq2, Operators.Multiply).Sum();
	}
	
	public static double InnerProduct(this IEnumerable<double> seq1, IEnumerable<double> seq2)
	{
		return seq1.Zip(seq2, Operators.Multiply).Sum();
	}
	
	public static int InnerProduct(this IEnumerable<int> seq1, IEnumerable<int> seq2)
	{
		return seq1.Zip(seq2, Operators.Multiply).Sum();
	}
	
	public static IEnumerable<T> Expand<T>(this IEnumerable<T> source, Func<T, IEnumerable<T>> expand)
	{
		// Yields the source, then everything expand produces from it, level by level, until a
		// level is empty. If expand keeps returning elements, for example through a cycle,
		// iteration never ends.
		IEnumerable<T> next = source;
		while (next.Any())
		{
			foreach (T element in next)
				yield return element;
			// Each level is a lazy query stacked on the previous one. Any, foreach and the next
			// SelectMany each re-enumerate it, so expand is called again down the whole chain.
			next = next.SelectMany(expand);
		}
	}
	
	public static IEnumerable<T> Shuffle<T>(this IEnumerable<T> source)
	{
		return source.Shuffle(new Random());
	}

	public static IEnumerable<T> Shuffle<T>(this IEnumerable<T> source, Random rng)
	{
		// The checks live outside the iterator so that they throw at the call, not at the first
		// MoveNext.
		if (source == null)
			throw new ArgumentNullException("source");
		if (rng == null)
			throw new ArgumentNullException("rng");
		return source.ShuffleIterator<T>(rng);
	}

	private static IEnumerable<T> ShuffleIterator<T>(this IEnumerable<T> source, Random rng)
	{
		// Copies the source on the first MoveNext. Later changes to the source do not affect a
		// shuffle already under way.
		var buffer = source.ToList();
		for (int i = 0; i < buffer.Count; i++)
		{
			// j is drawn from the not-yet-yielded slots i through Count-1. For [a,b,c] with j = 2
			// at i = 0, c is yielded and the buffer becomes [a,b,a].
			int j = rng.Next(i, buffer.Count);
			yield return buffer[j];
			
			// Moves the unpicked element at i into the slot just consumed. Slots from i+1 onward
			// then still hold exactly the elements not yet yielded, and slot i is never read
			// again.
			buffer[j] = buffer[i];
		}
	}
}
