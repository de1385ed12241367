/*
 * Exercises the general helper extensions on plain values, with no scene: random pick and in-place
 * shuffle, list pops, printable strings, bool, float and enum conversions, backslash-separated
 * dictionary paths, firing events when a delegate may be null, build version bumps, weighted
 * RandomRoulette picks and RunData's dictionary. Random helpers are checked by repetition rather
 * than with a seed, so each bound is loose enough to fail only with negligible chance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EventExtensions;
using UnityEngine;
using Xunit;

// The library helpers: collections, conversions, dictionary paths, events, versions, weighted pick
// and the run record.
public class LibraryTests
{
	/// <summary>
	/// None = 0 covers the empty-mask case, and Tiny's byte base type covers values that do not
	/// unbox to int.
	/// </summary>
	[Flags] public enum Access { None = 0, Read = 1, Write = 2 }
	public enum Tiny : byte { One = 1 }

	[Fact]
	public void ArrayAndListHelpers_PickShufflePopAndPrint()
	{
		int[] values = { 1, 2, 3, 4, 5 };
		var picked = new HashSet<int>();
		var firsts = new HashSet<int>();
		for (int n = 0; n < 500; n++) {
			picked.Add(values.GetRandom());
			int[] copy = (int[])values.Clone();
			// Shuffle must return the same array, and sorting it must give back 1..5, so it only
			// permutes.
			Assert.Same(copy, copy.Shuffle());
			Assert.Equal(values, copy.OrderBy(v => v));
			firsts.Add(copy[0]);
		}
		// Every item can be picked and every item can land first (also the one that started there).
		Assert.Equal(5, picked.Count);
		Assert.Equal(5, firsts.Count);

		var list = new List<string> { "a", "b", "c" };
		// Pop(1) removes and returns "b". Lists print in brackets and arrays in braces.
		Assert.Equal("b", list.Pop(1));
		Assert.Equal("[a, c]", list.ToPrintableString());
		Assert.Equal("{1, 2, 3, 4, 5}", values.ToPrintableString());
	}

	[Fact]
	public void ListPop_PastEndGivesDefault_NegativeThrows_PopRandomTakesEachOnce()
	{
		var list = new List<int> { 7 };
		// On a one-item list, index 1 gives the default 0 and leaves the list as it was, while -1
		// throws.
		Assert.Equal(0, list.Pop(1));
		Assert.Equal(new[] { 7 }, list);
		Assert.Throws<ArgumentOutOfRangeException>(() => list.Pop(-1));
		Assert.Null(new List<string>().PopRandom());

		var firsts = new HashSet<int>();
		for (int n = 0; n < 200; n++) {
			var pair = new List<int> { 0, 1 };
			// Each pop removes its item, so the second pop returns the other value and empties the
			// pair.
			int first = pair.PopRandom();
			firsts.Add(first);
			Assert.Equal(new[] { 1 - first }, pair);
			Assert.Equal(1 - first, pair.PopRandom());
			Assert.Empty(pair);
		}
		Assert.Equal(2, firsts.Count);
	}

	[Fact]
	public void Printable_EmptyAndNested_RandomOfEmpty()
	{
		Assert.Equal("{}", new int[0].ToPrintableString());
		Assert.Equal("[]", new List<int>().ToPrintableString());
		Assert.Equal("{}", new int[0][].ToPrintableString());
		// Nested arrays put each inner array on its own tab-indented line, while an empty outer
		// array stays "{}".
		Assert.Equal("{\n\t{1, 2},\n\t{}\n}", new[] { new[] { 1, 2 }, new int[0] }.ToPrintableString());
		Assert.Null(new string[0].GetRandom());
	}

	[Fact]
	public void BoolFloatEnumConversions()
	{
		Assert.Equal("YES", true.ToYesNoString());
		Assert.Equal("NO", false.ToYesNoString());
		Assert.Equal("1", true.ToBitString());
		Assert.Equal("0", false.ToBitString());
		Assert.Equal(1, true.ToBit());
		Assert.Equal(0, false.ToBit());
		Assert.Equal(2, 2.9f.ToFloorInt());
		// Rounding is toward negative infinity: -1.5 gives -2, not -1.
		Assert.Equal(-2, (-1.5f).ToFloorInt());
		Assert.Equal("4", GSRewardType.Weapon.ToIntString());
		// The underlying integer is printed, including negative values.
		Assert.Equal("-1", WeaponType.None.ToIntString());
		Assert.True(GSRewardType.Coins.Is(GSRewardType.Coins));
		Assert.False(GSRewardType.Coins.Is(GSRewardType.Crystals));
	}

	[Fact]
	public void EnumHasAndIs_MaskMatchZero_OtherTypesGiveFalse()
	{
		Assert.True((Access.Read | Access.Write).Has(Access.Write));
		Assert.False(Access.Read.Has(Access.Write));
		// Every value contains the zero mask.
		Assert.True(Access.Read.Has(Access.None));
		// Values that cannot be unboxed to int fall to false instead of throwing.
		Assert.False(Tiny.One.Has(Tiny.One));
		Assert.False(Tiny.One.Is(Tiny.One));
		Assert.False(GSRewardType.Coins.Is("Coins"));
	}

	[Fact]
	public void DictionaryPath_StepsIntoNestedDictionaries()
	{
		var dict = new Dictionary<string, object> {
			{ "top", "t" },
			{ "a", new Dictionary<string, object> { { "b", new Dictionary<string, object> { { "c", 5 } } } } }
		};
		Assert.Equal(5, dict.GetFromPath<int>("a\\b\\c"));
		Assert.Equal("t", dict.GetFromPath<string>("top"));
	}

	[Fact]
	public void DictionaryPath_Errors()
	{
		var dict = new Dictionary<string, object> {
			{ "a", new Dictionary<string, object> { { "n", 5 }, { "nothing", null } } }
		};
		// Stepping past the non-dictionary 5 fails with one message, while a final value of the
		// wrong type, or null, fails with another.
		var notDict = Assert.Throws<Exception>(() => dict.GetFromPath<int>("a\\n\\x"));
		Assert.Equal("Invalid dictionary path specified", notDict.Message);
		var wrongType = Assert.Throws<Exception>(() => dict.GetFromPath<string>("a\\n"));
		Assert.Equal("Requested field not found in the dictionary", wrongType.Message);
		Assert.Throws<Exception>(() => dict.GetFromPath<string>("a\\nothing"));
		// Missing keys surface as KeyNotFoundException, in the last segment or the first.
		Assert.Throws<KeyNotFoundException>(() => dict.GetFromPath<int>("a\\missing"));
		Assert.Throws<KeyNotFoundException>(() => dict.GetFromPath<int>("missing\\n"));
	}

	[Fact]
	public void EventFire_CallsSubscribersAndSkipsNull()
	{
		EventDelegate d0 = null;
		EventDelegate<int> d1 = null;
		EventDelegate<int, int> d2 = null;
		EventDelegate<int, int, int> d3 = null;
		// Firing a null delegate of each arity does nothing.
		d0.Fire(); d1.Fire(1); d2.Fire(1, 2); d3.Fire(1, 2, 3);

		var calls = new List<string>();
		d0 += () => calls.Add("0");
		d1 += a => calls.Add("" + a);
		d2 += (a, b) => calls.Add("" + a + b);
		d3 += (a, b, c) => calls.Add("" + a + b + c);
		d0.Fire(); d1.Fire(1); d2.Fire(1, 2); d3.Fire(1, 2, 3);
		Assert.Equal(new[] { "0", "1", "12", "123" }, calls);
	}

	[Fact]
	public void BuildVersion_ParseBumpFormat()
	{
		// The build part keeps its four-digit width: 0099 + 1 gives 0100.
		Assert.Equal("1.4.0100", new BuildVersion("1.4.0099").IncrementBuild().ToString());
		Assert.ThrowsAny<Exception>(() => new BuildVersion("1.2"));
	}

	[Fact]
	public void RandomRoulette_PicksByWeight_IntegerAndFloat()
	{
		// Both roulettes weigh a to c as 1 to 3. The zero-weight key is never picked, or the
		// indexer below would throw.
		AssertPicksByWeight(new RandomRoulette<string>(new Dictionary<string, int> { { "zero", 0 }, { "a", 1 }, { "c", 3 } }));
		AssertPicksByWeight(new RandomRoulette<string>(new Dictionary<string, float> { { "a", 0.25f }, { "c", 0.75f } }));
	}

	private static void AssertPicksByWeight(RandomRoulette<string> roulette)
	{
		// A zero-weight or unknown key makes the indexer throw.
		var counts = new Dictionary<string, int> { { "a", 0 }, { "c", 0 } };
		for (int n = 0; n < 400; n++)
			counts[roulette.GetRandomItem()]++;
		// With 400 picks at 1:3, about 100 and 300 are expected. The check only needs c above 1.5
		// × a, using integer division.
		Assert.True(counts["a"] > 0 && counts["c"] > counts["a"] * 3 / 2, "a=" + counts["a"] + " c=" + counts["c"]);
	}

	[Fact]
	public void RandomRoulette_RejectsNegativeWeightsAndNonPositiveTotals()
	{
		// Any negative weight gives "below 0", and a total of zero, including an empty map, gives
		// "nonpositive".
		Assert.Contains("below 0", Assert.Throws<UnityException>(() =>
			new RandomRoulette<int>(new Dictionary<int, int> { { 1, 5 }, { 2, -1 } })).Message);
		Assert.Contains("nonpositive", Assert.Throws<UnityException>(() =>
			new RandomRoulette<int>(new Dictionary<int, int> { { 1, 0 } })).Message);
		Assert.Contains("below 0", Assert.Throws<UnityException>(() =>
			new RandomRoulette<int>(new Dictionary<int, float> { { 1, 5f }, { 2, -0.1f } })).Message);
		Assert.Contains("nonpositive", Assert.Throws<UnityException>(() =>
			new RandomRoulette<int>(new Dictionary<int, float>())).Message);
	}

	[Fact]
	public void RunData_RecordsRunAndMakesItsDictionary()
	{
		var run = new RunData(3, 120, 450, 2, true, false, 7, 4, 5, 1, 60);
		var d = run.MakeDictionary();
		// The id is fourteen digits and is also the dictionary's "date" entry.
		Assert.Matches("^[0-9]{14}$", run.id);
		Assert.Equal(run.id, d["date"]);
		Assert.Equal(3, run.Skulls);
		Assert.Equal(450, d["distance"]);
		Assert.Equal(120, d["coins"]);
		Assert.Equal(1650, d["points"]);
		Assert.Equal(2, d["outlook"]);
		Assert.Equal(true, d["is_new_record"]);
		Assert.Equal(false, d["is_auto_post"]);
		Assert.Null(d["achievements"]);
		Assert.Empty((Dictionary<string, object>)d["power_ups"]);
		Assert.Equal(5, d["jumps"]);
		Assert.Equal(4, d["slides"]);
		Assert.Equal(1, d["won_minigames"]);
		Assert.Equal(60, d["time"]);
		Assert.Equal(7, d["finger_distance"]);
		Assert.Equal(PlayerInfo.Level, d["level"]);
		Assert.Equal(3, d["version"]);
		// 16 entries in all.
		Assert.Equal(16, d.Count);
	}
}
