using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;
using static GameFixture;

public class GameScratchTests
{
	readonly ITestOutputHelper o;
	public GameScratchTests(ITestOutputHelper o) { this.o = o; Clean(); }

	[Fact]
	public void Scratch()
	{
		var gc = StartGame();
		int turns = 0;
		EventExtensions.EventDelegate<TurnRoadSegment> h = t => { turns++; o.WriteLine($"turn {t.type} at {Time.time:0.00}"); };
		TurnRoadSegment.EnteredEvent += h;
		for (int i = 0; i < 40; i++)
		{
			Run(0.5f);
			var segs = Find<Town>().GetComponentsInChildren<RoadSegment>().Length;
			var muts = ZombieSpawner.ZombiList.Select(z => $"{z.transform.position.x:0},{z.transform.position.z:0}");
			o.WriteLine($"t={Time.time:0.0} segs={segs} health={gc.health.health} killed={gc.GetZombiesKilled()} coins={gc.coinsThisRun} muts=[{string.Join(" ", muts)}] bullets={PlayerInfo.bulletsNormal}");
		}
		TurnRoadSegment.EnteredEvent -= h;
	}
}
