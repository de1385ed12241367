/*
 * Checks the engine library's extensions on a MonoBehaviour: Invoke and coroutine calls that take
 * a method delegate or a name, their cancel and restart variants, and alpha and gray tints on
 * materials and renderers. The constructor resets the engine and steps 0.01 s so the new Ticker is
 * live before each test. TicksOverFrame measures how many coroutine steps one 0.1 s frame adds.
 */
using System.Collections;
using UnityEngine;
using Xunit;

// Delegate-based invokes and coroutines, material and renderer tint.
public class LibraryEngineTests
{
	public class Ticker : MonoBehaviour
	{
		public int pings, ticks;
		public void Ping() { pings++; }
		/// <summary>
		/// Never finishes on its own, adding one tick per resumed frame until stopped.
		/// </summary>
		public IEnumerator Count() { while (true) { ticks++; yield return null; } }
	}

	private readonly Ticker t;

	public LibraryEngineTests()
	{
		Engine.Reset();
		t = new GameObject("ticker").AddComponent<Ticker>();
		Engine.Step(0.01f);
	}

	private int TicksOverFrame()
	{
		int before = t.ticks;
		Engine.Step(0.1f);
		return t.ticks - before;
	}

	[Fact]
	public void DelegateInvokeAndCoroutine_RunByMethodName()
	{
		// A 1 s invoke has not fired at 0.6 s and has fired by 1.2 s.
		t.Invoke(t.Ping, 1f);
		Engine.Step(0.6f);
		Assert.Equal(0, t.pings);
		Engine.Step(0.6f);
		Assert.Equal(1, t.pings);

		t.StartCoroutine(t.Count);
		Assert.Equal(1, TicksOverFrame());
		t.StopCoroutine(t.Count);
		Assert.Equal(0, TicksOverFrame());
	}

	[Fact]
	public void Reinvoke_CancelsThePendingCallFirst()
	{
		t.Invoke(t.Ping, 0.5f);
		// The 0.5 s call is dropped: nothing fires by 1 s, and the 1.5 s call fires by 2 s.
		t.Reinvoke(t.Ping, 1.5f);
		Engine.Step(1f);
		Assert.Equal(0, t.pings);
		Engine.Step(1f);
		Assert.Equal(1, t.pings);

		t.Reinvoke("Ping", 0.5f);
		t.CancelInvoke(t.Ping);
		Engine.Step(1f);
		Assert.Equal(1, t.pings);

		// pings starts at 1. After the reinvoke only one schedule remains, giving 2 at 0.6 s and 3
		// a second later rather than two pings per period.
		t.InvokeRepeating(t.Ping, 0.5f, 1f);
		t.ReinvokeRepeating(t.Ping, 0.5f, 1f);
		Engine.Step(0.6f);
		Assert.Equal(2, t.pings);
		Engine.Step(1f);
		Assert.Equal(3, t.pings);
	}

	[Fact]
	public void RestartCoroutine_LeavesOneRunningCopy_StopSafeSkipsNull()
	{
		t.StartCoroutine(t.Count);
		// One tick per frame, not two, shows a single running copy.
		t.RestartCoroutine(t.Count);
		Assert.Equal(1, TicksOverFrame());
		t.RestartCoroutine("Count");
		Assert.Equal(1, TicksOverFrame());
		t.StopCoroutine(t.Count);

		t.StopCoroutineSafe(null);
		IEnumerator routine = t.Count();
		t.StartCoroutine(routine);
		Assert.Equal(1, TicksOverFrame());
		t.StopCoroutineSafe(routine);
		Assert.Equal(0, TicksOverFrame());
	}

	[Fact]
	public void MaterialAndRendererTint_KeepTheOtherParts()
	{
		var material = new Material(Shader.Find("Standard")) { color = new Color(0.2f, 0.4f, 0.6f, 1f) };
		material.SetAlpha(0.5f);
		AssertColor(0.2f, 0.4f, 0.6f, 0.5f, material.color);
		material.SetGray(0.3f);
		AssertColor(0.3f, 0.3f, 0.3f, 0.5f, material.color);

		var renderer = new GameObject("tinted").AddComponent<MeshRenderer>();
		renderer.sharedMaterial = material;
		// SetMaterialAlpha changes alpha to 0.25 and keeps the 0.3 gray set earlier.
		renderer.SetMaterialAlpha(0.25f);
		AssertColor(0.3f, 0.3f, 0.3f, 0.25f, renderer.material.color);
	}

	private static void AssertColor(float r, float g, float b, float a, Color c)
	{
		Assert.Equal(new[] { r, g, b, a }, new[] { c.r, c.g, c.b, c.a });
	}
}
