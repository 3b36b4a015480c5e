/*
 * Checks the sequence, list and operator helpers with xUnit facts that build small inputs inline
 * and compare the results with expected arrays or values. The facts share no state. Two of them
 * pin down edge rules: what happens on ties, on missing items, on uneven lengths and on null
 * input.
 */
using System;
using System.Collections.Generic;
using Xunit;

public class LibraryTests
{
	[Fact]
	public void Enumerable2_flattens_searches_and_combines()
	{
		Assert.Equal(new[] { 1, 2, 3 }, new[] { new[] { 1 }, new[] { 2, 3 } }.SelectMany());
		Assert.Equal(1, new[] { "a", "b" }.IndexOf("b"));
		Assert.Equal("bb", new[] { "ccc", "bb", "dddd" }.MinBy(s => s.Length));
		Assert.Equal("dddd", new[] { "ccc", "bb", "dddd" }.MaxBy(s => s.Length));
		Assert.Equal(1, new[] { 5, 2, 7 }.MinIndex());
		Assert.Equal(2, new[] { 5, 2, 7 }.MaxIndex());
		Assert.Equal(new[] { 4, 6 }, new[] { 1, 2 }.Zip(new[] { 3, 4 }, Operators.Sum));
		Assert.Equal(11, new[] { 1, 2 }.InnerProduct(new[] { 3, 4 }));
		// The extra 5 is ignored and the result is still 1*3 + 2*4 = 11, so the product stops at
		// the shorter sequence.
		Assert.Equal(11, new[] { 1, 2, 5 }.InnerProduct(new[] { 3, 4 }));
		Assert.Equal(11.0, new[] { 1.0, 2.0 }.InnerProduct(new[] { 3.0, 4.0 }));
		// From seed 1 the expander yields 2, then 4, then nothing, because 4 is not below 4. The
		// seed itself leads the output.
		Assert.Equal(new[] { 1, 2, 4 }, new[] { 1 }.Expand(n => n < 4 ? new[] { n * 2 } : new int[0]));
		// The shuffle order is random, so the result is compared as a SortedSet. That checks the
		// members and ignores their order.
		Assert.Equal(new[] { 1, 2, 3, 4 }, new SortedSet<int>(new[] { 3, 1, 4, 2 }.Shuffle()));
	}

	[Fact]
	public void Enumerable2_rules_its_comments_state()
	{
		Assert.Equal(-1, new[] { "a" }.IndexOf("z"));
		// "b1" and "c1" tie at length 2, and the first minimum in sequence order wins. MaxBy,
		// MinIndex and MaxIndex below follow the same first-wins rule.
		Assert.Equal("b1", new[] { "a11", "b1", "c1" }.MinBy(s => s.Length));
		Assert.Equal("a11", new[] { "a11", "b11", "c1" }.MaxBy(s => s.Length));
		Assert.Equal(1, new[] { 5, 2, 2 }.MinIndex());
		Assert.Equal(0, new[] { 7, 2, 7 }.MaxIndex());
		// Breadth-first: a whole level before the next one.
		var tree = new Dictionary<string, string[]> { { "r", new[] { "a", "b" } }, { "a", new[] { "a1" } }, { "b", new[] { "b1" } }, { "a1", new string[0] }, { "b1", new string[0] } };
		Assert.Equal(new[] { "r", "a", "b", "a1", "b1" }, new[] { "r" }.Expand(n => tree[n]));
		var items = new List<int>();
		for (int i = 0; i < 50; i++)
			items.Add(i);
		// A seeded Random keeps the run repeatable. Sorting the result and comparing it with the
		// input shows that none of the 50 items was lost or duplicated.
		var shuffled = new List<int>(items.Shuffle(new Random(7)));
		shuffled.Sort();
		Assert.Equal(items, shuffled);
		Assert.Throws<ArgumentNullException>(() => ((int[])null).Shuffle());
	}

	[Fact]
	public void ListExtensions_operators_and_monad()
	{
		int a = 1, b = 2;
		ListExtensions.Swap(ref a, ref b);
		Assert.Equal(new[] { 2, 1 }, new[] { a, b });
		var set = new List<string> { "x" };
		set.SetAdd("x");
		// With the case-insensitive comparer "X" counts as already present, so only "y" is added
		// afterwards.
		set.SetAdd("X", StringComparer.OrdinalIgnoreCase);
		set.SetAdd("y");
		Assert.Equal(new[] { "x", "y" }, set);
		Assert.Equal(-1, Operators.Difference(1, 2));
		Assert.Equal(6f, Operators.Multiply(2f, 3f));
		Assert.Equal(3.5, Operators.Sum(1.5, 2.0));
		var seen = new List<int>();
		// W runs the action on its receiver and returns that same instance, so calls can chain.
		Assert.Same(seen, seen.W(l => l.Add(1)));
		Assert.Equal(new[] { 1 }, seen);
	}

	[Fact]
	public void Shifts_fill_the_vacated_places_with_default()
	{
		var left = new List<string> { "a", "b", "c", "d" };
		left.ShiftLeft(2);
		// ShiftLeft(2) moves each item two places toward the front and fills the freed tail with
		// default, which is null for strings. ShiftRight(1) fills the front with 0.
		Assert.Equal(new[] { "c", "d", null, null }, left);
		var right = new List<int> { 1, 2, 3 };
		right.ShiftRight(1);
		Assert.Equal(new[] { 0, 1, 2 }, right);
	}
}
