/*
 * Runs an action on a value and returns that same value, so calls can be chained.
 */
using System;

public static class Monad
{
	public static T W<T>( this T obj, Action<T> f ) { f(obj); return obj; }
}
