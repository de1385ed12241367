/*
 * Records the stats of one finished run and turns them into a string-keyed dictionary. The
 * constructor stamps a UTC timestamp id, derives points from coins and distance, and stores
 * everything else as given. Distance, coins, skulls and points are kept in their fields only in
 * transformed form, so the properties must be used to read or write real values. MakeDictionary
 * and the readable part of ToString go through those properties.
 */
using System;
using System.Collections.Generic;

public class RunData {
	
	public string id;
	
	private int distance;
	private int coins;
	private int skulls;
	private int points;
	
	private int outlook;
	
	private bool isNewRecord;
	public bool hasAutoPost;
	
	private int jumps;
	private int slides;
	private int minigamesWon;
	private int time;
	
	private int fingerDistance;

	// Dictionary keys
	private const string idDictKey = "date";
	private const string distanceDictKey = "distance";
	private const string coinsDictKey = "coins";
	private const string pointsDictKey = "points";
	private const string outlookDictKey = "outlook";
	private const string newRecordDictKey = "is_new_record";
	private const string achievementsDictKey = "achievements";
	private const string usedPowersDictKey = "power_ups";
	private const string autoPostDictKey = "is_auto_post";
	private const string fingerDistanceDictKey = "finger_distance";
	private const string slidesDictKey = "slides";
	private const string jumpsDictKey = "jumps";
	private const string minigamesDictKey = "won_minigames";
	private const string timeDictKey = "time";
	private const string levelDictKey = "level";
	private const string versionDictKey = "version";
	
	
	public RunData(int skulls, int coins, int distance, int outlook, bool isNewRecord, bool hasAutoPost,
	               int fingerDistance, int slides, int jumps, int minigamesWon, int time) {
		
		CalcID();
		// Setting through the properties stores the transformed form; assigning the fields
		// directly would make the getters return wrong numbers.
		this.Skulls = skulls;
		this.Coins = coins;
		this.Distance = distance;
		// Points come from the raw coins and distance arguments.
		this.Points = GameHelper.CalcPoints(coins, distance, false);
		this.outlook = outlook;
		this.isNewRecord = isNewRecord;
		this.hasAutoPost = hasAutoPost;
		this.slides = slides;
		this.jumps = jumps;
		this.minigamesWon = minigamesWon;
		this.time = time;
		this.fingerDistance = fingerDistance;
	}
	
	// Lock `distance` value in memory with obfuscation
	public int Distance {
		set {
			// Adds, then XORs; the getter undoes both steps in reverse order. Example: 100 becomes
			// 112^37 = 85, and reading gives 85^37 = 112, minus 12, which is 100 again.
			distance = (value + 12) ^ 37;
		}
		get {
			return (distance ^ 37) - 12;
		}
	}
	
	// Lock `coins` value in memory with obfuscation
	public int Coins {
		set {
			// Same round trip with 81 and 50; for example, 10 becomes 91^50 = 105.
			coins = (value + 81) ^ 50;
		}
		get {
			return (coins ^ 50) - 81;
		}
	}
	
	// Lock `skulls` value in memory with obfuscation
	public int Skulls {
		set {
			// Same scheme with 333 and 0x1234.
			skulls = (value + 333) ^ 0x1234;
		}
		get {
			return (skulls ^ 0x1234) - 333;
		}
	}
	
	// Lock `points` value in memory with obfuscation
	public int Points {
		set {
			// Same scheme with 22 and 86.
			points = (value + 22) ^ 86;
		}
		get {
			return (points ^ 86) - 22;
		}
	}
	
	/// <summary>
	/// Lets the run time be set after construction.
	/// </summary>
	public void SetTime(int time) {
		this.time = time;
	}
	
	private void CalcID() {
		DateTime currentDate = DateTime.UtcNow;
		// Gives fourteen zero-padded digits in UTC: year, month, day, hour, minute, second. Two
		// runs in the same second get the same id.
		id = currentDate.Year.ToString() +
			currentDate.Month.ToString().PadLeft(2, '0') +
			currentDate.Day.ToString().PadLeft(2, '0') +
			currentDate.Hour.ToString().PadLeft(2, '0') +
			currentDate.Minute.ToString().PadLeft(2, '0') +
			currentDate.Second.ToString().PadLeft(2, '0');
	}
	
	public Dictionary<string, object> MakeDictionary() {
		// A capacity of 5 is only a starting size; the dictionary grows to hold the 16 entries
		// added below.
		Dictionary<string, object> dict = new Dictionary<string, object>(5);

			
		dict.Add(RunData.idDictKey, id);
		dict.Add(RunData.distanceDictKey, Distance);
		dict.Add(RunData.coinsDictKey, Coins);
		dict.Add(RunData.pointsDictKey, Points);
		dict.Add(RunData.newRecordDictKey, isNewRecord);	
		dict.Add(RunData.autoPostDictKey, hasAutoPost);
	
		dict.Add(RunData.outlookDictKey, outlook);
		// Achievements are always sent as null and power-ups as an empty dictionary.
		dict.Add(RunData.achievementsDictKey, null);
	
		Dictionary<string, object> powerDict = new Dictionary<string, object>();
	
		dict.Add(RunData.usedPowersDictKey, powerDict);
	
		dict.Add(RunData.jumpsDictKey, jumps);
		dict.Add(RunData.slidesDictKey, slides);
		dict.Add(RunData.minigamesDictKey, minigamesWon);
		dict.Add(RunData.timeDictKey, time);
		dict.Add(RunData.fingerDistanceDictKey, fingerDistance);
		
		// The level is read from PlayerInfo when the dictionary is built, not when the run was
		// recorded.
		dict.Add(RunData.levelDictKey, PlayerInfo.Level);
		dict.Add(RunData.versionDictKey, 3);
		
		return dict;
	}
	
	public override string ToString() {
		// The lowercase distance, coins and points show the stored transformed values; the
		// capitalised Distance, Coins and Points show the real ones.
		return string.Format("[RunData: id={0}, distance={1}, coins={2}, points={3}, outlook={4}, isNewRecord={5}, hasAutoPost={6}, jumps={7}, slides={8}, minigamesWon={9}, time={10}, fingerDistance={11}, idDictKey={12}, distanceDictKey={13}, coinsDictKey={14}, pointsDictKey={15}, outlookDictKey={16}, newRecordDictKey={17}, achievementsDictKey={18}, usedPowersDictKey={19}, autoPostDictKey={20}, fingerDistanceDictKey={21}, slidesDictKey={22}, jumpsDictKey={23}, minigamesDictKey={24}, timeDictKey={25}, levelDictKey={26}, versionDictKey={27}, Distance={28}, Coins={29}, Points={30}]", id, distance, coins, points, outlook, isNewRecord, hasAutoPost, jumps, slides, minigamesWon, time, fingerDistance, idDictKey, distanceDictKey, coinsDictKey, pointsDictKey, outlookDictKey, newRecordDictKey, achievementsDictKey, usedPowersDictKey, autoPostDictKey, fingerDistanceDictKey, slidesDictKey, jumpsDictKey, minigamesDictKey, timeDictKey, levelDictKey, versionDictKey, Distance, Coins, Points);
	}
}
